/*
 * Drives each popup through simulated clicks, key presses and waits, then checks the rendered
 * description, the focused window, the log, the stored gold and the callbacks passed to Init. Some
 * popups are opened through Popup.Make or a Make/Instance member, and some are instantiated from
 * their prefab by Overlay. Each test starts from BootMenu and builds on the state the earlier
 * steps left behind, so the order of steps within a test matters.
 */
using System.Linq;
using System.Text.Json;
using UnityEngine;
using SOLVITIX;
using Xunit;

public class PopupTests : GameTest
{
	/// <summary>
	/// Instantiates the prefab under Resources "Popup/" and returns its component T, with no
	/// Popup.Make step; those popups' buttons are then addressed as "PopupName.ClickX".
	/// </summary>
	private static T Overlay<T>(string _name) where T : Component
	{
		return ((GameObject)Object.Instantiate(Resources.Load("Popup/" + _name))).GetComponent<T>();
	}

	/// <summary>
	/// Reads the count from the JSON stored under the "PlayerData" key, not from memory, so it
	/// shows what was actually persisted; the ITEMS array is indexed by the enum's integer value.
	/// </summary>
	private static int SavedItems(eITEM_TYPE _type)
	{
		return JsonDocument.Parse(PlayerPrefs.GetString("PlayerData")).RootElement.GetProperty("ITEMS")[(int)_type].GetInt32();
	}

	[Fact]
	public void HelpStacksTheStoryAndSixteenItems()
	{
		BootMenu();
		Do("click ClickHelp");
		HelpItem[] items = Focus.GetComponentsInChildren<HelpItem>();
		// Seventeen entries: the story item plus sixteen item entries.
		Assert.Equal(17, items.Length);
		Assert.Contains("[Story]", Show("mHelpItemStory"));
		float help = Sim.Find("mTextHelp").GetComponent<UITextFont>().HEIGHT;
		// The first item sits at the top and the help text follows it, with a 50 gap on each side.
		// Each later item is expected at y, and y then drops by that item's height plus 50. For
		// example, if item 0 is 100 high and the help text is 30, item 1 is expected at -230; if
		// item 1 is 80 high, item 2 is expected at -360.
		float y = -items[0].Height - 50f - help - 50f;
		for (int i = 1; i < items.Length; i++)
		{
			Assert.Equal(y, items[i].SELF.localPosition.y, 3);
			y -= items[i].Height + 50f;
		}
		// After the loop, -y is the total stacked height, which must match the scroll content's
		// height.
		Assert.Equal(-y, Sim.Find("mContent").GetComponent<RectTransform>().sizeDelta.y, 3);
		string shown = Show("PopupHelp");
		foreach (string icon in new[] { "star00", "UITrapIcon", "coin00", "mTargetImgs27", "target_goldengear00", "mTargetImgs16" })
			Assert.Contains(icon, shown);
	}

	[Fact]
	public void YesNoHidesEmptyTextsAndRunsYesOnNextNoOnBack()
	{
		BootMenu();
		Do("click ClickSetting");
		Do("click ClickLoad");
		// The load confirmation has an empty title, so its title text object must not be rendered
		// at all.
		Assert.DoesNotContain("mTextTitle", Show("PopupYesNo"));
		Assert.Contains("Load the cloud save?", Show("PopupYesNo"));
		Do("next");
		Assert.True(Logged("Cloud load"));
		Assert.IsType<PopupSetting>(Focus);
		bool yes = false, no = false;
		// An empty message is passed here, so the message text should be hidden, and back must run
		// only the no callback.
		PopupYesNo.Make().Init("Title", "", () => yes = true, () => no = true);
		Assert.Contains("Title", Show("PopupYesNo"));
		Assert.DoesNotContain("mTextMsg", Show("PopupYesNo"));
		Do("back");
		Assert.True(no && !yes);
		Assert.IsType<PopupSetting>(Focus);
	}

	[Fact]
	public void ExitQuitsOnNextAndHidesTheBannerOnBack()
	{
		BootMenu();
		// The first back on the menu opens the exit popup and its banner, and the second back
		// closes both.
		Do("back");
		Assert.True(Logged("banner middle shown"));
		Do("back");
		Assert.True(Logged("banner middle hidden"));
		Assert.IsType<SOLVITIX.Menu>(Focus);
		Do("back");
		Do("next");
		Assert.True(Sim.QuitRequested);
	}

