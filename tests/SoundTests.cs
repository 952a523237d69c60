/*
 * Checks that the music and effects switches mute or resume their sources, stay saved across a new
 * Boot, and restart the menu music after it was stopped.
 */
using UnityEngine;
using SOLVITIX;
using Xunit;

public class SoundTests : GameTest
{
	/// <summary>
	/// Looks up the music source fresh on each read, so it still works after a Boot.
	/// </summary>
	private AudioSource Music
	{
		get { return Sim.Find("Music").GetComponent<AudioSource>(); }
	}

	[Fact]
	public void MusicSwitchIsSavedAndKeptOverARestart()
	{
		BootMenu();
		Assert.Contains("clip=BG_STAGE_SELECT vol=1 playing loop", Show("Music"));
		Do("click ClickSetting");
		Do("click ClickBGM");
		Assert.Contains("vol=0 playing", Show("Music"));
		Assert.False(PlayerData.BGM);

		// Booting again keeps the saved BGM setting: the logo clip starts at volume 0.
		Boot();
		Assert.Contains("clip=logo vol=0", Show("Music"));
		Do("wait 5");
		Assert.Contains("clip=BG_STAGE_SELECT vol=0 playing", Show("Music"));
		Do("click ClickSetting");
		// The music is stopped first, to check that turning BGM back on restarts playback with
		// looping.
		Music.Stop();
		Do("click ClickBGM");
		Assert.Contains("clip=BG_STAGE_SELECT vol=1 playing loop", Show("Music"));
		Assert.True(PlayerData.BGM);
	}

	[Fact]
	public void EffectsSwitchMutesAndPlaysASampleWhenOn()
	{
		BootMenu();
		Do("click ClickSetting");
		Assert.Contains("clip=FX_MARBLE_CHANGE vol=1 playing", Show("Effects"));
		Do("click ClickFX");
		Assert.Contains("vol=0", Show("Effects"));
		Assert.False(PlayerData.FX);
		Do("wait 2");
		Do("click ClickFX");
		Assert.Contains("clip=FX_MARBLE_FIRE vol=1 playing", Show("Effects"));
		Assert.True(PlayerData.FX);
	}

	[Fact]
	public void HidingTheIndicatorInTheMenuResumesItsMusic()
	{
		BootMenu();
		Music.Stop();
		Do("click ClickFreeGold");
		Assert.Contains("clip=BG_STAGE_SELECT vol=1 playing loop", Show("Music"));
	}
}
