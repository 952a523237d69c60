// Stand-in for the game's own server (config, cross banner, support desk): its answers come from
// gameboost.json in the data folder, e.g. {"adshowplaycount": 3, "banner": {"img": "b.png",
// "link": "https://..."}, "reward": 500}, defaults when the file is absent; a reward is consumed
// in the file once it was given.
using System.Collections;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace SOLVITIX
{
	public class GameBoost : Singleton<GameBoost>
	{
		public class ConfigRequest
		{
			public int adshowplaycount = 3;
		}

		public class BannerInfo
		{
			public string img;
			public string link;
		}

		// What gameboost.json holds.
		private class Reply : ConfigRequest
		{
			public BannerInfo banner = new BannerInfo();
			public int reward;
		}

		public static ConfigRequest mConfigRequest = new ConfigRequest();
		public static BannerInfo BANNER = new BannerInfo();
		public static int REWARD_GOLD = 0;
		public static bool IsError = false;

		private static JsonSerializerOptions mOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "gameboost.json"); }
		}

		public IEnumerator GetConfig()
		{
			yield return null;
			Reply reply = Read();
			if (reply == null)
				yield break;
			mConfigRequest = reply;
			BANNER = reply.banner ?? new BannerInfo();
			Debug.Log("GameBoost: config adshowplaycount=" + reply.adshowplaycount + " banner=" + (string.IsNullOrEmpty(BANNER.img) ? "none" : BANNER.img));
		}

		public IEnumerator GetCS()
		{
			yield return null;
			REWARD_GOLD = 0;
			if (string.IsNullOrEmpty(PlayerData.USER_ID))
			{
				IsError = false;
				PlayerData.USER_ID = System.Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
				PlayerData.Save();
				Debug.Log("GameBoost: new user " + PlayerData.USER_ID);
				yield break;
			}
			Reply reply = Read();
			if (reply == null)
				yield break;
			REWARD_GOLD = reply.reward;
			if (reply.reward > 0)
			{
				PlayerData.AddGold(reply.reward);
				PlayerData.Save();
				reply.reward = 0;
				File.WriteAllText(FilePath, JsonSerializer.Serialize(reply, mOptions));
			}
			Debug.Log("GameBoost: support reward " + REWARD_GOLD + " for " + PlayerData.USER_ID);
		}

		// Null and IsError when the file can't be read.
		private static Reply Read()
		{
			Reply reply = new Reply();
			try
			{
				if (File.Exists(FilePath))
					reply = JsonSerializer.Deserialize<Reply>(File.ReadAllText(FilePath), mOptions);
			}
			catch (System.Exception)
			{
				reply = null;
			}
			IsError = reply == null;
			if (IsError)
				Debug.Log("GameBoost: gameboost.json unreadable");
			return reply;
		}
	}
}
