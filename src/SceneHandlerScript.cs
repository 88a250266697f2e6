/*
 * Runs the level flow of the game as one MonoBehaviour. It instantiates level prefabs from
 * allScenes under a container and switches between the menu, chapter selection, game mode, pause
 * and win screens. It also tracks each level's timer, objectives and collectables. A level is
 * opened with OpenLevel, OpenNextLevel, RetryAfterWin or RestartCurrentScene, which restart the
 * timer. StartTheLevel spawns the player and counts the tagged objectives and collectables.
 * ObjectiveAccomplished, CollectIt and CheckAutoReset then either rebuild the environment or start
 * RoundFinished, which scores stars, saves and shows the win menu. The shared gameFinished flag is
 * set by RoundFinished and cleared only when the timer coroutine restarts; while it is set,
 * pausing, starting and resetting are refused.
 */
using UnityEngine;
using System.Collections;

public class SceneHandlerScript : MonoBehaviour
{
    /// <summary>
    /// Assigned to this in Awake so other scripts reach the handler through the class; if several
    /// instances awake, the last one assigned is kept.
    /// </summary>
    public static SceneHandlerScript Instance;

    /// <summary>
    /// True while a player run is in progress. SetGameStarted and ResetAndStart set it, and every
    /// reset or screen change clears it. SwipeCheckThisLevel reads it to choose between finishing
    /// and resetting.
    /// </summary>
    bool gameStarted = false;

    /// <summary>
    /// Objects tagged Objective, found when a run starts.
    /// </summary>
    GameObject[] _objectives;
    /// <summary>
    /// Objectives still open: decremented by ObjectiveAccomplished, and the level counts as solved
    /// at zero or below. Only a run start resets it, so a plain reset leaves it as it was.
    /// </summary>
    int _objectiveCount;
    /// <summary>
    /// Objective count captured at run start, restored into _objectiveCount by ResetAndStart
    /// without searching the scene again.
    /// </summary>
    int _allObjectiveCount;

    public GameObject gameMode;
    public GameObject menu;
    public GameObject startScene;
    public GameObject chapterScene;
    public GameObject currentSceneContainer;
    public GameObject pauseMenu;
    public GameObject pauseMenuSub;
    public GameObject pauseMenuBackground;
    public GameObject winMenu;

    /// <summary>
    /// Running timer grows in 0.2 second steps from when the level is loaded. The Temp value is the
    /// snapshot StartTheLevel takes when the player is launched, and scoring uses that snapshot.
    /// </summary>
    public float currentSceneTimer = 0.0F;
    public float currentSceneTimerTemp = 0.0F;
    /// <summary>
    /// Filled from the level prefab's SceneScript in RoundFinished, so it stays zero until the
    /// first round is won.
    /// </summary>
    float currentTimeToBeat;

    /// <summary>
    /// Set by RoundFinished and cleared only by StartSceneTimerNow; while true, PauseGame,
    /// StartTheLevel, ResetCurrentScene and ResetAndStart return at once.
    /// </summary>
    bool gameFinished = false;

    public GameObject player;

    public GameObject[] allScenes;

    /// <summary>
    /// Index into allScenes of the level being played; every open, restart and reset method reads
    /// the prefab at this index.
    /// </summary>
    int currentScene = 0;

    public GameObject lightningModule;
    public GameObject fireModule;
    public GameObject waterModule;
    public GameObject directionModule;
    public GameObject cloneModule;
    public GameObject teleportModule;

    /// <summary>
    /// Stored and returned as is by the setter and getter below; this class does nothing else with
    /// it.
    /// </summary>
    GameObject currentTeleportStart;

    public GameObject tryAgain;

    /// <summary>
    /// Star result of the last finished round: from 1 to 3, computed in RoundFinished.
    /// </summary>
    public int currentStarCount;

    /// <summary>
    /// Collectables counted when the run started; CollectIt clamps currentCollected to this value.
    /// </summary>
    public int allCollectables;

    public int currentCollected;

    public GameObject pauseAni;

    /// <summary>
    /// Set by PauseGame and cleared by ResumeGameNow; a second PauseGame call while it is true
    /// leaves for the main menu.
    /// </summary>
    public bool isPaused = false;

    public GameObject hButton;
    public GameObject helpCloud;

    public GameObject guiContainer;

    public GameObject startButton;
    public GameObject retryButton;
    public GameObject resetButton;
    public GameObject resetParentSprite;
    public GameObject rdySprite;
    public GameObject resetSprite;

    public GameObject transitionSprite;
	
	/// <summary>
	/// Restores the normal time scale and physics step, since a previous pause may have left
	/// timeScale at zero, and caps the frame rate at 60.
	/// </summary>
	void Awake(){
		Instance = this;
        Time.timeScale = 1.0f;
        FixMyTime();

        Application.targetFrameRate = 60;
	}

    /// <summary>
    /// Limits autorotation to the two landscape orientations.
    /// </summary>
    void OnEnable()
    {
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
        
    }

    public void EnableHelpMeButton()
    {
        StopCoroutine("EnableHelpMeButtonNow");
        StartCoroutine(EnableHelpMeButtonNow());
    }

