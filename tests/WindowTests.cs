/*
 * Follows the window state machine from the terms through the logo to mode select. It also covers
 * remembered acceptance, quitting on back, a duplicated state request, and routing keys to the
 * focused window.
 */
using System.IO;
using UnityEngine;
using SOLVITIX;
using Xunit;

public class WindowTests : GameTest
{
	[Fact]
	public void TermsLeadThroughLogoToModeSelect()
	{
		Boot();
		Assert.IsType<TermsUse>(Focus);
		Assert.Contains("Terms of Use", Show("TermsUse"));
		Assert.Contains("Privacy Policy", Show("TermsUse"));
		Do("click ClickButton 0");
		Assert.Equal(WNDMgr.eSTATE.TERMS, WNDMgr.mState);
		Do("click ClickButton 1");
		Assert.Equal(WNDMgr.eSTATE.LOGO, WNDMgr.mState);
		Do("wait 5");
		Assert.IsType<ModeSelect>(Focus);
	}

	[Fact]
	public void AcceptedTermsAreRemembered()
	{
		Boot();
		Do("click ClickButton 0");
		Do("click ClickButton 1");
		// A second Boot skips the accepted terms and goes straight to the logo.
		Boot();
		Assert.Equal(WNDMgr.eSTATE.LOGO, WNDMgr.mState);
	}

	[Fact]
	public void UncheckingABoxKeepsTheTerms()
	{
		Boot();
		Do("click ClickButton 0");
		// Clicking the box twice unchecks it again, so continuing stays on the terms.
		Do("click ClickButton 0");
		Do("click ClickButton 1");
		Do("wait 1");
		Assert.Equal(WNDMgr.eSTATE.TERMS, WNDMgr.mState);
	}

	[Fact]
	public void BackOnTheTermsQuits()
	{
		Boot();
		Do("back");
		Assert.True(Sim.QuitRequested);
	}

	[Fact]
	public void AStateAskedTwiceInOneFrameLeavesOneRootWindow()
	{
		BootMenu();
		SOLVITIX.Menu.GoGame(1);
		// Asking for the game twice in one frame must still leave exactly one Game window.
		SOLVITIX.Menu.GoGame(1);
		Do("wait 1");
		Assert.Single(Sim.FindAll<Game>());
		Assert.IsType<Game>(Focus);
	}

	[Fact]
	public void KeysReachTheFocusedWindow()
	{
		BootMenu();
		Do("back");
		Assert.IsType<PopupExit>(Focus);
		Do("click ClickMoreGame");
		Assert.Contains("https://play.google.com/store/apps/dev?id=0000000000000000000", Sim.OpenedUrls);
		Do("back");
		Assert.IsType<SOLVITIX.Menu>(Focus);
		Do("back");
		Do("next");
		Assert.True(Sim.QuitRequested);
	}
}
