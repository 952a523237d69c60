/*
 * Runs a step-based popup that has one info panel per step. Next on step 0 waits for GameBoost's
 * result: step 2 shows the reward gold on success with gold above zero, and every other result
 * shows step 1. Next on any later step closes the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
	public class PopupCSCenter : Popup
	{
        [SerializeField] GameObject[] mInfos;
        [SerializeField] Text mTextGoldNum;

        private int mStep;

		public void Init()
		{
			base.Init(false, null);
			this.SetStep(0);
		}

        private void SetStep(int _step)
        {
            this.mStep = _step;
            // Leaves exactly one panel active. _step must be a valid index into mInfos.
            this.mInfos[_step].SetActive(true);
            for (int i = 0; i < this.mInfos.Length; ++i)
            {
                if (i != _step)
                {
                    this.mInfos[i].SetActive(false);
                }
            }
        }

        public override void ClickNext()
        {
			if (this.mStep == 0)
			{
                SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);
                this.StartCoroutine(this.WaitForResult());
			}
			else
			{
				base.ClickBack();
			}
        }

		private IEnumerator WaitForResult()
		{
            // Shows the indicator without text for the duration of the request and hides it once a
            // step has been chosen.
            PopupIndicator.Instance.Show(true);
            yield return this.StartCoroutine(Singleton<GameBoost>.Instance.GetCS());

            int addgold = GameBoost.REWARD_GOLD;
            if (!GameBoost.IsError && addgold > 0)
            {
                // The format adds digit grouping, for example 1500 becomes "1,500" in cultures
                // that use commas.
                this.mTextGoldNum.text = addgold.ToString("#,#0");
                this.SetStep(2);
            }
            else
            {
                this.SetStep(1);
            }

			PopupIndicator.Instance.Hide();
		}
	}
}
