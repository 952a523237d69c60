/*
 * Sets up one stage tile in the stage list: the mode background, the stage number, the stars, a
 * dim layer and a mission icon taken from the stage's first mission. On and Off toggle a highlight
 * layer and a 1.1x scale. OnClick reports the stage number. PlayAnim pulses the dim layer until
 * the next Set stops it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SOLVITIX
{
    public class StageScrollItem : OBJ
    {
        /// <summary>
        /// Indexed by mode, so there must be an entry for every mode passed to Set.
        /// </summary>
        [SerializeField] Sprite[] mSpriteBgs;
        [SerializeField] SpriteRenderer mBackground;
        [SerializeField] tk2dSlicedSprite mImgMission;
        [SerializeField] ImgNum mImgNumStage;
        [SerializeField] tk2dSlicedSprite[] mStars;
        [SerializeField] SpriteRenderer mGamma;
        [SerializeField] SpriteRenderer mOverlap;

        public int Stage;
        private System.Action<int> mOnClick;

        protected override void OnFree()
        {
            base.OnFree();
            this.mOnClick = null;
        }

        public void Set(int _mode, int _stage, int _star, System.Action<int> _onClick)
        {
            // The same mode sprite goes on the background, dim and highlight layers.
            this.mBackground.sprite = this.mSpriteBgs[_mode];
            this.mGamma.sprite = this.mSpriteBgs[_mode];
            this.mOverlap.sprite = this.mSpriteBgs[_mode];

            this.Stage = _stage;
            this.mImgNumStage.Set(_stage);
            this.mOnClick = _onClick;
            
            // The dim layer starts visible at alpha 0.6 before the star and unlock checks run.
            this.mGamma.gameObject.SetActive(true);
            Color c = this.mGamma.color;
            c.a = 0.6f;
            this.mGamma.color = c;
            // A stage with stars hides the dim layer and lights stars up to the count, graying the
            // rest. With 2 stars and 3 slots the stars show white, white, gray.
            if (_star > 0)
            {
                this.mGamma.gameObject.SetActive(false);
                
                for (int i = 0; i < this.mStars.Length; ++i)
                {
                    this.mStars[i].gameObject.SetActive(true);
                    if (i < _star)
                    {
                        this.mStars[i].color = Color.white;
                    }
                    else
                    {
                        this.mStars[i].color = Color.gray;
                    }
                }
            }
            else
            {
                // A stage with no stars is undimmed only when the previous stage has a score above
                // 0. Stage 1 never passes this check, so it stays dimmed until it has stars.
                if (_stage-1 >= 1)
                {
                    if (PlayerData.GetStageScore(_mode, _stage-1) > 0)
                    {
                        this.mGamma.gameObject.SetActive(false);
                    }
                }
                
                for (int i = 0; i < this.mStars.Length; ++i)
                {
                    this.mStars[i].gameObject.SetActive(false);
                }
            }

            string mission_icon = string.Empty;
            List<MissionData> mission_datas = StageData.GetMissionDatas(_mode, _stage);
            // Only the first mission picks the icon. The mission list must not be empty. Types not
            // listed leave the name empty, which hides the icon.
            switch (mission_datas[0].type)
            {
                case eMISSION_TYPE.RED:
                case eMISSION_TYPE.YELLOW:
                case eMISSION_TYPE.BLUE:
                case eMISSION_TYPE.GREEN:
                case eMISSION_TYPE.PURPLE:
                case eMISSION_TYPE.MARBLE:
                    mission_icon = "target_icon03";
                    break;
                case eMISSION_TYPE.RED_MAGIC:
                case eMISSION_TYPE.YELLOW_MAGIC:
                case eMISSION_TYPE.BLUE_MAGIC:
                case eMISSION_TYPE.GREEN_MAGIC:
                case eMISSION_TYPE.PURPLE_MAGIC:
                case eMISSION_TYPE.MARBLE_MAGIC:
                    mission_icon = "target_icon06";
                    break;
                case eMISSION_TYPE.SCORE:
                    mission_icon = "star00";
                    break;
                case eMISSION_TYPE.BLACK:
                    mission_icon = "target_icon10";
                    break;
                case eMISSION_TYPE.FAIRY:
                    mission_icon = "target_goldengear00";
                    break;
                case eMISSION_TYPE.CHAMELEON:
                    mission_icon = "target_icon19";
                    break;
                case eMISSION_TYPE.BARRIER:
                    mission_icon = "target_icon14";
                    break;
                case eMISSION_TYPE.IRON:
                    mission_icon = "target_icon23";
                    break;
                case eMISSION_TYPE.STONE:
                    mission_icon = "target_icon17";
                    break;
            }

            if (string.IsNullOrEmpty(mission_icon))
            {
                this.mImgMission.gameObject.SetActive(false);
            }
            else
            {
                this.mImgMission.gameObject.SetActive(true);
                this.mImgMission.SetSprite(mission_icon);
            }

            // Clears the highlight and stops any running pulse, so a tile refilled with new data
            // does not keep animating.
            this.Off();
            this.StopAllCoroutines();
        }

        public void OnClick()
        {
            this.Off();
            SndMgr.PlayEff(eSOUND_TYPE.FX_MARBLE_CHANGE);
            if (this.mOnClick != null)
            {
                this.mOnClick(this.Stage);
            }
        }

        public void PlayAnim()
        {
            this.StartCoroutine(this.UpdateAnim());
        }

        /// <summary>
        /// Fades the dim layer up by 0.025 per frame to 0.5, then back down to 0, about 20 frames
        /// each way, and repeats until its coroutine is stopped.
        /// </summary>
        private IEnumerator UpdateAnim()
        {
            int state = 0;
            float alpha = 0.0f;
            this.mGamma.gameObject.SetActive(true);
            while (true)
            {
                yield return EndOfFrame;

                if (state == 0)
                {
                    alpha += 0.025f;
                    if (alpha > 0.5f)
                    {
                        alpha = 0.5f;
                        state = 1;
                    }
                }
                else
                {
                    alpha -= 0.025f;
                    if (alpha < 0.0f)
                    {
                        alpha = 0.0f;
                        state = 0;
                    }
                }

                Color c = this.mGamma.color;
                c.a = alpha;
                this.mGamma.color = c;
            }
        }

        public void On()
        {
            this.mOverlap.gameObject.SetActive(true);
            // Enlarges the tile by 10% while the highlight is on.
            this.SELF.localScale = Vector3.one * 1.1f;
        }

        public void Off()
        {
            this.mOverlap.gameObject.SetActive(false);
            this.SELF.localScale = Vector3.one;
        }
    }
}