	[Fact]
	public void ItemShopBuysWithGoldOrOpensTheGoldShop()
	{
		BootMenu(200);
		Popup.Make<PopupItemShop>("PopupItemShop").Init(eITEM_TYPE.BOMB, null);
		string shown = Show("PopupItemShop");
		Assert.Contains("sprite=item_bomb", shown);
		// The expected gold values follow from the shown price of 150. BootMenu(200) leaves 50
		// after one purchase. That 50 is too little for a second purchase, which opens the gold
		// shop and leaves the gold unchanged.
		Assert.Contains("\"150\"", shown);
		Do("click ClickBuy");
		Assert.IsType<SOLVITIX.Menu>(Focus);
		// The data is reloaded so that the gold assert checks the saved value rather than a cached
		// one.
		PlayerData.Load();
		Assert.Equal(50, PlayerData.GOLD);
		Assert.Equal(3, SavedItems(eITEM_TYPE.BOMB));
		Popup.Make<PopupItemShop>("PopupItemShop").Init(eITEM_TYPE.BOMB, null);
		Do("click ClickBuy");
		Assert.IsType<PopupShop>(Focus);
		Assert.Equal(50, PlayerData.GOLD);
	}

	[Fact]
	public void ContinuePaysThenCallsBackOrOffersTheShop()
	{
		BootMenu(150);
		Do("click GoGame 1");
		bool continued = false, closed = false;
		PopupContinue popup = Overlay<PopupContinue>("PopupContinue");
		popup.Init(() => continued = true, () => closed = true);
		Assert.Contains("\"100\"", Show("PopupContinue"));
		// The test waits one second before clicking the popup's buttons.
		Do("wait 1");
		// Next pays the shown price of 100 from the 150 but does not run the continue callback
		// yet.
		Do("click PopupContinue.ClickNext");
		Assert.False(continued);
		Assert.Equal(50, PlayerData.GOLD);
		// After paying, back runs the continue callback, not the close callback, and hides the
		// popup.
		Do("click PopupContinue.ClickBack");
		Assert.False(closed);
		Assert.True(continued && !popup.IsShow);
		// The same popup is reused; with 50 gold left, the price of 100 can't be paid, so a yes/no
		// prompt leads to the shop.
		popup.Init(null, null);
		Do("click PopupContinue.ClickNext");
		Assert.Contains("Not Enough Gold", Show("PopupYesNo"));
		Do("next");
		Assert.IsType<PopupShop>(Focus);
		Assert.Equal(50, PlayerData.GOLD);
	}

	[Fact]
	public void GameOverRevealsResultThenButtonsAndIgnoresBackUntilThen()
	{
		BootMenu();
		int menu = 0;
		Overlay<PopupGameOver>("PopupGameOver").Init(2, 12345, () => menu++, null);
		// The first back only reveals the formatted score, and the buttons are still absent. The
		// second back shows the buttons without leaving. Only the third back runs the menu
		// callback.
		Do("click PopupGameOver.ClickBack");
		Assert.Contains("\"12,345\"", Show("PopupGameOver"));
		Assert.DoesNotContain("mButtonGroup", Show("PopupGameOver"));
		Do("click PopupGameOver.ClickBack");
		Assert.Equal(0, menu);
		Assert.Contains("mButtonGroup", Show("PopupGameOver"));
		Do("click PopupGameOver.ClickBack");
		Assert.Equal(1, menu);
	}

	[Fact]
	public void StageClearShowsTheResultAndBackActsAsMenu()
	{
		BootMenu();
		bool menu = false;
		Popup.Make<PopupStageClear>("PopupStageClear").Init(2, 12345, 125, 30, () => menu = true, null, null);
		string shown = Show("PopupStageClear");
		// Counts how many times the grey colour appears in the description; exactly one element is
		// grey for these arguments.
		Assert.Equal(1, shown.Split("color=(0.5,0.5,0.5,1)").Length - 1);
		// A time of 125 is shown as "02" and "05" (2 × 60 + 5). The last value, 30, is shown as
		// given.
		foreach (string text in new[] { "\"12345\"", "\"02\"", "\"05\"", "\"30\"" })
			Assert.Contains(text, shown);
		// There is no next button because no next callback was passed.
		Assert.DoesNotContain("mNextButton", shown);
		Assert.Contains("clip=BG_MISSION_COMPLETE", Show("Music"));
		Do("back");
		Assert.True(menu);
		Popup.Make<PopupStageClear>("PopupStageClear").Init(3, 1, 3725, 0, null, null, () => { });
		shown = Sim.Describe(Focus.gameObject);
		// For a time of 3725, the asserted fields are "60" and "00". A next callback is given, so
		// the next button appears.
		Assert.Contains("\"60\"", shown);
		Assert.Contains("\"00\"", shown);
		Assert.Contains("mNextButton", shown);
	}

