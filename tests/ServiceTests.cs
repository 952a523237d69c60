/*
 * Checks the platform services through the menu and the settings: the startup logs, the priced
 * shop rows, purchases with and without payment, reward videos, sharing, sign-in for leaderboards
 * and achievements, cloud save and load, and the support reward file. Results are read from the
 * log, PlayerData, the opened URLs and the rendered descriptions.
 */
using System;
using System.IO;
using UnityEngine;
using SOLVITIX;
using Xunit;

public class ServiceTests : GameTest
{
	[Fact]
	public void LogoStartsTheServicesAndSchedulesTwoNotifications()
	{
		Boot();
		// Checks the first terms box and then continues, which leads on to the logo and starts the
		// services.
		Do("click ClickButton 0");
		Do("click ClickButton 1");
		Assert.True(Logged("IAP: 5 products ready"));
		Assert.True(Logged("Ads: started"));
		Assert.True(Logged("Analytics started"));
		// The notifications are logged only after waiting through the logo.
		Do("wait 5");
		Assert.True(Logged("Notification 1 scheduled daily at 13:30"));
		Assert.True(Logged("Notification 2 scheduled daily at 16:30"));
	}

	[Fact]
	public void ShopListsDollarsOrWonAndAFreeRow()
	{
		BootMenu();
		Do("click ClickGoldShop");
		string list = Show("list");
		Assert.Contains("\"$0.99\"", list);
		Assert.Contains("\"$29.99\"", list);
		Assert.Contains("mFreeButton", list);
		Do("back");
		Do("click ClickSetting");
		Do("click ClickLanguage");
		// The second language button switches the shop prices from dollars to won.
		Do("click LanguageButton#1.OnClick");
		Do("back");
		Do("back");
		Do("click ClickGoldShop");
		Assert.Contains("\"1,200원\"", Show("list"));
	}

	[Fact]
	public void UnpaidPurchaseIsRefusedAndGivesNothing()
	{
		BootMenu(50);
		bool called = false;
		// Without the paid flag set, the first row's purchase is refused, so neither the gold nor
		// the callback changes.
		PopupShop.Make().Init(() => called = true);
		Do("click ShopItem#0.OnClick");
		Assert.True(Logged("purchase of gold_0100 refused (not paid)"));
		Assert.Equal(50, PlayerData.GOLD);
		Assert.False(called);
	}

	[Fact]
	public void PaidPurchaseAddsGoldAndAchievementThenCallsBack()
	{
		BootMenu(50);
		// Marks purchases as paid, so the first row adds its 100 gold to the 50 and then runs the
		// callback.
		CIAP.Instance.IsPaidForTest = true;
		bool called = false;
		PopupShop.Make().Init(() => called = true);
		Do("click ShopItem#0.OnClick");
		Assert.True(called);
		Assert.Equal(150, PlayerData.GOLD);
		Assert.Contains("\"150\"", Show("PopupShop"));
		Do("back");
		Assert.Contains("\"150\"", Show("mGoldButton"));
		Do("click ClickAchievement");
		// The achievement reports the 100 gold bought.
		Assert.True(Logged("Achievement BUY_GOLD: 100"));
	}

	[Fact]
	public void FreeRowAndFreeGoldPlayAVideoForGold()
	{
		BootMenu();
		Do("click ClickGoldShop");
		// The sixth row is the free row; the start here is 0 gold, so the gold equals one bonus.
		Do("click ShopItem#5.OnClick");
		Assert.Equal(IAPData.FREE_BONUS_NUM, PlayerData.GOLD);
		Do("back");
		Do("click ClickFreeGold");
		Assert.True(Logged("Ads: reward video watched"));
		Assert.Equal(2 * IAPData.FREE_BONUS_NUM, PlayerData.GOLD);
		Assert.Contains("\"" + 2 * IAPData.FREE_BONUS_NUM + "\"", Show("mGoldButton"));
	}

	[Fact]
	public void WithoutAVideoTheFreeRowIsHiddenAndFreeGoldGivesNothing()
	{
		BootMenu();
		// With video ads off, the free row disappears and free gold leaves the balance at 0.
		AdsMgr.Instance.IsEnableVideoAds = false;
		Do("click ClickGoldShop");
		Assert.DoesNotContain("mFreeButton", Show("list"));
		Do("back");
		Do("click ClickFreeGold");
		Assert.Equal(0, PlayerData.GOLD);
	}

