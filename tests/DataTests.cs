/*
 * Checks that saved player data survives reboots of the host and drives what the screens show:
 * language, gold, items, stage scores and the time of the last daily gift. Each test starts either
 * from BootMenu or from a bare Sim.Reset on the fixture's data folder. It then reads results back
 * through the PlayerData JSON string in PlayerPrefs or through the scene description. Visit writes
 * a login time into the save and reboots, so the daily-gift check runs again against that time.
 * Stock and Checked turn the save and the language buttons into plain values that the asserts
 * compare.
 */
using System;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using SOLVITIX;
using Xunit;

public class DataTests : GameTest
{
	/// <summary>
	/// Comes back to the menu with the last gift taken at _loginTime (ticks).
	/// </summary>
	private void Visit(long _loginTime)
	{
		// BootMenu stores the current time as the last gift. That time is overwritten and saved
		// before the second boot, so the gift check on that boot sees _loginTime instead.
		BootMenu();
		PlayerData.LOGIN_TIME = _loginTime;
		PlayerData.Save();
		Boot();
		// This gives the same settle time that BootMenu gives its own boot before anything is
		// asserted.
		Do("wait 5");
	}

	private static int[] Checked()
	{
		// Gives the IDs of the language buttons that show a check, in scene order; with one
		// language chosen it is a one-element array.
		return Sim.FindAll<LanguageButton>().Where(b => b.IsCheck).Select(b => b.ID).ToArray();
	}

	/// <summary>
	/// Gold and items as saved, e.g. "30 [1,0,0]".
	/// </summary>
	private static string Stock()
	{
		// JsonElement's ToString gives the raw JSON of each property, so the result reads like "30
		// [1,0,0]", with the item array as written in the save.
		JsonElement save = JsonDocument.Parse(PlayerPrefs.GetString("PlayerData")).RootElement;
		return save.GetProperty("GOLD") + " " + save.GetProperty("ITEMS");
	}

	[Fact]
	public void TheLanguagePopupSwitchesToKoreanForGood()
	{
		BootMenu();
		Do("click ClickSetting");
		Do("click ClickLanguage");
		Assert.Equal(14, Sim.FindAll<LanguageButton>().Count);
		Assert.Contains("\"Bahasa Indonesia\"", Show("PopupLanguage"));
		// The default save selects only language ID 0.
		Assert.Equal(new[] { 0 }, Checked());
		Do("click LanguageButton#1.OnClick");
		Assert.Equal(new[] { 1 }, Checked());
		Assert.Contains("\"언어\"", Show("PopupLanguage"));
		Do("back");
		Do("click ClickHelp");
		Assert.Contains("미션", Show("PopupHelp"));
		// A fresh boot on the same data folder must restore the Korean choice from the save, not
		// from memory.
		Boot();
		Do("wait 5");
		Do("click ClickSetting");
		Do("click ClickLanguage");
		Assert.Equal(new[] { 1 }, Checked());
		Assert.Contains("\"언어\"", Show("PopupLanguage"));
	}

	[Fact]
	public void TheDailyGiftComesOnTheFirstVisitOfADayOnly()
	{
		Visit(0);
		int cnt = 0;
		// The test asks for today's gift on its own, so the expected name, count and stock follow
		// whichever gift the day gives.
		eGIFT_TYPE type = DailyGiftData.GetToday(ref cnt);
		Assert.IsType<PopupDailyBonus>(Focus);
		Assert.Contains("\"" + DailyGiftData.GetName(type) + "\"", Show("PopupDailyBonus"));
		Assert.Contains("\"x" + cnt + "\"", Show("PopupDailyBonus"));
		int[] items = new int[3];
		// A gift type with value n lands in item slot n-1, and a gold gift goes to GOLD instead.
		// For example, type 2 with cnt 3 expects "0 [0,3,0]", and a gold gift of 3 expects "3
		// [0,0,0]".
		if (type != eGIFT_TYPE.GOLD)
			items[(int)type - 1] = cnt;
		string stock = (type == eGIFT_TYPE.GOLD ? cnt : 0) + " [" + string.Join(",", items) + "]";
		Assert.Equal(stock, Stock());
		// A second boot on the same day must give nothing more: the menu takes focus and the stock
		// is unchanged.
		Boot();
		Do("wait 5");
		Assert.IsType<SOLVITIX.Menu>(Focus);
		Assert.Equal(stock, Stock());
	}

