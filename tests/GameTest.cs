using System;
using System.IO;
using System.Linq;
using UnityEngine;
using SOLVITIX;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the host's scene on a new data folder and drives it with the host's own commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected void Boot()
	{
		CGPGS.Logout();
		Host.Boot(Data);
	}

	/// <summary>
	/// Starts at the menu: terms accepted, a mode chosen and today's gift taken, with the given
	/// scores (mode 0, from stage 1) and gold in the save.
	/// </summary>
	protected void BootMenu(int _gold = 0, params int[] _scores)
	{
		Sim.Reset(Data);
		int[] scores = new int[StageData.MODE_CNT * StageData.MAX_CNT];
		_scores.CopyTo(scores, 0);
		PlayerPrefs.SetInt("terms_use", 1);
		PlayerPrefs.SetString("PlayerData", System.Text.Json.JsonSerializer.Serialize(new { GOLD = _gold, SCORES = scores, IsGameModeSelect = true, LOGIN_TIME = DateTime.Now.Ticks }));
		Boot();
		Do("wait 5");
		Assert.Equal(WNDMgr.eSTATE.MENU, WNDMgr.mState);
	}

	protected void Do(string _line)
	{
		Assert.True(Host.Command(_line));
	}

	protected WND Focus
	{
		get { return WNDMgr.Instance.GetFocusWND(); }
	}

	protected string Show(string _name = null)
	{
		return Sim.Describe(_name == null ? null : Sim.Find(_name));
	}

	protected bool Logged(string _text)
	{
		return Sim.Log.Any(l => l.Contains(_text));
	}

	public void Dispose()
	{
		Assert.DoesNotContain(Sim.Log, l => l.StartsWith("Error"));
		Sim.Reset(Path.GetTempPath());
		Directory.Delete(Data, true);
	}
}