    /// <summary>
    /// Adds the help cloud under the GUI container. After one second it hides the cloud's sprite,
    /// stops its trail emission, gives the help button full-colour states, enables its collider and
    /// fades it in. It destroys the cloud one second later. Both waits use scaled time, so they
    /// stall while the game is paused.
    /// </summary>
    IEnumerator EnableHelpMeButtonNow()
    {
        GameObject hCloud = NGUITools.AddChild(guiContainer, helpCloud);

        yield return new WaitForSeconds(1.0f);
        hCloud.GetComponent<UISprite>().color = new Color(0.0F,0.0F,0.0F,0.0F);
        hCloud.transform.Find("trail").GetComponent<ParticleSystem>().enableEmission = false;

        hButton.GetComponent<UIButton>().hover = new Color(1.0F, 1.0F, 1.0F, 1.0F);
        hButton.GetComponent<UIButton>().pressed = new Color(0.5F, 0.5F, 0.5F, 1.0F);
        hButton.GetComponent<UIButton>().defaultColor = new Color(1.0F,1.0F,1.0F,1.0F);
        hButton.GetComponent<BoxCollider>().enabled = true;
        hButton.GetComponent<TweenAlpha>().PlayForward();

        yield return new WaitForSeconds(1.0F);
        NGUITools.Destroy(hCloud);
    }

    //GETTER
    public GameObject GetLightningModule(){
        return lightningModule;
    }

    public GameObject GetFireModule(){
        return fireModule;
    }

    public GameObject GetWaterModule(){
        return waterModule;
    }

    public GameObject GetDirectionModule(){
        return directionModule;
    }

    public GameObject GetCloneModule(){
        return cloneModule;
    }

    public GameObject GetTeleportModule(){
        return teleportModule;
    }

    public void SetCurrentTeleportStart(GameObject cTel){
        currentTeleportStart = cTel;
    }
    public GameObject GetCurrentTeleportStart(){
        return currentTeleportStart;
    }

    /// <summary>
    /// Must be run with StartCoroutine. It stops the cloud and plays the beam sound, then after one
    /// second copies the cloud as a new child of PlayerContainer. The copy is placed at the local
    /// position of the other module's teleport destination, with teleporting switched off and the
    /// destination's direction as its next move. The original cloud is then removed silently. The
    /// destination object must carry a ModuleScript.
    /// </summary>
    public IEnumerator TeleportCloud(GameObject cloud, GameObject other, float moveSpeed){
        cloud.GetComponent<PlayerBehavior>().SetPlayerSpeed(0.0F);
        GetComponent<AudioHandlerScript>().PlayCloudTeleportBeam();
        yield return new WaitForSeconds(1.0F);

        GameObject pContainer = GameObject.Find("PlayerContainer");
        GameObject teleportPlayer = NGUITools.AddChild(pContainer, cloud);

        teleportPlayer.transform.localPosition 
            = other.GetComponent<ModuleScript>().GetTeleportDestination().transform.localPosition;

        teleportPlayer.GetComponent<PlayerBehavior>().SetAllowTeleport(false);

        teleportPlayer.GetComponent<PlayerBehavior>().SetNextPosition(
            other.GetComponent<ModuleScript>().GetTeleportDestination().gameObject.GetComponent<ModuleScript>().GetDirection());

        teleportPlayer.GetComponent<PlayerBehavior>().StartCloneMoving(
            other.GetComponent<ModuleScript>().GetTeleportDestination().gameObject.GetComponent<ModuleScript>().GetDirection());

        cloud.GetComponent<PlayerBehavior>().DieSilent();
    }

    /// <summary>
    /// StopAllCoroutines cancels every coroutine on this behaviour, including a pending
    /// RoundFinished, ResumeGameNow or help-cloud sequence. Only then do the overload check and a
    /// fresh timer start.
    /// </summary>
    public void StartSceneTimer()
    {
        StopAllCoroutines();

        StartCoroutine(CheckSceneEnvOverload());
        StartCoroutine(StartSceneTimerNow());
    }

