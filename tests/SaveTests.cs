/*
 * Checks that saved level progress survives a restart and is only ever raised. It also checks that
 * the chapter unlock flag, once stored, is left alone by later ChaptersUnlock components.
 */
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
	[Fact]
	public void ProgressSurvivesARestartAndKeepsTheBest()
	{
		ToMenu();
		Save.SaveCollectabledAndStars(5, true, 2, true, 2);
		Save.SaveBestTime(5, 12.5f);
		Save.SaveLevelComplete(5);
		Restart();
		// Weaker results after the restart must not overwrite: 1 star, false flags and 20 s all
		// leave the stored values in place.
		Save.SaveCollectabledAndStars(5, false, 0, false, 1);
		Save.SaveBestTime(5, 20f);
		Assert.Equal(2, Save.GetStars(5));
		Assert.True(Save.GetTimeAchieved(5) && Save.GetAllCollected(5) && Save.GetLevelComplete(5));
		Assert.Equal(12.5f, Save.GetBestTime(5));
		Save.SaveCollectabledAndStars(5, false, 0, false, 3);
		// Better results do replace them, with 3 stars over 2 and 9 s over 12.5 s.
		Save.SaveBestTime(5, 9f);
		Assert.Equal(3, Save.GetStars(5));
		Assert.Equal(9f, Save.GetBestTime(5));
		// Level 6 was never saved, so it reads its defaults.
		Assert.Equal(0, Save.GetStars(6));
		Assert.False(Save.GetLevelComplete(6));
	}

	// ChaptersUnlock writes the flag only while it is missing; the chapter buttons read it, also after a restart.
	[Fact]
	public void ChapterButtonsReadTheFlagThatChaptersUnlockWrote()
	{
		ToMenu();
		new GameObject("Unlock").AddComponent<ChaptersUnlock>();
		Do("tap PlayButton");
		Assert.True(Get<BoxCollider>("ChapterButton02").enabled);
		// The stored flag is set to false. Since it is no longer missing, the ChaptersUnlock
		// created next leaves it that way, and chapter 2 stays locked after the restart.
		ES2.Save(false, "cUnlock.txt?tag=allUnlocked");
		new GameObject("Unlock").AddComponent<ChaptersUnlock>();
		Restart();
		Do("tap PlayButton");
		Assert.False(Get<BoxCollider>("ChapterButton02").enabled);
	}
}
