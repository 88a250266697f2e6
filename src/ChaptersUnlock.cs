/*
 * On enable, stores true under four tags in one ES2 file. Tags that already exist keep their
 * stored value.
 */
using UnityEngine;

public class ChaptersUnlock : MonoBehaviour
{
    /// <summary>
    /// Keys are built as file name plus "?tag=" plus the tag name.
    /// </summary>
    public string cUnlock = "cUnlock.txt";
	
	void OnEnable () {
		if(!ES2.Exists(cUnlock + "?tag=allUnlocked")){
			ES2.Save(true, cUnlock + "?tag=allUnlocked");
		}
		
		if(!ES2.Exists(cUnlock + "?tag=chapter3")){
			ES2.Save(true, cUnlock + "?tag=chapter3");
		}
		
		if(!ES2.Exists(cUnlock + "?tag=chapter4")){
			ES2.Save(true, cUnlock + "?tag=chapter4");
		}
		
		if(!ES2.Exists(cUnlock + "?tag=chapter5")){
			ES2.Save(true, cUnlock + "?tag=chapter5");
		}
	}
}   