	[Fact]
	public void ComingSoonClosesOnlyOnNext()
	{
		BootMenu();
		bool closed = false;
		Popup.Make<PopupComingSoon>("PopupComingSoon").Init(() => closed = true);
		// Back is ignored, and only the Return key closes the popup.
		Do("back");
		Assert.IsType<PopupComingSoon>(Focus);
		Sim.KeyUp(KeyCode.Return);
		Assert.True(closed);
	}

	[Fact]
	public void ReviewClosesAndOpensTheStore()
	{
		BootMenu();
		Popup.Make<PopupReview>("PopupReview").Init(false, null);
		Do("next");
		Assert.IsType<SOLVITIX.Menu>(Focus);
		Assert.Contains("market://details?id=com.example.marble", Sim.OpenedUrls);
	}

	[Fact]
	public void SmallPopupsShowTheirContent()
	{
		BootMenu();
		Popup.Make<PopupBalanceData>("PopupBalanceData").Init(null);
		Assert.Contains("밸런스 데이터 로딩 중", Show("PopupBalanceData"));
		Popup.Make<PopupDailyBonus>("PopupDailyBonus").Init(eGIFT_TYPE.BOMB, 3, null);
		string shown = Show("PopupDailyBonus");
		Assert.Contains("sprite=item_bomb", shown);
		Assert.Contains("\"Bomb\"", shown);
		Assert.Contains("\"x3\"", shown);
	}

	[Fact]
	public void IndicatorShowsTurnsAndHidesFirstOnEscape()
	{
		BootMenu();
		PopupIndicator.Instance.Show();
		Do("wait 1");
		Assert.Contains("Please wait", Show("PopupIndicator"));
		// After one second the spinner image has turned away from zero rotation.
		Assert.NotEqual(0f, Sim.Find("mImg").transform.localEulerAngles.z);
		// Escape hides the indicator before anything else, leaving the menu focused.
		Do("back");
		Assert.False(PopupIndicator.IsShowing);
		Assert.Null(Sim.Find("PopupIndicator"));
		Assert.IsType<SOLVITIX.Menu>(Focus);
	}

	[Fact]
	public void ToastShowsAMessageAndFadesOut()
	{
		BootMenu();
		Do("click ClickSetting");
		// Saving without signing in fails, which raises the toast; it is gone after one second.
		Do("click ClickSave");
		Assert.Contains("Cloud save failed.", Show("ToastMsg"));
		Do("wait 1");
		Assert.Null(Sim.Find("ToastMsg"));
	}

	[Fact]
	public void LoadingShowsSpinnersOrAlternatesTutorials()
	{
		BootMenu();
		PopupLoading loading = PopupLoading.Instance;
		// Mode 0 shows the rotating spinners. Mode 1 hides them and shows one of the two tutorial
		// children, and that child alternates on each Show(1).
		loading.Show(0);
		Transform spinner = loading.GetComponentsInChildren<AnimRotate>()[0].SELF;
		Do("wait 0.1");
		Assert.NotEqual(0f, spinner.localEulerAngles.z);
		Transform tutorial = loading.SELF.GetChild(1);
		// The third child of the tutorial is the finger image, whose height moves between -45 and
		// 155.
		Transform finger = tutorial.GetChild(2);
		loading.Show(1);
		Assert.False(spinner.gameObject.activeInHierarchy);
		bool first = tutorial.GetChild(0).gameObject.activeSelf;
		Assert.NotEqual(first, tutorial.GetChild(1).gameObject.activeSelf);
		// One frame is stepped so the finger's start height is read after the tutorial has begun.
		Sim.Step();
		float start = finger.localPosition.y;
		Do("wait 0.5");
		// After half a second, the finger has moved from one end of its range to the other. The
		// direction depends on which tutorial child was shown.
		Assert.Equal(first ? 155f : -45f, finger.localPosition.y);
		Assert.Equal(first ? -45f : 155f, start, 0);
		loading.Show(1);
		Assert.NotEqual(first, tutorial.GetChild(0).gameObject.activeSelf);
	}
}
