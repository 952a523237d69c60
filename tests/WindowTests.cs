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
		Boot();
		Assert.Equal(WNDMgr.eSTATE.LOGO, WNDMgr.mState);
	}

	[Fact]
	public void UncheckingABoxKeepsTheTerms()
	{
		Boot();
		Do("click ClickButton 0");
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
	public void KeysReachTheFocusedWindow()
	{
		BootMenu();
		Do("back");
		Assert.IsType<PopupExit>(Focus);
		Do("back");
		Assert.IsType<SOLVITIX.Menu>(Focus);
		Do("back");
		Do("next");
		Assert.True(Sim.QuitRequested);
	}
}
