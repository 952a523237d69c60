using UnityEngine;

namespace SOLVITIX
{
	/// <summary>
	/// Plays music and effects over two AudioSources, on the children Music and Effects.
	/// </summary>
	public class Sound : Singleton<Sound>
	{
		private AudioSource mBgm;
		private AudioSource mEff;

		protected override void OnInit()
		{
			base.OnInit();
			mBgm = AddSource("Music");
			mEff = AddSource("Effects");
		}

		private AudioSource AddSource(string _name)
		{
			GameObject go = new GameObject(_name);
			go.transform.SetParent(transform);
			return go.AddComponent<AudioSource>();
		}

		public void SetBgmVolume(float _volume)
		{
			mBgm.volume = _volume;
		}

		public void SetEffVolume(float _volume)
		{
			mEff.volume = _volume;
		}

		public void PlayBgm(AudioClip _clip, bool _loop = true)
		{
			mBgm.clip = _clip;
			mBgm.loop = _loop;
			mBgm.Play();
		}

		public void PlayEff(AudioClip _clip)
		{
			// The source keeps the last effect as its clip, so the scene shows what was played.
			mEff.clip = _clip;
			mEff.PlayOneShot(_clip);
		}

		public bool IsPlayingBgm(AudioClip _clip)
		{
			return mBgm.clip == _clip && mBgm.isPlaying;
		}
	}
}
