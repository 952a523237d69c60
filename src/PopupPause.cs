/*
 * Pause popup with background music and effect toggles, plus an exit that hands control to a menu
 * action. Each toggle flips its saved flag, dims its icon, saves and sets the matching volume.
 * Init reads the stored flags so the icons match the settings on open.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
    public class PopupPause : Popup
    {
        [SerializeField]
        private Image mImageBGM;

        [SerializeField]
        private Image mImageFX;

        private System.Action mOnMenu;

        protected override void OnFree()
        {
            base.OnFree();

            this.mOnMenu = null;
        }

        public virtual void Init(System.Action _onClose = null, System.Action _onMenu = null)
        {
            base.Init(false, _onClose);

            this.mOnMenu = _onMenu;

            this.SetImageOnOff(this.mImageBGM, PlayerData.BGM);

            this.SetImageOnOff(this.mImageFX, PlayerData.FX);
        }

        private void SetImageOnOff(Image _img, bool _isOn)
        {
            // An icon that is off keeps its color but drops to 30 percent alpha.
            _img.color = _isOn ? Color.white : new Color(1.0f, 1.0f, 1.0f, 0.3f);
        }

        public void ClickBGM()
        {
            PlayerData.BGM = !PlayerData.BGM;

            this.SetImageOnOff(this.mImageBGM, PlayerData.BGM);

            PlayerData.Save();

            if (PlayerData.BGM)
            {
                Singleton<Sound>.Instance.SetBgmVolume(1.0f);

                // Turning music back on raises the volume and restarts the current track only if
                // it is not already playing.
                if (!SndMgr.IsPlayingBgm(SndMgr.CURR_BGM))
                {
                    SndMgr.PlayBgm(SndMgr.CURR_BGM, true);
                }
            }
            else
            {
                Singleton<Sound>.Instance.SetBgmVolume(0.0f);
            }
        }

        public void ClickFX()
        {
            PlayerData.FX = !PlayerData.FX;

            this.SetImageOnOff(this.mImageFX, PlayerData.FX);

            PlayerData.Save();

            if (PlayerData.FX)
            {
                Singleton<Sound>.Instance.SetEffVolume(1.0f);

                // A sample effect plays after enabling so the change can be heard.
                SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_FIRE);
            }
            else
            {
                Singleton<Sound>.Instance.SetEffVolume(0.0f);
            }
        }

        public void ClickExit()
        {
            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);

            // Time scale goes back to 1 before leaving, so later screens do not keep a stopped or
            // altered speed.
            Time.timeScale = 1.0f;

            // The stored close callback is swapped for the menu callback before hiding, so hiding
            // carries the menu action in place of _onClose.
            this.mOnClose = this.mOnMenu;

            base.Hide(false);
        }
    }
}
