/*
 * Drives one placeable module, whose behaviour on enable is chosen by the prefix of its GameObject
 * name. Speed modules step through five sprites and speed multipliers, element modules cycle
 * lightning, fire and water, clone modules run a cooldown shown by a TimerSprite fill, and
 * teleport-out modules register themselves as the destination of the scene's current teleport
 * start. Rotation moves in 45 degree steps, and GetDirection maps it to one of eight direction
 * vectors. The switch and rotate methods act only while fieldMode is true. OnEnable must run
 * before the other methods, since it sets myTransform and sH, and sets cSprite for clone modules.
 */
using UnityEngine;
using System.Collections;
using System;

public class ModuleScript : MonoBehaviour{

    public GameObject projectile; 
    public bool fieldMode; 
    private GameObject sH;
    private Transform myTransform;
    private float currentRotation;
    private bool allowCloning = true;
    private float speedBoost = 1;
    private string elementStance = "lightning";
    public bool isAnsteuerbar;
    /// <summary>
    /// The cooldown drops its fill by 0.01 times this value per frame, so at 1 it lasts about 100
    /// frames and at 2 about 50.
    /// </summary>
    public float cloneResetSpeed = 1;
    public bool cloneModule;
    private bool stopCloning;
    private GameObject cSprite;
    /// <summary>
    /// Stored count, mirrored into the ModuleCount label by SetCopiesOnField.
    /// </summary>
    private int allowCopiesOnField;
    public GameObject teleportDestination;
    public GameObject teleportStart;

    // Use this for initialization
    void OnEnable () {
        if (name.StartsWith("ModuleTeleportOut")) {
        }
        if (name.StartsWith("ModuleSpeed")) {
            // Every enable resets a speed module to the middle step of the SwitchSpeed cycle
            // (speed03, boost 1).
            gameObject.GetComponent<UISprite>().spriteName = "module_speed03";
            speedBoost = 1;
        }
        myTransform = transform;
        sH = GameObject.Find ("SceneHandler");
        
        if (name.StartsWith("ModuleClone")) {
            cloneModule = true;
            // cSprite is assigned only for ModuleClone names, and the cooldown methods read it.
            cSprite = transform.Find ("TimerSprite").gameObject;
        }
        
        if (name.StartsWith("ModuleMove")) {
            isAnsteuerbar = true;
        }
        if (name.StartsWith("StartModuleMove")) {
            // Applies the stored rotation, so a value given to SetRotationModule before the object
            // is enabled shows on screen.
            transform.localEulerAngles =new Vector3(0, 0, currentRotation);
        }
        
        if (name.StartsWith("ModuleElements")) {
            // The stance is read back from the current sprite. A sprite matching none of the three
            // keeps the previous stance, which starts as lightning.
            if(gameObject.GetComponent<UISprite>().spriteName == "module_lightning"){
                elementStance = "lightning";
            }
            if(gameObject.GetComponent<UISprite>().spriteName == "module_fire"){
                elementStance = "fire";
            }

            if(gameObject.GetComponent<UISprite>().spriteName == "module_water"){
                elementStance = "water";
            }
        }
        // Links only one way: the current start's ModuleScript receives this object as its
        // destination, and this object's teleportStart is not set here.
        if (name.StartsWith ("ModuleTeleportOut") && sH.GetComponent<SceneHandlerScript> ().GetCurrentTeleportStart () != null) {
            
            GameObject currentStart = sH.GetComponent<SceneHandlerScript> ().GetCurrentTeleportStart ();
            
            currentStart.GetComponent<ModuleScript> ().SetTeleportDestination (gameObject);
            
        }
    }
    public void SetTeleportDestination(GameObject dest){
        teleportDestination = dest;
    }

    public GameObject GetTeleportDestination(){
        return teleportDestination;
    }
    public void SetTeleportStart(GameObject tStart){
        teleportStart = tStart;
    }

    public GameObject GetTeleportStart(){
        return teleportStart;
    }

    public bool GetAnsteuerbar(){
        return isAnsteuerbar;
    }
    
    public void SetCopiesOnField(int ff){
        allowCopiesOnField = ff;
        // The count is stored either way, but the label is updated only if a ModuleCount child
        // exists.
        if (transform.Find ("ModuleCount")) {
            transform.Find ("ModuleCount").GetComponent<UILabel> ().text = allowCopiesOnField.ToString ();
        }
    }
    
    public int GetCopiesOnField(){
        return allowCopiesOnField;
    }
    
    public bool GetCloneModule(){
        return cloneModule;
    }
    
    public void SetAllowCloneModule(bool cM){
        cloneModule = cM;
    }
    
    public void SetAllowCloning(bool aC){
        allowCloning = aC;
        // Passing false restarts the cooldown. Stopping it by name first makes a repeat call start
        // over instead of running two timers. Passing true only sets the flag, and a running timer
        // then exits through its yield break.
        if (aC == false) {
            StopCoroutine ("ResetAllowCloning");
            StartCoroutine ("ResetAllowCloning");
        }
    }
    
    public bool GetAllowCloning(){
        return allowCloning;
    }
    
    public void StopResetCloning(){
        // Ends the cooldown at once and sets the same final state as the coroutine's normal end:
        // cloning allowed, fill cleared and collider enabled.
        StopAllCoroutines ();
        allowCloning = true;
        cSprite.GetComponent<UISprite>().fillAmount = 0f;
        stopCloning = false;
        gameObject.GetComponent<BoxCollider>().enabled = true;

    }
    