	[Fact]
	public void ShareAndMoreGames()
	{
		BootMenu();
		Do("click ClickShare");
		// Only the start of the logged share text is matched.
		Assert.True(Logged("Share: \u200Bhttps://play.google.com/store/apps/details?id="));
		Do("click ClickMoreGame");
		Assert.Contains("https://play.google.com/store/apps/dev?id=0000000000000000000", Sim.OpenedUrls);
	}

	[Fact]
	public void LeaderboardAndAchievementsSignInAndShowTheFigures()
	{
		// The logged total score of 5000 is the sum of the 3000 and 2000 passed here.
		BootMenu(0, 3000, 2000);
		Do("click ClickLeaderboard");
		Assert.True(CGPGS.Authenticated);
		Assert.Equal(ePLATFORM_TYPE.google, PlayerData.PLATFORM);
		Assert.True(Logged("Leaderboard leaderboard_total_score: 5000"));
		Assert.True(Logged("Leaderboard leaderboard_total_star: " + PlayerData.GetTotalStageStar()));
		Assert.False(PopupIndicator.IsShowing);
		// Achievements also sign in again after a logout.
		CGPGS.Logout();
		Do("click ClickAchievement");
		Assert.True(CGPGS.Authenticated);
		Assert.True(Logged("Achievement BUY_GOLD: 0"));
	}

	[Fact]
	public void CloudSaveNeedsSignInAndLoadRestoresTheGold()
	{
		BootMenu(70);
		Do("click ClickSetting");
		// Saving before login fails and records no save time. After login, the save shows today's
		// date.
		Do("click ClickSave");
		Assert.Contains("Cloud save failed", Show("ToastMsg"));
		Assert.DoesNotContain("lastSave", Show("PopupSetting"));
		Assert.Equal(0, PlayerData.LAST_SAVE_TIME);
		Do("click ClickLogin");
		Do("click ClickSave");
		Assert.Contains("Saved to the cloud", Show("ToastMsg"));
		Assert.Contains(DateTime.Now.ToString("yyyy-MM-dd"), Show("PopupSetting"));
		Do("back");
		Do("click ClickFreeGold");
		// The free gold is earned after the save, so loading the save restores the earlier 70.
		Assert.Equal(70 + IAPData.FREE_BONUS_NUM, PlayerData.GOLD);
		Do("click ClickSetting");
		Do("click ClickLoad");
		Do("next");
		Assert.Equal(70, PlayerData.GOLD);
		Assert.Contains("\"70\"", Show("mGoldButton"));
	}

	[Fact]
	public void LogoutShowsTheLoginButtonAgain()
	{
		BootMenu();
		Do("click ClickSetting");
		Do("click ClickLogin");
		Assert.Contains("mButtonLogout", Show("PopupSetting"));
		Do("click ClickLogout");
		Assert.False(CGPGS.Authenticated);
		Assert.Equal(ePLATFORM_TYPE.device, PlayerData.PLATFORM);
		Assert.Contains("mButtonLogin", Show("PopupSetting"));
		Assert.DoesNotContain("mButtonLogout", Show("PopupSetting"));
	}

	[Fact]
	public void SupportGivesAUserIdAndARewardOnce()
	{
		BootMenu(10);
		Do("click ClickSetting");
		Do("click ClickSupport");
		Assert.IsType<PopupCSCenter>(Focus);
		Assert.Contains("USER ID(" + PlayerData.USER_ID + ")", Show("PopupSetting"));
		Do("next");
		Assert.Contains("No reward", Show("PopupCSCenter"));
		Do("next");
		// A reward file is written into the data folder. The next support visit grants its 1200
		// gold once (10 + 1200 = 1210), and a later visit shows no reward while the gold stays at
		// 1210.
		File.WriteAllText(Path.Combine(Data, "gameboost.json"), "{\"reward\": 1200}");
		for (int i = 0; i < 2; ++i)
		{
			Do("click ClickSupport");
			Do("next");
			Assert.Contains(i == 0 ? "\"1,200\"" : "No reward", Show("PopupCSCenter"));
			Assert.Equal(1210, PlayerData.GOLD);
			Do("next");
		}
	}
}