    /// <summary>
    /// Adds 0.2 per 0.2 second scaled wait, so after five passes the timer reads 1.0. A pause
    /// (timeScale 0) freezes it. The loop ends only when RoundFinished sets gameFinished or when
    /// StopAllCoroutines runs.
    /// </summary>
    public IEnumerator StartSceneTimerNow()
    {
        currentSceneTimer = 0.0F;
        currentSceneTimerTemp = 0.0F;
        gameFinished = false;

        while (!gameFinished)
        {
            currentSceneTimer = currentSceneTimer + 0.2F;
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Returns the snapshot taken at launch, not the running time; GetOverallSceneTimer returns the
    /// running value.
    /// </summary>
    public float GetCurrentSceneTimer()
    {
        return currentSceneTimerTemp;
    }

    public float GetOverallSceneTimer()
    {
        return currentSceneTimer;
    }

    /// <summary>
    /// During a run with every objective done, this finishes the round. In every other case it
    /// rebuilds the level environment.
    /// </summary>
    public void SwipeCheckThisLevel()
    {
        if (gameStarted)
        {
            if (_objectiveCount <= 0)
            {
                StartCoroutine(RoundFinished());
            }
            else
            {
                ResetCurrentScene();
            }
        }
        else
        {
            ResetCurrentScene();
        }
    }

    /// <summary>
    /// Clears ModuleOnStart objects and every Scene-tagged object, then instantiates the current
    /// level prefab again at the container's origin with unit scale.
    /// </summary>
    public void RestartCurrentScene()
    {
        GameObject[] modules = GameObject.FindGameObjectsWithTag("ModuleOnStart");
        foreach (GameObject m in modules)
        {
            NGUITools.Destroy(m);
        }

        startButton.SetActive(true);
        resetButton.SetActive(false);

        GameObject[] scenes = GameObject.FindGameObjectsWithTag("Scene");
        foreach (GameObject sc in scenes)
        {
            Destroy(sc);
        }

        GameObject scene = Instantiate(allScenes[currentScene], transform.position,Quaternion.identity) as GameObject;
        scene.transform.parent = currentSceneContainer.transform;
        scene.transform.localPosition = Vector3.zero;
        scene.transform.localScale = Vector3.one;
        scene.SetActive(true);

        gameStarted = false;
        // StartSceneTimer stops all coroutines again before restarting the timer and the overload
        // check.
        StopAllCoroutines();
        //Start again
        StartSceneTimer();
    }

    /// <summary>
    /// levelNumber must be a valid index into allScenes. Scene-tagged objects already present are
    /// not destroyed here. All chapter selection panels are hidden.
    /// </summary>
    public void OpenLevel(int levelNumber)
    {
        gameMode.SetActive(true);
        chapterScene.SetActive(false);
        GameObject[] chapters = GameObject.FindGameObjectsWithTag("ChapterSelection");
        foreach (GameObject c in chapters)
        {
            c.SetActive(false);
        }

        GameObject[] modules = GameObject.FindGameObjectsWithTag("ModuleOnStart");
        foreach (GameObject m in modules)
        {
            NGUITools.Destroy(m);
        }

        menu.SetActive(false);

        currentScene = levelNumber;

        GameObject scene = Instantiate(allScenes[currentScene], transform.position, Quaternion.identity) as GameObject;
        scene.transform.parent = currentSceneContainer.transform;
        scene.transform.localPosition = Vector3.zero;
        scene.transform.localScale = Vector3.one;
        scene.SetActive(true);

        gameStarted = false;

        //Start again
        StartSceneTimer();
    }

    /// <summary>
    /// Modules are cleared before any check. The checks run in a fixed order: an index divisible by
    /// 9 (0, 9, 18, …) goes back to chapter selection; a light version at or beyond its level cap
    /// goes to the menu; the last level goes to the menu. Only otherwise does the index advance and
    /// the next prefab get built.
    /// </summary>
    public void OpenNextLevel()
    {
        winMenu.SetActive(false);

        gameMode.SetActive(true);

        GameObject[] modules = GameObject.FindGameObjectsWithTag("ModuleOnStart");
        foreach (GameObject m in modules)
        {
            NGUITools.Destroy(m);
        }

        if (currentScene % 9 == 0)
        {
            OpenChapterFromWin();
            return;
        }

        if (GetComponent<GameVersion>().getLightVersion() && currentScene >= GetComponent<GameVersion>().getMaxLevels())
        {
            OpenMenuFromWin();
            return;
        }

        if (currentScene >= allScenes.Length-1)
        {
            OpenMenuFromWin();
            return;
        }

        currentScene++;

        GameObject scene = Instantiate(allScenes[currentScene], transform.position, Quaternion.identity) as GameObject;
        scene.transform.parent = currentSceneContainer.transform;
        scene.transform.localPosition = Vector3.zero;
        scene.transform.localScale = Vector3.one;
        scene.SetActive(true);

        gameStarted = false;

        //Start again
        StartSceneTimer();
    }

    /// <summary>
    /// Leaves timeScale and music as they are, unlike the FromPause and FromWin variants.
    /// </summary>
    public void OpenMenu()
    {
        GameObject[] scenes = GameObject.FindGameObjectsWithTag("Scene");
        foreach (GameObject sc in scenes)
        {
            Destroy(sc);
        }

        gameStarted = false;

        gameMode.SetActive(false);
        menu.SetActive(true);
        startScene.SetActive(true);
    }


    /// <summary>
    /// ResumeGame runs first so the time scale returns to 1 and the pause panel closes before the
    /// level is torn down.
    /// </summary>
    public void OpenMenuFromPause()
    {
        ResumeGame();
        GameObject[] scenes = GameObject.FindGameObjectsWithTag("Scene");
        foreach (GameObject sc in scenes)
        {
            Destroy(sc);
        }

        gameStarted = false;

        gameMode.SetActive(false);
        menu.SetActive(true);
        chapterScene.SetActive(false);
        startScene.SetActive(true);

        GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
        cam.GetComponent<MusicHandlerScript>().EnableOutGameMusic();
    }

    /// <summary>
    /// Keeps the physics step at 0.02 seconds of game time: at timeScale 1 it is 0.02, at 0.5 it is
    /// 0.01, and at 0 it is 0.
    /// </summary>
    public void FixMyTime()
    {
        Time.fixedDeltaTime = 0.02F * Time.timeScale;
    }

    /// <summary>
    /// Resets time and music, removes the level, and shows the start screen of the menu rather than
    /// chapter selection.
    /// </summary>
    public void OpenMenuFromWin()
    {
        Time.timeScale = 1.0F;
        FixMyTime();
        GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
        cam.GetComponent<MusicHandlerScript>().EnableOutGameMusic();
        
        GameObject[] scenes = GameObject.FindGameObjectsWithTag("Scene");
        foreach (GameObject sc in scenes)
        {
            Destroy(sc);
        }

        gameStarted = false;

        gameMode.SetActive(false);
        winMenu.SetActive(false);
        menu.SetActive(true);
        chapterScene.SetActive(false);
        startScene.SetActive(true);
    }

    /// <summary>
    /// Same teardown as OpenMenuFromWin but shows chapter selection; OpenNextLevel uses it at every
    /// ninth index.
    /// </summary>
    public void OpenChapterFromWin()
    {
        Time.timeScale = 1.0F;
        FixMyTime();
        GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
        cam.GetComponent<MusicHandlerScript>().EnableOutGameMusic();
        
        GameObject[] scenes = GameObject.FindGameObjectsWithTag("Scene");
        foreach (GameObject sc in scenes)
        {
            Destroy(sc);
        }

        gameStarted = false;
        gameMode.SetActive(false);
        winMenu.SetActive(false);
        menu.SetActive(true);
        chapterScene.SetActive(true);
        startScene.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the same level from its prefab, restarts the timer and switches back to in-game
    /// music.
    /// </summary>
    public void RetryAfterWin()
    {
        Time.timeScale = 1.0F;
        FixMyTime();
        gameMode.SetActive(true);

        GameObject[] modules = GameObject.FindGameObjectsWithTag("ModuleOnStart");
        foreach (GameObject m in modules)
        {
            NGUITools.Destroy(m);
        }

        winMenu.SetActive(false);

        GameObject scene = Instantiate(allScenes[currentScene], transform.position, Quaternion.identity) as GameObject;
        scene.transform.parent = currentSceneContainer.transform;
        scene.transform.localPosition = Vector3.zero;
        scene.transform.localScale = Vector3.one;
        scene.SetActive(true);

        gameStarted = false;

        //Start again
        StartSceneTimer();

        GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
        cam.GetComponent<MusicHandlerScript>().EnableInGameMusic();
    }

    /// <summary>
    /// Leaves a paused level for chapter selection; ResumeGame restores the time scale first.
    /// </summary>
    public void OpenChooseLevel()
    {
        ResumeGame();
        GameObject[] scenes = GameObject.FindGameObjectsWithTag("Scene");
        foreach (GameObject sc in scenes)
        {
            Destroy(sc);
        }

        winMenu.SetActive(false);
        gameStarted = false;
        gameMode.SetActive(false);
        menu.SetActive(true);
        startScene.SetActive(false);
        chapterScene.SetActive(true);

        GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
        cam.GetComponent<MusicHandlerScript>().EnableOutGameMusic();
    }

    /// <summary>
    /// Leaves the win screen for chapter selection after restoring the time scale and the
    /// out-of-game music.
    /// </summary>
    public void OpenChooseLevelWin()
    {
        Time.timeScale = 1.0F;
        FixMyTime();
        GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
        cam.GetComponent<MusicHandlerScript>().EnableOutGameMusic();

        GameObject[] scenes = GameObject.FindGameObjectsWithTag("Scene");
        foreach (GameObject sc in scenes)
        {
            Destroy(sc);
        }

        winMenu.SetActive(false);
        gameStarted = false;
        gameMode.SetActive(false);
        menu.SetActive(true);
        startScene.SetActive(false);
        chapterScene.SetActive(true);
    }

	/// <summary>
	/// Shows the given chapter panel and hides the chapter overview.
	/// </summary>
	public void OpenChapter(GameObject chapter)
	{
        chapter.SetActive(true);
        chapterScene.SetActive(false);
	}

    /// <summary>
    /// Does nothing after the round is won. When already paused it leaves for the menu. Otherwise
    /// it opens the pause panel, grows the sub menu vertically from 0 to 1, and fades the
    /// background from 0 to 0.941 after a 0.35 second delay. It then stops game time, which also
    /// freezes the scene timer.
    /// </summary>
    public void PauseGame()
    {
        if (gameFinished)
            return;

        if( isPaused)
        {
            OpenMenuFromPause();
            return;
        }

        pauseMenu.SetActive(true);

        pauseMenuSub.GetComponent<TweenScale>().from = new Vector3(1.0F, 0.0F, 1.0F);
        pauseMenuSub.GetComponent<TweenScale>().to = new Vector3(1.0F, 1.0F, 1.0F);
        pauseMenuSub.GetComponent<TweenScale>().ResetToBeginning();
        pauseMenuSub.GetComponent<TweenScale>().PlayForward();

        pauseAni.GetComponent<TweenAlpha>().ResetToBeginning();
        pauseAni.GetComponent<TweenAlpha>().PlayForward();

        pauseAni.GetComponent<TweenScale>().ResetToBeginning();

        pauseMenuSub.GetComponent<TweenScale>().duration = 0.35F;
        pauseAni.GetComponent<TweenScale>().PlayForward();

        pauseMenuBackground.GetComponent<TweenAlpha>().delay = 0.35F;
        pauseMenuBackground.GetComponent<TweenAlpha>().from = 0.0F;
        pauseMenuBackground.GetComponent<TweenAlpha>().to = 0.9410F;
        pauseMenuBackground.GetComponent<TweenAlpha>().duration = 0.35F;
        pauseMenuBackground.GetComponent<TweenAlpha>().ResetToBeginning();
        pauseMenuBackground.GetComponent<TweenAlpha>().PlayForward();

        isPaused = true;
        Time.timeScale = 0.0F;


        pauseMenu.GetComponent<TweenPosition>().PlayForward();
    }

    /// <summary>
    /// Runs as a coroutine so the pause panel can be hidden after its closing animation has
    /// started.
    /// </summary>
    public void ResumeGame()
    {
        StartCoroutine(ResumeGameNow());

    }

	/// <summary>
	/// The time scale is restored before the wait, because a scaled WaitForSeconds never ends while
	/// timeScale is 0. The sub menu shrinks over 0.1 seconds and the background fades from 0.941 to
	/// 0 over 0.35 seconds. The panel is deactivated after 0.12 seconds.
	/// </summary>
	IEnumerator ResumeGameNow(){

        isPaused = false;
        Time.timeScale = 1.0F;
        FixMyTime();

        pauseMenuSub.GetComponent<TweenScale>().from = new Vector3(1.0F, 1.0F, 1.0F);
        pauseMenuSub.GetComponent<TweenScale>().to = new Vector3(0.0F, 0.0F, 0.0F);
        pauseMenuSub.GetComponent<TweenScale>().ResetToBeginning();
        pauseMenuSub.GetComponent<TweenScale>().duration = 0.1F;
        pauseMenuSub.GetComponent<TweenScale>().PlayForward();

        pauseMenuBackground.GetComponent<TweenAlpha>().delay = 0.0F;
        pauseMenuBackground.GetComponent<TweenAlpha>().duration = 0.35F;
        pauseMenuBackground.GetComponent<TweenAlpha>().from = 0.9410F;
        pauseMenuBackground.GetComponent<TweenAlpha>().to = 0.0F;
        pauseMenuBackground.GetComponent<TweenAlpha>().ResetToBeginning();
        pauseMenuBackground.GetComponent<TweenAlpha>().PlayForward();

		yield return new WaitForSeconds(0.12F);

        pauseMenu.SetActive(false);
    }

    /// <summary>
    /// Swaps the start button for the reset button, snapshots the timer as the scored time, and
    /// spawns the player inside PlayerContainer at StartingPoint. Both objects are found by name
    /// anywhere in the scene.
    /// </summary>
    public void StartTheLevel()
    {
        if (gameFinished)
            return;
        
        startButton.SetActive(false);
        resetButton.SetActive(true);

        resetParentSprite.GetComponent<TweenScale>().ResetToBeginning();
        resetParentSprite.GetComponent<TweenScale>().enabled = false;

        rdySprite.SetActive(false);
        resetSprite.SetActive(true);

        currentSceneTimerTemp = currentSceneTimer;
        GameObject sPoi = GameObject.Find("StartingPoint");
        GameObject pCont = GameObject.Find("PlayerContainer");

        GameObject StartPlayer = NGUITools.AddChild(pCont, player);

        // Launch direction comes from the start point's z rotation with a tolerance of 2 degrees:
        // near 0 goes up, near 180 down, near 90 left, near 270 right. For example, 359.5 is above
        // 358 and launches up. Any other angle leaves the spawned player unplaced and unmoved.
        if (sPoi.transform.eulerAngles.z < 2.0F || sPoi.transform.eulerAngles.z > 358.0F)
        {
            StartPlayer.transform.localPosition = sPoi.transform.localPosition;
            StartPlayer.GetComponent<PlayerBehavior>().StartMoving(new Vector3(0.0F, 50.0F, 0.0F));
        }
        else if (sPoi.transform.eulerAngles.z < 182.0F && sPoi.transform.eulerAngles.z > 178.0F)
        {
            StartPlayer.transform.localPosition = sPoi.transform.localPosition;
            StartPlayer.GetComponent<PlayerBehavior>().StartMoving(new Vector3(0.0F, -50.0F, 0.0F));
        }
        else if (sPoi.transform.eulerAngles.z < 92.0F && sPoi.transform.eulerAngles.z > 88.0F)
        {
            StartPlayer.transform.localPosition = sPoi.transform.localPosition;
            StartPlayer.GetComponent<PlayerBehavior>().StartMoving(new Vector3(-50.0F, 0.0F, 0.0F));
        }
        else if (sPoi.transform.eulerAngles.z > 268.0F && sPoi.transform.eulerAngles.z < 272.0F)
        {
            StartPlayer.transform.localPosition = sPoi.transform.localPosition;
            StartPlayer.GetComponent<PlayerBehavior>().StartMoving(new Vector3(50.0F, 0.0F, 0.0F));
        }
        // Starting the run counts the active objectives and collectables at this moment, so they
        // must already be in the scene.
        SetGameStarted(true);

        GameObject[] modules = GameObject.FindGameObjectsWithTag("Module");
        foreach (GameObject m in modules)
        {
            if (m.GetComponent<ModuleScript>())
            {
                // Modules get 70 by 70 colliders during a run; ResetCurrentScene restores 101 by
                // 101.
                m.GetComponent<ModuleScript>().SetColliderSize(new Vector3(70.0F, 70.0F, 50.0F));
            }
        }
    }

    /// <summary>
    /// Restores the level to its stored layout by replacing SceneEnvironment with a fresh copy of
    /// the prefab's child of that name. Any player inside the old environment goes with it. It ends
    /// the run without touching _objectiveCount, which the next launch recounts.
    /// </summary>
    public void ResetCurrentScene()
    {
        if (gameFinished)
            return;

        startButton.SetActive(true);
        resetButton.SetActive(false);

        resetParentSprite.GetComponent<TweenScale>().ResetToBeginning();
        resetParentSprite.GetComponent<TweenScale>().enabled = false;

        rdySprite.SetActive(false);
        resetSprite.SetActive(true);

        // Gathered before the old environment is destroyed. Destroy takes effect at the end of the
        // frame, so this list and the later search still include the old modules.
        GameObject[] modules = GameObject.FindGameObjectsWithTag("Module");

        if (GameObject.Find("SceneEnvironment"))
        {
            Destroy(GameObject.Find("SceneEnvironment"));
        }

        // The level prefab must have a direct child named SceneEnvironment, and an object tagged
        // Scene must exist to parent the copy.
        GameObject newEnvironment = allScenes[currentScene].transform.Find("SceneEnvironment").gameObject;

        GameObject actScene = GameObject.FindGameObjectWithTag("Scene");

        GameObject env = Instantiate(newEnvironment, newEnvironment.transform.position, Quaternion.identity) as GameObject;
        env.SetActive(true);
        env.transform.parent = actScene.transform;
        env.name = "SceneEnvironment";
        env.transform.localPosition = Vector3.zero;
        env.transform.localScale = Vector3.one;
        // Cloned modules are told to stop cloning so they do not keep adding objects to the
        // rebuilt level.
        foreach (GameObject m in modules)
        {
            if (m.name.StartsWith("ModuleClone"))
            {
                if (m.GetComponent<ModuleScript>())
                {
                    m.GetComponent<ModuleScript>().StopResetCloning();
                }
            }
        }

        SetGameStarted(false);

        GameObject[] mods = GameObject.FindGameObjectsWithTag("Module");
        foreach (GameObject m in mods)
        {
            if (m.GetComponent<ModuleScript>())
            {
                m.GetComponent<ModuleScript>().SetColliderSize(new Vector3(101.0F, 101.0F, 50.0F));
            }
        }

        // Because the old environment lingers until the frame ends, this check removes any extra
        // environment that survives after 0.2 seconds.
        StartCoroutine(CheckSceneEnvOverload());
    }

    /// <summary>
    /// Reset and launch in one step. The player is spawned from the new environment's own
    /// StartingPoint and PlayerContainer, because a name search could still hit the old
    /// environment, which is only destroyed at the end of the frame.
    /// </summary>
    public void ResetAndStart()
    {
        if (gameFinished)
            return;

        resetParentSprite.GetComponent<TweenScale>().ResetToBeginning();
        resetParentSprite.GetComponent<TweenScale>().enabled = false;

        rdySprite.SetActive(false);
        resetSprite.SetActive(true);

        GameObject[] clonedModules = GameObject.FindGameObjectsWithTag("Module");
        foreach (GameObject m in clonedModules)
        {
            if (m.name.StartsWith("ModuleClone"))
            {
                if (m.GetComponent<ModuleScript>())
                {
                    m.GetComponent<ModuleScript>().StopResetCloning();
                }
            }
        }

        if (GameObject.Find("SceneEnvironment"))
        {
            Destroy(GameObject.Find("SceneEnvironment"));
        }

        GameObject newEnvironment = allScenes[currentScene].transform.Find("SceneEnvironment").gameObject;

        GameObject actScene = GameObject.FindGameObjectWithTag("Scene");

        GameObject env = Instantiate(newEnvironment, newEnvironment.transform.position, Quaternion.identity) as GameObject;
        env.SetActive(true);
        env.transform.parent = actScene.transform;
        env.name = "SceneEnvironment";
        env.transform.localPosition = Vector3.zero;
        env.transform.localScale = Vector3.one;

		GameObject startPoi = env.transform.Find("StartingPoint").gameObject;
		GameObject pCont = env.transform.Find("PlayerContainer").gameObject;

		GameObject StartPlayer = NGUITools.AddChild(pCont,player);

        if (startPoi.transform.eulerAngles.z < 2.0F || startPoi.transform.eulerAngles.z > 358.0F)
        {
            StartPlayer.transform.localPosition = startPoi.transform.localPosition;
            StartPlayer.GetComponent<PlayerBehavior>().StartMoving(new Vector3(0.0F, 50.0F, 0.0F));
        }
        else if (startPoi.transform.eulerAngles.z < 182.0F && startPoi.transform.eulerAngles.z > 178.0F)
        {
            StartPlayer.transform.localPosition = startPoi.transform.localPosition;
            StartPlayer.GetComponent<PlayerBehavior>().StartMoving(new Vector3(0.0F, -50.0F, 0.0F));
        }
        else if (startPoi.transform.eulerAngles.z < 92.0F && startPoi.transform.eulerAngles.z > 88.0F)
        {
            StartPlayer.transform.localPosition = startPoi.transform.localPosition;
            StartPlayer.GetComponent<PlayerBehavior>().StartMoving(new Vector3(-50.0F, 0.0F, 0.0F));
        }
        else if (startPoi.transform.eulerAngles.z > 268.0F && startPoi.transform.eulerAngles.z < 272.0F)
        {
            StartPlayer.transform.localPosition = startPoi.transform.localPosition;
            StartPlayer.GetComponent<PlayerBehavior>().StartMoving(new Vector3(50.0F, 0.0F, 0.0F));
        }

		// Restores the objective count from the last run start instead of searching again, and
		// sets gameStarted directly. The timer snapshot and collectable total therefore keep their
		// earlier values.
		_objectiveCount = _allObjectiveCount;
		currentCollected = 0;
        gameStarted = true;

		GameObject[] mods = GameObject.FindGameObjectsWithTag("Module");
		foreach(GameObject m in mods){
			if(m.GetComponent<ModuleScript>()){
				m.GetComponent<ModuleScript>().SetColliderSize(new Vector3(70.0F,70.0F,50.0F));
			}
		}

        StartCoroutine(CheckSceneEnvOverload());
    }


    /// <summary>
    /// Runs after an objective is done. When none are left, it plays the ready animation on the
    /// reset control. The round finishes when no players or no collectables remain. With objectives
    /// open and no players left, it shows the try-again hint and resets. Example: 0 objectives, 2
    /// players and 1 collectable left matches no branch, so the run goes on.
    /// </summary>
    public void CheckAutoReset()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        GameObject[] tempcollectables = GameObject.FindGameObjectsWithTag("Collectable");

        if (_objectiveCount <= 0)
        {
            resetParentSprite.GetComponent<TweenScale>().ResetToBeginning();
            resetParentSprite.GetComponent<TweenScale>().enabled = true;

            resetParentSprite.GetComponent<TweenScale>().PlayForward();

			rdySprite.SetActive(true);
			resetSprite.SetActive(false);
        }

        if (_objectiveCount <= 0 && players.Length <= 0)
        {
            StartCoroutine(RoundFinished());

        }
        else if (_objectiveCount <= 0 && tempcollectables.Length <= 0)
        {
            StartCoroutine(RoundFinished());
        }
        else if (players.Length <= 0)
        {
            tryAgain.SetActive(true);
            print("autoreset");
            ResetCurrentScene();
        }
    }

    /// <summary>
    /// The given player is deactivated first so the tag search, which only returns active objects,
    /// no longer counts it. This variant finishes only when no players remain.
    /// </summary>
    public void CheckAutoReset(GameObject pl)
    {
        pl.SetActive(false);
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        if (_objectiveCount <= 0)
        {
            resetParentSprite.GetComponent<TweenScale>().ResetToBeginning();
            resetParentSprite.GetComponent<TweenScale>().enabled = true;

            resetParentSprite.GetComponent<TweenScale>().PlayForward();

            rdySprite.SetActive(true);
            resetSprite.SetActive(false);
        }

        if (_objectiveCount <= 0 && players.Length <= 0)
        {
            StartCoroutine(RoundFinished());
        }
        else if (players.Length <= 0)
        {
            tryAgain.SetActive(true);
            print("autoreset");
            ResetCurrentScene();
        }
    }


    /// <summary>
    /// After 0.2 seconds of scaled time, if more than one SceneEnv-tagged object is active, it
    /// keeps the first one returned and destroys the rest. It then stops cloning in all clone
    /// modules.
    /// </summary>
    public IEnumerator CheckSceneEnvOverload()
    {
        yield return new WaitForSeconds(0.2f);

        GameObject[] sceneEnv = GameObject.FindGameObjectsWithTag("SceneEnv");
        if (sceneEnv.Length > 1)
        {
            print("JETZTISSES PASSIERT!!!");
            for (int i = 1; i <= sceneEnv.Length - 1; i++)
            {
                NGUITools.Destroy(sceneEnv[i]);
            }

            GameObject[] cloneModulesOnField = GameObject.FindGameObjectsWithTag("Module");
            foreach (GameObject cMod in cloneModulesOnField)
            {
                if (cMod.name.StartsWith("ModuleClone"))
                {
                    if (cMod.GetComponent<ModuleScript>())
                    {
                        cMod.GetComponent<ModuleScript>().StopResetCloning();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Yields one frame and does nothing else.
    /// </summary>
    IEnumerator CheckAutoResetNow()
    {
        yield return null;
    }

    public void FromLevelToMainScene()
    {
        startScene.SetActive(true);
        chapterScene.SetActive(false);
    }

    /// <summary>
    /// Only a true value counts objects: it records active objectives and collectables and zeroes
    /// the collected count. A false value just ends the run.
    /// </summary>
    public void SetGameStarted(bool s)
    {
        gameStarted = s;
        if (s)
        {
            _objectives = GameObject.FindGameObjectsWithTag("Objective");
            _objectiveCount = _objectives.Length;
            _allObjectiveCount = _objectiveCount;
            print("objectives are : " + _objectives.Length);

            GameObject[] collectables = GameObject.FindGameObjectsWithTag("Collectable");
            allCollectables = collectables.Length;
            print("collectables count is " + allCollectables);
            currentCollected = 0;
        }
    }

    /// <summary>
    /// Clamps the count at the total: with 3 collectables, a fourth call stays at 3. The round
    /// finishes only when no active Collectable remains and no objective is open. A collected
    /// object still counts here until it is destroyed or deactivated.
    /// </summary>
    public void CollectIt()
    {
        currentCollected++;
        if (currentCollected > allCollectables)
        {
            currentCollected = allCollectables;
        }


        GameObject[] tempcollect = GameObject.FindGameObjectsWithTag("Collectable");
        if (tempcollect.Length > 0)
        {
            return;
        }

        if (_objectiveCount <= 0)
        {
            StartCoroutine(RoundFinished());
        }
    }

    /// <summary>
    /// Can drive the count below zero on repeated calls; every check uses zero or below.
    /// CheckAutoReset then decides between waiting, finishing and resetting.
    /// </summary>
    public void ObjectiveAccomplished()
    {
        _objectiveCount--;
        GameObject[] collectables = GameObject.FindGameObjectsWithTag("Collectable");
        CheckAutoReset();
        if (collectables.Length > 0)
        {
            return;
        }
    }

    public int GetCurrentObjectiveCount()
    {
        return _objectiveCount;
    }

    /// <summary>
    /// Returns the prefab from allScenes, not the instantiated copy.
    /// </summary>
    public GameObject GetCurrentScene(){
        return allScenes[currentScene];
    }

    public int GetLevelCount(){
        return allScenes.Length;
    }

    public int GetCurrentSceneCount(){
        return currentScene;
    }

    public float GetCurrentTimeToBeat()
    {
        return currentTimeToBeat;
    }

    /// <summary>
    /// The guard makes later calls no-ops until the timer restarts. Stars start at 1, gain one if
    /// the prefab's SceneScript accepts the launch time, and gain one if every collectable was
    /// taken. For example, a qualifying time with 2 of 3 collected gives 2. A level with no
    /// collectables has 0 equal to 0 and gets the bonus.
    /// </summary>
    public IEnumerator RoundFinished()
    {
        if (gameFinished)
            yield break;

        GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
        cam.GetComponent<MusicHandlerScript>().EnableWinGameMusic();
        gameFinished = true;
        currentStarCount = 1;


        //Calculate Stars for Score

        currentTimeToBeat = allScenes[currentScene].GetComponent<SceneScript>().GetPointTimer();
        bool time = allScenes[currentScene].GetComponent<SceneScript>().GetStarCountCalc(currentSceneTimerTemp);
        if (time)
        {
            currentStarCount += 1;
        }

        GetComponent<SaveHandlerScript>().SaveBestTime(currentScene, currentSceneTimerTemp);

        bool allCollected = false;
        if (currentCollected == allCollectables)
        {
            allCollected = true;
            currentStarCount += 1;
        }

        GetComponent<SaveHandlerScript>().SaveCollectabledAndStars(currentScene,allCollected,currentCollected,time,currentStarCount);

        // The 1.5 second scaled wait can be cancelled by StopAllCoroutines, for example through
        // RestartCurrentScene. The results are already saved before it.
        yield return new WaitForSeconds(1.5F);

        GameObject sc = GameObject.FindGameObjectWithTag("Scene");
        Destroy(sc);

        winMenu.SetActive(true);
        gameMode.SetActive(false);
    }

    /// <summary>
    /// Enables the transition sprite's collider and fades the sprite in from transparent to opaque.
    /// </summary>
    public void AnimateTransition()
    {
        transitionSprite.GetComponent<BoxCollider>().enabled = true;
        transitionSprite.GetComponent<TweenAlpha>().from = 0.0F;
        transitionSprite.GetComponent<TweenAlpha>().to = 1.0F;
        transitionSprite.GetComponent<TweenAlpha>().ResetToBeginning();
        transitionSprite.GetComponent<TweenAlpha>().PlayForward();
    }

    public int GetCurrentStarCount()
    {
        return currentStarCount;
    }

    public bool GetGameFinished()
    {
        return gameFinished;
    }
    
    public bool GetGameStarted(){
		return gameStarted;
	}

    /// <summary>
    /// The reset, ready and parent sprites are exposed so other scripts can drive the same ready
    /// and reset display used here.
    /// </summary>
    public GameObject GetResetSprite()
    {
        return resetSprite;
    }

    public GameObject GetRdySprite()
    {
        return rdySprite;
    }

    public GameObject GetResetParentSprite()
    {
        return resetParentSprite;
    }
}