    /// <summary>
    /// Each frame the fill starts at 1 and drops by 0.01 times cloneResetSpeed. If allowCloning
    /// turns true from outside, the loop leaves through yield break and skips the collider and flag
    /// lines at the end.
    /// </summary>
    IEnumerator ResetAllowCloning () {
        float spriteAmount = 1f;
        
        while (spriteAmount > 0) {
            if(allowCloning == true){
                yield break;
            }
            cSprite.GetComponent<UISprite>().fillAmount = spriteAmount;
            
            spriteAmount -= 0.01f * cloneResetSpeed;
            
            // Reaching zero clears the fill and breaks out to the final lines, which re-enable the
            // collider and allow cloning.
            if(spriteAmount <= 0){
                cSprite.GetComponent<UISprite>().fillAmount = 0f;
                spriteAmount = 0;
                break;
            }
            // Setting spriteAmount to 0 ends the loop after this frame's yield, so unlike an
            // outside SetAllowCloning(true), the collider is still re-enabled at the end.
            if(stopCloning == true){
                allowCloning = true;
                cSprite.GetComponent<UISprite>().fillAmount = 0f;
                spriteAmount = 0;
                stopCloning = false;
            }
            
            // Waits one frame between fill steps.
            yield return 0;
        }
        gameObject.GetComponent<BoxCollider>().enabled = true;
        allowCloning = true;
        
    }
    
    public float GetSpeedBoost(){
        return speedBoost;
    }
    
    public void SwitchSpeed(){
        
        // Each branch returns, so one call moves exactly one step: speed01 to 05 give boosts 0.5,
        // 0.75, 1, 1.5 and 2, and speed05 wraps to speed01. Any other sprite name leaves the
        // module unchanged.
        if (fieldMode) {
            if(gameObject.GetComponent<UISprite>().spriteName == "module_speed01"){
                gameObject.GetComponent<UISprite>().spriteName = "module_speed02";
                speedBoost = 0.75f;
                return;
            }
            if(gameObject.GetComponent<UISprite>().spriteName == "module_speed02"){
                gameObject.GetComponent<UISprite>().spriteName = "module_speed03";
                speedBoost = 1;
                return;
            }
            if(gameObject.GetComponent<UISprite>().spriteName == "module_speed03"){
                gameObject.GetComponent<UISprite>().spriteName = "module_speed04";
                speedBoost = 1.5f;
                return;
            }
            if(gameObject.GetComponent<UISprite>().spriteName == "module_speed04"){
                gameObject.GetComponent<UISprite>().spriteName = "module_speed05";
                speedBoost = 2;
                return;
            }
            if(gameObject.GetComponent<UISprite>().spriteName == "module_speed05"){
                gameObject.GetComponent<UISprite>().spriteName = "module_speed01";
                speedBoost = 0.5f;
                return;
            }
        }
    }
    
    public void SwitchElements(){
        if (fieldMode) {
            // Cycles lightning, fire, water and back to lightning, keeping the sprite and
            // elementStance in step.
            if(gameObject.GetComponent<UISprite>().spriteName == "module_lightning"){
                gameObject.GetComponent<UISprite>().spriteName = "module_fire";
                elementStance = "fire";
                return;
            }
            if(gameObject.GetComponent<UISprite>().spriteName == "module_fire"){
                gameObject.GetComponent<UISprite>().spriteName = "module_water";
                elementStance = "water";
                return;
            }
            if(gameObject.GetComponent<UISprite>().spriteName == "module_water"){
                gameObject.GetComponent<UISprite>().spriteName = "module_lightning";
                elementStance = "lightning";
                return;
            }
        }
    }
    
    public string GetStance(){
        return elementStance;
    }
    
    public Vector3 GetDirection(){
        // The lookup uses exact float equality, so only 0 and the multiples of -45 down to -315
        // match, and any other value falls back to up. Diagonals are (±100, ±100), about 141 long
        // and not normalised. For example -90 gives (100, 0, 0).
        Vector3 dir = new Vector3 (0, 100, 0);
        
        if (currentRotation == 0) {
            dir = new Vector3 (0, 100, 0);
        }
        
        if (currentRotation == -315) {
            dir = new Vector3 (-100, 100, 0);
        }
        if (currentRotation == -270) {
            dir = new Vector3 (-100, 0, 0);
        }
        if (currentRotation == -225) {
            dir = new Vector3 (-100, -100, 0);
        }
        if (currentRotation == -180) {
            dir = new Vector3 (0, -100, 0);
        }
        if (currentRotation == -135) {
            dir = new Vector3 (100, -100, 0);
        }
        if (currentRotation == -90) {
            dir = new Vector3 (100, 0, 0);
        }
        if (currentRotation == -45) {
            dir = new Vector3 (100, 100, 0);
        }
        return dir;
    }
    
    public void SetFieldMode(bool f){
        fieldMode = f;
    }
    
    public bool GetFieldMode(){
        return fieldMode;
    }
    
    public float GetRotationModule(){
        return currentRotation;
    }
    
    public void SetRotationModule(float rot){
        currentRotation = rot;
    }
    
    public void RotateModule(){
        // Rotation is allowed only in field mode and before the game has started.
        if (fieldMode && !sH.GetComponent<SceneHandlerScript> ().GetGameStarted ()) {
            currentRotation -= 45f;
    
            transform.localEulerAngles = new Vector3 (0, 0, currentRotation);
    
            // The wrap happens after the transform is set, so the transform briefly gets -360,
            // which looks the same as 0. The stored value stays within 0 to -315, so GetDirection
            // always finds a match. Example: 0, -45, …, -315, then -360 is stored as 0.
            if (currentRotation == -360) {
                currentRotation = 0;
            }
            sH.GetComponent<AudioHandlerScript> ().PlayDirectModule ();
        }
    }
    
    public void SetColliderSize(Vector3 size){
        gameObject.GetComponent<BoxCollider>().size = size;
    }
    
    void Update () {
    }
}
