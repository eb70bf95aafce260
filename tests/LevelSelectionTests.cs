/*
 * Tests the level selection scene through the host's commands. They check how many levels the
 * saved unlock count opens, and where the level buttons, the back button and the Escape key lead
 * from the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests : GameTest
{
	/// <summary>
	/// A level counts as open only when its button is interactable and its image is fully opaque,
	/// which undoes both marks that Scenes sets.
	/// </summary>
	static bool Open (int level) => Get<Button> ("Level " + level).interactable && Get<Image> ("Level " + level).color.a == 1;

	[Fact]
	public void OpeningUnlocksTheFirstLevelOnAFreshInstall ()
	{
		// After 0.28 seconds, which is 14 frames, the loading screen is still up. After 0.14
		// seconds more, 21 frames in all, it is gone.
		Run ("load LevelSelection", "wait 0.28");
		Assert.True (Active ("Loading Screen"));
		Run ("wait 0.14");
		Assert.False (Active ("Loading Screen"));
		Assert.True (Open (1));
		Assert.False (Open (2));
		Assert.Equal (1, PlayerPrefs.GetInt ("ChartBoastPart"));
	}

	[Fact]
	public void UnlockIsBoundedByTheButtons ()
	{
		PlayerPrefs.SetInt ("unlockLevel", 3);
		Run ("load LevelSelection");
		Assert.True (Open (3));
		Assert.False (Open (4));
		PlayerPrefs.SetInt ("unlockLevel", 12);
		Assert.DoesNotContain ("Error", Run ("load LevelSelection"));
		Assert.True (Open (8));
	}

	[Fact]
	public void EveryLevelButtonDropsTheMusicAndLoadsItsStage ()
	{
		for (int level = 1; level <= 8; level++)
		{
			Run ("load MainMenu", "click playButton", $"click level{level}Button");
			Assert.Equal ("Level" + level, Application.loadedLevelName);
			Assert.Equal (0, Count ("MM"));
		}
	}

	[Fact]
	public void BackButtonAndEscapeDropTheMusicAndLoadTheMenu ()
	{
		Run ("load MainMenu", "click playButton", "click backButton");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (1, Count ("MM"));
		Run ("click playButton", "key Escape", "wait 0.02");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (1, Count ("MM"));
	}
}
