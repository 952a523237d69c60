/*
 * Drives the stage menu with taps, drags, clicks and waits, and checks its tiles, stars, locks,
 * scrolling, mode switch, banner and game entry through Sim.Describe text and pixel positions.
 * Nine scores stages 1 to 9 of mode 0, so stage 10 is the current stage. Tile and RowY look up a
 * stage's tile by number, and Gray counts a tile's stars tinted with a 0.5 red. BootWithBanner
 * puts an image and a gameboost.json file into the data folder before booting, so the menu builds
 * a banner row. The last tests pin the panel's click threshold, its scroll limits and where the
 * banner sits near the end of the list.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using SOLVITIX;
using Xunit;

public class MenuTests : GameTest
{
	// Stages 1-9 scored (3, 2, 1, 1, 3, 2, 1, 1, 1 stars): stage 10 is current.
	static readonly int[] Nine = { 3300, 2600, 1400, 1, 4800, 5100, 3800, 2000, 2300 };

	static string Tile(int _stage)
	{
		// Only the tile's own subtree is described, so text from neighbouring tiles can't satisfy
		// an assert.
		return Sim.Describe(Sim.FindAll<StageScrollItem>().First(i => i.Stage == _stage).gameObject);
	}

	static int Gray(string _tile)
	{
		// A tile shows three stars, and unearned ones carry a tint starting with 0.5. So stage 2,
		// with 2 stars, has 1 gray star, and stage 9, with 1 star, has 2.
		return Regex.Matches(_tile, @"mStars: tk2dSlicedSprite color=\(0.5").Count;
	}

	void BootWithBanner(params int[] _scores)
	{
		Directory.CreateDirectory(Data);
		// Any PNG serves as the banner image; star00.png is taken from the build output.
		File.Copy(Path.Combine(System.AppContext.BaseDirectory, "Resources/Image/star00.png"), Path.Combine(Data, "b.png"));
		File.WriteAllText(Path.Combine(Data, "gameboost.json"), "{\"banner\": {\"img\": \"b.png\", \"link\": \"https://example.com/b\"}}");
		BootMenu(0, _scores);
	}

	[Fact]
	public void NewPlayerSeesFortyStagesInRowsOfFourWithOnlyStageOneOpen()
	{
		BootMenu();
		StageScrollItem[] items = Sim.FindAll<StageScrollItem>().ToArray();
		Assert.Equal(StageData.MAX_CNT, items.Length);
		for (int i = 0; i < items.Length; ++i)
		{
			Assert.Equal(i + 1, items[i].Stage);
			// Columns sit 1.8 apart starting at -2.7, and rows sit 1.72 apart going down. For
			// example, stage 6 (index 5) is in column 1 at x -0.9, one row below stage 1.
			Assert.Equal(-2.7f + (i % 4) * 1.8f, items[i].transform.position.x, 3);
			Assert.Equal(items[0].transform.position.y - i / 4 * 1.72f, items[i].transform.position.y, 3);
		}
		string one = Tile(1);
		// A frame later the tile's description has changed, so the tile animates, but it never
		// takes the 0.6 alpha that locked tiles show on mGamma.
		Sim.Step();
		Assert.NotEqual(one, Tile(1));
		Assert.DoesNotContain("0.6)", Tile(1));
		Assert.Contains("mGamma: SpriteRenderer sprite=mSpriteBgs0 color=(1,1,1,0.6)", Tile(2));
		// A new player has no scores, so no star sprites appear anywhere in the menu.
		Assert.DoesNotContain("mStars", Show("Menu"));
	}

	[Fact]
	public void ScoresShowStarsAndTheListScrollsToTheCurrentStage()
	{
		BootMenu(0, Nine);
		Assert.Equal(0, Gray(Tile(1)));
		Assert.Equal(1, Gray(Tile(2)));
		Assert.Equal(2, Gray(Tile(9)));
		// Scored stages have no lock overlay, and the current stage 10 has no stars yet.
		Assert.DoesNotContain("mGamma", Tile(9));
		Assert.DoesNotContain("mStars", Tile(10));
		// Stage 10 is in column 1 (x 270 px), and the list has scrolled its row to 954 px.
		Assert.Contains("px=(270,954)", Tile(10));
		string ten = Tile(10);
		Sim.Step();
		Assert.NotEqual(ten, Tile(10));
		Assert.Contains("0.6)", Tile(11));
	}

	[Fact]
	public void TapOnAnOpenStageFadesIntoItsGame()
	{
		BootMenu(0, Nine);
		// The tap starts a fade; the state changes only once the fade ends, within the next
		// second.
		Do("tap 270 954");
		Assert.Equal(WNDMgr.eSTATE.MENU, WNDMgr.mState);
		Assert.Contains("mImage: Image color=(1,1,1,0.", Show("FadeObj"));
		Do("wait 1");
		Assert.IsType<Game>(Focus);
		Assert.Equal((0, 10, "1010"), (Game.MODE, Game.STAGE, Game.MapName));
	}

	[Fact]
	public void TapOnALockedStageDoesNothing()
	{
		BootMenu(0, Nine);
		// Column 2 of the same row is stage 11, which is still locked.
		Do("tap 450 954");
		Do("wait 2");
		Assert.IsType<SOLVITIX.Menu>(Focus);
		Assert.Null(Sim.Find("FadeObj"));
	}

	[Fact]
	public void DragScrollsAndHidesRowsAboveTheView()
	{
		BootMenu();
		Do("drag 360 600 900");
		StageScrollItem[] items = Sim.FindAll<StageScrollItem>().ToArray();
		// After a 900 px upward drag the first two rows (stages 1 to 8) are gone, leaving 32
		// tiles. Stage 9's row is at 1290 px, just above the 1280 px screen.
		Assert.Equal(9, items[0].Stage);
		Assert.Equal(32, items.Length);
		Assert.Contains("px=(90,1290)", Tile(9));
	}

	[Fact]
	public void ModeOneShowsItsOwnListAndBackground()
	{
		BootMenu(0, Nine);
		Do("click ClickMode 1");
		// Nine only fills mode 0, so in mode 1 stage 1 has no stars and stage 2 is locked.
		Assert.Equal(1, PlayerData.GameMode);
		Assert.Contains("bg_mode1", Show("Menu"));
		Assert.DoesNotContain("bg_mode0", Show("Menu"));
		Assert.Contains("sprite=mSpriteBgs1", Tile(1));
		Assert.DoesNotContain("mStars", Tile(1));
		Assert.Contains("0.6)", Tile(2));
	}

	[Fact]
	public void BannerRowStandsOverTheCurrentRowAndOpensItsLink()
	{
		BootWithBanner(Nine);
		// The banner takes the 954 px spot that the current row had without it, and the row of
		// stages 9 to 12 comes one 172 px row under it.
		Assert.Contains("px=(360,954)", Show("mCrossBannerImg"));
		Assert.Contains("px=(90,782)", Tile(9));
		Do("tap 360 954");
		Assert.Contains("https://example.com/b", Sim.OpenedUrls);
	}

	[Fact]
	public void HelpBannerOpensHelp()
	{
		BootMenu();
		// With no banner file, the help banner stands at the same 954 px spot.
		Do("tap 360 954");
		Assert.IsType<PopupHelp>(Focus);
	}

	[Fact]
	public void BackInGamePausesAndExitReturnsToTheMenu()
	{
		BootMenu();
		// For a new player, stage 1 is column 0 of the first row, at (90,782).
		Do("tap 90 782");
		Do("wait 1");
		Do("back");
		Assert.IsType<PopupPause>(Focus);
		// The pause popup stops time with timeScale 0, and exiting restores it to 1.
		Assert.Equal(0f, Time.timeScale);
		Do("click ClickExit");
		Do("wait 1");
		Assert.IsType<SOLVITIX.Menu>(Focus);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ModeSelectGoesToStageOneWithoutStarsElseToTheMenu()
	{
		Boot();
		Do("click ClickButton 0");
		Do("click ClickButton 1");
		Do("wait 5");
		Do("click ClickMode 0");
		Do("wait 1");
		// A player without any stars goes straight from mode select into stage 1 of mode 0.
		Assert.Equal((WNDMgr.eSTATE.GAME, 1, "1001"), (WNDMgr.mState, Game.STAGE, Game.MapName));
		// Eighty entries make two modes of 40, so index 40 is stage 1 of mode 1. Focus comes back
		// to mode select, but with a score saved, choosing mode 0 now opens the menu.
		PlayerPrefs.SetString("PlayerData", "{\"SCORES\": [" + string.Join(",", Enumerable.Range(0, 80).Select(i => i == 40 ? 1 : 0)) + "]}");
		Boot();
		Do("wait 5");
		Assert.IsType<ModeSelect>(Focus);
		Do("click ClickMode 0");
		Assert.Equal(WNDMgr.eSTATE.MENU, WNDMgr.mState);
	}

	// The rules underneath.

	[Fact]
	public void PanelClicksUnderTheDragThresholdAndIgnoresPressesOutsideItsView()
	{
		BootMenu();
		// WNDMgr doubles the threshold to 20 px at 320 dpi.
		Do("drag 360 954 20");
		// A 20 px move reaches the threshold, so the panel scrolls by 20 px instead of clicking
		// the banner.
		Assert.IsType<SOLVITIX.Menu>(Focus);
		Assert.Contains("px=(360,974)", Show("mHelpBanner"));
		// At 1100 px the press is outside the panel's view, so it does nothing.
		Do("tap 360 1100");
		Assert.IsType<SOLVITIX.Menu>(Focus);
		// A 15 px move stays under the threshold, so releasing it clicks the banner where the
		// press began.
		Do("drag 360 974 -15");
		Assert.IsType<PopupHelp>(Focus);
	}

	[Fact]
	public void PanelScrollStopsAtBothEndsOfTheContent()
	{
		BootMenu();
		Do("drag 360 500 -300");
		// Dragging down at the top end changes nothing, and the banner stays at 954 px.
		Assert.Contains("px=(360,954)", Show("mHelpBanner"));
		Do("drag 360 100 1200");
		// The two drags add up to 1500 px, which is past the far end. The scroll stops 852 px up,
		// so 954 + 852 gives 1806.
		Do("drag 360 100 300");
		// Content 1.72 + 10 rows of 1.72 in a 10.4 view: 8.52 of scroll.
		Assert.Contains("px=(360,1806)", Show("mHelpBanner"));
	}

	[Fact]
	public void NearTheEndTheBannerMovesUpARowAboveTheLastTwo()
	{
		BootWithBanner(Enumerable.Repeat(1, 39).ToArray());
		float banner = Sim.Find("mCrossBanner").transform.position.y;
		// With 39 stages scored, stage 40 in the last row is current. The banner moves up a row to
		// sit between the rows of 29 to 32 and 33 to 36, leaving two rows below it.
		Assert.Equal(RowY(32) - 1.72f, banner, 3);
		Assert.Equal(banner - 1.72f, RowY(33), 3);
		Assert.Equal(RowY(33) - 1.72f, RowY(37), 3);
	}

	static float RowY(int _stage)
	{
		return Sim.FindAll<StageScrollItem>().First(i => i.Stage == _stage).transform.position.y;
	}
}
