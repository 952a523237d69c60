/*
 * Settings popup that adds language, help, cloud save and load, support and login controls to the
 * pause popup's sound toggles. Init and Resume both refresh the user ID, the last save date and
 * the login buttons, so returning from a child popup or finishing a cloud load shows current
 * values. Each cloud call shows a blocking indicator until its callback runs and reports the
 * result with a toast.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
    public class PopupSetting : PopupPause
    {
        [SerializeField]
        private Text mTextUserID;

        [SerializeField]
        private UITextFont mTextLastSaveTime;

        [SerializeField]
        private GameObject mButtonLogin;

        [SerializeField]
        private GameObject mButtonLogout;

        [SerializeField]
        private Text mTextVer;

        /// <summary>
        /// Set while the support coroutine runs so repeated taps do not start it twice.
        /// </summary>
        private bool IsClickSupport;

        public override void Init(System.Action _onClose = null, System.Action _onMenu = null)
        {
            base.Init(_onClose, _onMenu);

            this.IsClickSupport = false;

            this.RefreshLastSaveTime();

            this.RefreshUserID();

            this.RefreshLoginState();

            // The label reads Android followed by the application version.
            this.mTextVer.text = string.Format("Android ver {0}", Application.version);
        }

        public override void Resume()
        {
            base.Resume();

            this.RefreshLastSaveTime();

            this.RefreshUserID();

            this.RefreshLoginState();
        }

        public void ClickLanguage()
        {
            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);

            PopupLanguage popup = Make<PopupLanguage>("PopupLanguage");

            popup.Init();
        }

        public void ClickHelp()
        {
            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);

            PopupHelp popup = Make<PopupHelp>("PopupHelp");

            popup.Init();
        }

        public void ClickSave()
        {
            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);

            PopupIndicator.Instance.Show(true);

            // The old timestamp is kept so a failed upload can roll it back.
            long lastSaveTime = PlayerData.LAST_SAVE_TIME;

            // The new save time is set before uploading and stays in place if the upload succeeds.
            PlayerData.LAST_SAVE_TIME = System.DateTime.Now.Ticks;

            PlayerData.SaveCloud((bool _success) =>
            {
                PopupIndicator.Instance.Hide();

                if (_success)
                {
                    this.RefreshLastSaveTime();

                    ToastMsg.Instance.Show(TextData.GetText(60), 1.0f);
                }
                else
                {
                    // On failure the earlier time is restored and saved locally, so the date shown
                    // does not report a save that did not happen.
                    PlayerData.LAST_SAVE_TIME = lastSaveTime;

                    PlayerData.Save();

                    ToastMsg.Instance.Show(TextData.GetText(61), 1.0f);
                }
            });
        }

        public void ClickLoad()
        {
            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);

            PopupYesNo popup = PopupYesNo.Make();

            // Loading replaces progress, so it runs only after the yes answer; the empty title
            // hides the title label.
            popup.Init(string.Empty, TextData.GetText(64), this.LoadCloud);
        }

        private void LoadCloud()
        {
            PopupIndicator.Instance.Show(true);

            PlayerData.LoadCloud((bool _success) =>
            {
                PopupIndicator.Instance.Hide();

                if (_success)
                {
                    ToastMsg.Instance.Show(TextData.GetText(62), 1.0f);

                    // Loaded data can change gold and stage progress, so the menu is refreshed,
                    // and Resume refreshes this popup's labels.
                    Menu.Instance.RefreshGold();

                    Menu.Instance.RefreshStageList();

                    this.Resume();
                }
                else
                {
                    ToastMsg.Instance.Show(TextData.GetText(63), 1.0f);
                }
            });
        }

        public void ClickSupport()
        {
            if (this.IsClickSupport)
                return;

            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);

            this.IsClickSupport = true;

            base.StartCoroutine(this.WaitForSupport());
        }

        private IEnumerator WaitForSupport()
        {
            // A support ID is fetched only when none is stored yet; the support popup opens
            // afterward even if that request reports an error.
            if (string.IsNullOrEmpty(PlayerData.USER_ID))
            {
                yield return base.StartCoroutine(Singleton<GameBoost>.Instance.GetCS());

                if (!GameBoost.IsError)
                {
                    this.RefreshUserID();
                }
            }

            PopupCSCenter popup = Make<PopupCSCenter>("PopupCSCenter");

            popup.Init();

            // Cleared only after the support popup opens, which lets the button work again.
            this.IsClickSupport = false;
        }

        private void RefreshUserID()
        {
            // The label is hidden first and shown again only for a non-empty ID.
            this.mTextUserID.gameObject.SetActive(false);

            if (!string.IsNullOrEmpty(PlayerData.USER_ID))
            {
                this.mTextUserID.gameObject.SetActive(true);

                this.mTextUserID.text = string.Format("USER ID({0})", PlayerData.USER_ID);
            }
        }

        public void ClickLogin()
        {
            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);

            if (!CGPGS.Authenticated)
            {
                // Only a successful login refreshes the buttons; a failed login leaves them as
                // they were.
                PlayerData.GameCenterLogin((bool _success) =>
                {
                    if (_success)
                        this.RefreshLoginState();
                });
            }
            else
            {
                this.RefreshLoginState();
            }
        }

        public void ClickLogout()
        {
            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);

            if (CGPGS.Authenticated)
                CGPGS.Logout();

            // Logging out also resets the saved platform to device.
            PlayerData.PLATFORM = ePLATFORM_TYPE.device;

            PlayerData.Save();

            this.RefreshLoginState();
        }

        private void RefreshLoginState()
        {
            if (CGPGS.Authenticated)
            {
                this.mButtonLogin.SetActive(false);
                this.mButtonLogout.SetActive(true);
            }
            else
            {
                this.mButtonLogin.SetActive(true);
                this.mButtonLogout.SetActive(false);
            }
        }

        private void RefreshLastSaveTime()
        {
            long lastTime = PlayerData.LAST_SAVE_TIME;

            // Zero or negative ticks mean there is no save yet, and the whole date row is hidden
            // through the label's parent.
            if (lastTime <= 0)
            {
                this.mTextLastSaveTime.SELF.parent.gameObject.SetActive(false);
            }
            else
            {
                this.mTextLastSaveTime.SELF.parent.gameObject.SetActive(true);

                System.DateTime dt = new System.DateTime(lastTime);

                // Ticks become a date shown as year-month-day, with the month and day padded to
                // two digits and the year unpadded; March 7 ends in -03-07.
                this.mTextLastSaveTime.TEXT = string.Format("{0}-{1:D2}-{2:D2}", dt.Year, dt.Month, dt.Day);
            }
        }
    }
}
