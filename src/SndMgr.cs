/*
 * Loads each sound clip from Resources by its enum name once, caches it and plays it through the
 * Sound singleton. PlayBgm records both the type and the clip, which lets ResumeBgm restart music
 * only when that exact clip is not already playing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SOLVITIX
{
	/// <summary>
	/// Plays the clips Resources/Sound/<type> through Sound, loading each once until Free.
	/// </summary>
	public static class SndMgr
	{
		public static eSOUND_TYPE CURR_BGM;

		private static Dictionary<eSOUND_TYPE, AudioClip> mClips = new Dictionary<eSOUND_TYPE, AudioClip>();
		// The music clip started here, not the logo's own clip.
		private static AudioClip mBgmClip;

		private static AudioClip GetClip(eSOUND_TYPE _type)
		{
			AudioClip clip;
			// A clip that fails to load is cached as null as well, so it is not loaded again until
			// Free.
			if (!mClips.TryGetValue(_type, out clip))
			{
				clip = Resources.Load<AudioClip>("Sound/" + _type);
				mClips[_type] = clip;
			}
			return clip;
		}

		public static void PlayBgm(eSOUND_TYPE _type, bool _loop = true)
		{
			CURR_BGM = _type;
			mBgmClip = GetClip(_type);
			Sound.Instance.PlayBgm(mBgmClip, _loop);
		}

		public static void PlayEff(eSOUND_TYPE _type)
		{
			Sound.Instance.PlayEff(GetClip(_type));
		}

		public static bool IsPlayingBgm(eSOUND_TYPE _type)
		{
			// Music playing from a different clip on the Sound music source counts as not playing
			// here.
			return CURR_BGM == _type && mBgmClip != null && Sound.Instance.IsPlayingBgm(mBgmClip);
		}

		public static void ResumeBgm(eSOUND_TYPE _type)
		{
			if (!IsPlayingBgm(_type))
				PlayBgm(_type);
		}

		public static void Free()
		{
			mClips.Clear();
		}
	}
}
