/*
 * Lays out a fixed grid of 14 language buttons in two columns and checks the current language. A
 * button's index maps to a language by adding one, both when marking the current language and when
 * a tap stores the new choice. The title previews the chosen language at once. The full text table
 * is loaded and the settings saved only when the popup closes through ClickBack.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SOLVITIX
{
    public class PopupLanguage : Popup
    {
        private const float BUTTON_POS_X = 135.0f;

        private const float BUTTON_START_Y = 250.0f;

        private const float BUTTON_OFFSET_Y = 85.0f;

        [SerializeField]
        private UITextFont mTextTitle;

        [SerializeField]
        private RectTransform mButtonPrefab;

        private List<LanguageButton> mButtons = new List<LanguageButton>();

        protected override void OnFree()
        {
            base.OnFree();

            if (mButtons != null)
            {
                mButtons.Clear();
            }

            mButtons = null;
        }

        public void Init()
        {
            this.Init(false, null);

            // The count is fixed here, so the language enum must cover values 1 through 14 for the
            // checked index to stay in range.
            int count = 14;

            if (this.mButtons != null)
                mButtons.Clear();

            // The prefab itself becomes the first button, and later ones are clones under the same
            // parent.
            RectTransform button = this.mButtonPrefab;

            for (int i = 0; i < count; i++)
            {
                if (i > 0)
                {
                    button = Instantiate(this.mButtonPrefab);

                    button.SetParent(this.mButtonPrefab.parent);
                }

                float x = i % 2 == 0 ? -BUTTON_POS_X : BUTTON_POS_X;

                // Even indices go left and odd ones go right, two per row; for i = 5, x is 135 and
                // y is 250 - 85 * 2 = 80.
                float y = BUTTON_START_Y - BUTTON_OFFSET_Y * (i / 2);

                button.localPosition = new Vector3(x, y, 0.0f);

                button.localScale = Vector3.one;

                LanguageButton languageButton = button.GetComponent<LanguageButton>();

                languageButton.Set(i, false, this.ClickButton);

                mButtons.Add(languageButton);
            }

            // Language values start at 1, so language 3 checks button 2.
            this.mButtons[(int)(PlayerData.LANGUAGE - 1)].IsCheck = true;
        }

        private void ClickButton(int _id)
        {
            PlayerData.LANGUAGE = (eLANGUAGE_TYPE)(_id + 1);

            for (int i = 0; i < this.mButtons.Count; i++)
            {
                if (i == _id)
                {
                    this.mButtons[i].IsCheck = true;
                }
                else
                {
                    this.mButtons[i].IsCheck = false;
                }
            }

            this.mTextTitle.TEXT = TextData.GetLanguageText(PlayerData.LANGUAGE);
        }

        public override void ClickBack()
        {
            // Text is reloaded before the title refresh so the title uses the new table.
            TextData.Load(PlayerData.LANGUAGE);

            this.mTextTitle.Refresh();

            // 저장한다
            PlayerData.Save();

            base.ClickBack();
        }
    }
}