	[Fact]
	public void GoldAndItemsSurviveARestart()
	{
		BootMenu(200);
		Popup.Make<PopupItemShop>("PopupItemShop").Init(eITEM_TYPE.BOMB, null);
		Do("click ClickBuy");
		// The player starts with 200 gold and ends with 50 gold and 3 bombs in slot 1, so one buy
		// costs 150.
		Assert.Equal("50 [0,3,0]", Stock());
		Boot();
		Do("wait 5");
		Assert.Contains("\"50\"", Show("mGoldButton"));
		// Saving again after the reboot must write back exactly the values that were loaded.
		PlayerData.Save();
		Assert.Equal("50 [0,3,0]", Stock());
	}

	[Fact]
	public void CurrentStageIsTheFirstUnscoredAndStarsFollowTheThresholds()
	{
		Sim.Reset(Data);
		DataMgr.Init();
		int[] scores = new int[StageData.MODE_CNT * StageData.MAX_CNT];
		// In mode 0, stages 1, 2 and 4 are scored and stage 3 is not; in mode 1, stage 1 is
		// scored. Stars: score 1 gives 1, stage 2's second threshold gives 2, stage 4's third
		// gives 3, and one below stage 1's second threshold in mode 1 gives 1, so 7 in all.
		scores[0] = 1;
		scores[1] = StageData.Get(0, 2).STAR_SCORES[1];
		scores[3] = StageData.Get(0, 4).STAR_SCORES[2];
		scores[StageData.MAX_CNT] = StageData.Get(1, 1).STAR_SCORES[1] - 1;
		PlayerPrefs.SetString("PlayerData", JsonSerializer.Serialize(new { SCORES = scores }));
		PlayerData.Load();
		Assert.Equal(3, PlayerData.GetCurrStage(0));
		Assert.Equal(2, PlayerData.GetCurrStage(1));
		Assert.Equal(1 + 2 + 3 + 1, PlayerData.GetTotalStageStar());
		// With every stage scored there is no unscored stage left, so the current stage caps at
		// MAX_CNT.
		Array.Fill(scores, 1);
		PlayerPrefs.SetString("PlayerData", JsonSerializer.Serialize(new { SCORES = scores }));
		PlayerData.Load();
		Assert.Equal(StageData.MAX_CNT, PlayerData.GetCurrStage(0));
	}

	[Fact]
	public void TheGiftNeedsANewerCalendarDay()
	{
		DateTime now = DateTime.Now;
		// A last gift tomorrow or at today's midnight counts as already taken today; one taken a
		// month or a year back gives a new gift.
		foreach ((DateTime last, bool gift) in new[] { (now.AddDays(1), false), (now.Date, false), (now.AddMonths(-1), true), (now.AddYears(-1), true) })
		{
			Visit(last.Ticks);
			Assert.Equal(gift, Focus is PopupDailyBonus);
		}
	}

	[Fact]
	public void TheSaveRoundTripsAndStartsFromTheDefaults()
	{
		Sim.Reset(Data);
		PlayerData.Load();
		Assert.Equal((eLANGUAGE_TYPE.en, true, true, 0), (PlayerData.LANGUAGE, PlayerData.BGM, PlayerData.FX, PlayerData.GOLD));
		PlayerData.LANGUAGE = eLANGUAGE_TYPE.ru;
		PlayerData.FX = false;
		PlayerData.AddGold(7);
		PlayerData.AddItemCnt(eITEM_TYPE.METEO, 2);
		PlayerData.USER_ID = "u1";
		PlayerData.Save();
		Sim.Reset(Data);
		PlayerData.Load();
		Assert.Equal((eLANGUAGE_TYPE.ru, false, "u1"), (PlayerData.LANGUAGE, PlayerData.FX, PlayerData.USER_ID));
		PlayerData.Save();
		Assert.Equal("7 [0,0,2]", Stock());
		// The cloud save holds ru and 7 gold. LoadCloud must report success through Assert.True
		// and undo the local change to en and the 5 extra gold.
		CGPGS.Login(_b => { });
		PlayerData.SaveCloud(_b => { });
		PlayerData.LANGUAGE = eLANGUAGE_TYPE.en;
		PlayerData.AddGold(5);
		PlayerData.LoadCloud(Assert.True);
		Assert.Equal(7, PlayerData.GOLD);
		Assert.Equal("Язык", TextData.GetText(36));
	}

	[Fact]
	public void TextsFallBackToEnglish()
	{
		Sim.Reset(Data);
		DataMgr.Init();
		TextData.Load(eLANGUAGE_TYPE.ja);
		// Text 36 exists in Japanese and text 49 does not, so 49 falls back to English; an unknown
		// ID gives an empty string.
		Assert.Equal("言語", TextData.GetText(36));
		Assert.Equal("Not Enough Gold", TextData.GetText(49));
		Assert.Equal(string.Empty, TextData.GetText(999));
		Assert.Equal("Язык", TextData.GetLanguageText(eLANGUAGE_TYPE.ru));
		Assert.Contains("\n", TextData.GetText(64));
	}
}
