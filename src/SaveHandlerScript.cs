using UnityEngine;

/// <summary>
/// Saves settings and level progress through ES2. Every getter reads the file, so it works before Awake.
/// A level keeps its best result: most clouds, lowest time, and time and all-collected stay earned.
/// </summary>
public class SaveHandlerScript : MonoBehaviour {
	private string saveFile = "save.txt";
	private string unlockFile = "cUnlock.txt";
	
	bool LoadBool(string tag, bool fallback)
	{
		return ES2.Exists(saveFile + "?tag=" + tag) ? ES2.Load<bool>(saveFile + "?tag=" + tag) : fallback;
	}
	
	public bool GetSoundState()
	{
		return LoadBool("sound", true);
	}
	
	public void SetSoundState(bool on)
	{
		ES2.Save(on, saveFile + "?tag=sound");
	}
	
	public bool GetMusicState()
	{
		return LoadBool("music", true);
	}
	
	public void SetMusicState(bool on)
	{
		ES2.Save(on, saveFile + "?tag=music");
	}
	
	public void SaveCollectabledAndStars(int level, bool allCollected, int collected, bool timeAchieved, int stars)
	{
		if(stars > GetStars(level)) {
			ES2.Save(stars, saveFile + "?tag=stars" + level);
		}
		if(timeAchieved) {
			ES2.Save(true, saveFile + "?tag=time" + level);
		}
		if(allCollected) {
			ES2.Save(true, saveFile + "?tag=allCollected" + level);
		}
	}
	
	public int GetStars(int level)
	{
		string path = saveFile + "?tag=stars" + level;
		return ES2.Exists(path) ? ES2.Load<int>(path) : 0;
	}
	
	public bool GetTimeAchieved(int level)
	{
		return LoadBool("time" + level, false);
	}
	
	public bool GetAllCollected(int level)
	{
		return LoadBool("allCollected" + level, false);
	}
	
	public void SaveBestTime(int level, float time)
	{
		string path = saveFile + "?tag=bestTime" + level;
		if(!ES2.Exists(path) || time < ES2.Load<float>(path)) {
			ES2.Save(time, path);
		}
	}
	
	/// <summary>
	/// 0 while the level has no saved time.
	/// </summary>
	public float GetBestTime(int level)
	{
		string path = saveFile + "?tag=bestTime" + level;
		return ES2.Exists(path) ? ES2.Load<float>(path) : 0f;
	}
	
	public void SaveLevelComplete(int level)
	{
		ES2.Save(true, saveFile + "?tag=complete" + level);
	}
	
	public bool GetLevelComplete(int level)
	{
		return LoadBool("complete" + level, false);
	}
	
	public bool GetUnlocked()
	{
		string path = unlockFile + "?tag=allUnlocked";
		return ES2.Exists(path) && ES2.Load<bool>(path);
	}
}
