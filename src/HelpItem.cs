/*
 * Fills one help entry with a title, a message and an icon layout chosen by the entry index, then
 * places the title and message below the icons. Height reports the vertical space of the filled
 * entry, so a caller can stack the next entry under it. Set must run before Height is read,
 * because Height depends on the texts just set and on the sprite in the first icon slot.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SOLVITIX
{
    public class HelpItem : OBJ
    {
        [SerializeField] UITextFont mTextTitle;
        /// <summary>
        /// Slot 0 is the main icon. The row layouts for indices 5, 11, 15 and 16 use slots 0 to 4,
        /// so those indices need at least five slots.
        /// </summary>
        [SerializeField] UnityEngine.UI.Image[] mIcons;
        [SerializeField] UITextFont mTextMsg;

        public float Height
        {
            // Adds the title height, the message height and the first icon's preferred height,
            // plus 20 units of padding. For example, a 40 title, a 120 message and a 64 icon give
            // 244. The first icon's height counts even when that slot is hidden.
            get{ return this.mTextTitle.HEIGHT + this.mTextMsg.HEIGHT + this.mIcons[0].preferredHeight + 20.0f; }
        }

        public void Set(int _idx, string _title, string _msg, Sprite _goldengeer, Sprite[] _target_icon)
        {
            this.mTextTitle.TEXT = _title;
            this.mTextMsg.TEXT = _msg;

            // Hides every slot from 1 up and leaves slot 0 as it was. The single-icon branches
            // change only slot 0's sprite and position.
            for (int i=1; i<this.mIcons.Length; ++i)
            {
                this.mIcons[i].gameObject.SetActive(false);
            }

            if (_idx == 1)
            {
                // Index 1 shows the sprite _target_icon[0] three times, 64 units apart and
                // centred: x = -64, 0, 64.
                for (int i=0; i<3; ++i)
                {
                    this.mIcons[i].gameObject.SetActive(true);
                    this.mIcons[i].sprite = _target_icon[0];
                    this.mIcons[i].SetNativeSize();
                    this.mIcons[i].transform.localPosition = new Vector3(-64.0f+i*64.0f, 0.0f, 0.0f);
                }
            }
            else if (_idx == 2)
            {
                // Indices 2 and 4 load their sprite by resource path instead of taking it from the
                // arrays.
                this.mIcons[0].sprite = ResMgr.LoadSprite("Image/star00");
                this.mIcons[0].SetNativeSize();
                this.mIcons[0].transform.localPosition = Vector3.zero;
            }
            else if (_idx == 3)
            {
                // Index 3 hides slot 0 and creates a trap icon prefab under the same parent, at
                // its local origin, so the prefab sits where slot 0 would be.
                this.mIcons[0].gameObject.SetActive(false);
                GameObject go = (GameObject)Instantiate(Resources.Load("Prefab/UITrapIcon"));
                go.transform.SetParent(this.mIcons[0].transform.parent);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }
            else if (_idx == 4)
            {
                this.mIcons[0].sprite = ResMgr.LoadSprite("Image/coin00");
                this.mIcons[0].SetNativeSize();
                this.mIcons[0].transform.localPosition = Vector3.zero;
            }
            else if (_idx == 5)
            {
                // Five-icon rows use x = -128 + i*64, which gives -128, -64, 0, 64, 128 and
                // centres the row on 0. Index 5 takes sprites 5 to 9 of _target_icon.
                for (int i=0; i<5; ++i)
                {
                    this.mIcons[i].gameObject.SetActive(true);
                    this.mIcons[i].sprite = _target_icon[5 + i];
                    this.mIcons[i].SetNativeSize();
                    this.mIcons[i].transform.localPosition = new Vector3(-128.0f+i*64.0f, 0.0f, 0.0f);
                }
            }
            else if (_idx == 6)
            {
                // Each single-icon index reads one fixed entry of _target_icon: 6→5, 7→6, 8→8,
                // 9→9, 10→7, 13→17, 14→10. Index 11 reads entries up to 27, so the array needs at
                // least 28 entries.
                this.mIcons[0].sprite = _target_icon[5];
                this.mIcons[0].SetNativeSize();
                this.mIcons[0].transform.localPosition = Vector3.zero;
            }
            else if (_idx == 7)
            {
                this.mIcons[0].sprite = _target_icon[6];
                this.mIcons[0].SetNativeSize();
                this.mIcons[0].transform.localPosition = Vector3.zero;
            }
            else if (_idx == 8)
            {
                this.mIcons[0].sprite = _target_icon[8];
                this.mIcons[0].SetNativeSize();
                this.mIcons[0].transform.localPosition = Vector3.zero;
            }
            else if (_idx == 9)
            {
                this.mIcons[0].sprite = _target_icon[9];
                this.mIcons[0].SetNativeSize();
                this.mIcons[0].transform.localPosition = Vector3.zero;
            }
            else if (_idx == 10)
            {
                this.mIcons[0].sprite = _target_icon[7];
                this.mIcons[0].SetNativeSize();
                this.mIcons[0].transform.localPosition = Vector3.zero;
            }
            else if (_idx == 11)
            {
                for (int i=0; i<5; ++i)
                {
                    this.mIcons[i].gameObject.SetActive(true);
                    this.mIcons[i].sprite = _target_icon[23 + i];
                    this.mIcons[i].SetNativeSize();
                    this.mIcons[i].transform.localPosition = new Vector3(-128.0f+i*64.0f, 0.0f, 0.0f);
                }
            }
            else if (_idx == 12)
            {
                // Index 12 uses the separately passed _goldengeer sprite instead of an array
                // entry.
                this.mIcons[0].sprite = _goldengeer;
                this.mIcons[0].SetNativeSize();
                this.mIcons[0].transform.localPosition = Vector3.zero;
            }
            else if (_idx == 13)
            {
                this.mIcons[0].sprite = _target_icon[17];
                this.mIcons[0].SetNativeSize();
                this.mIcons[0].transform.localPosition = Vector3.zero;
            }
            else if (_idx == 14)
            {
                this.mIcons[0].sprite = _target_icon[10];
                this.mIcons[0].SetNativeSize();
                this.mIcons[0].transform.localPosition = Vector3.zero;
            }
            else if (_idx == 15)
            {
                for (int i=0; i<5; ++i)
                {
                    this.mIcons[i].gameObject.SetActive(true);
                    this.mIcons[i].sprite = _target_icon[18 + i];
                    this.mIcons[i].SetNativeSize();
                    this.mIcons[i].transform.localPosition = new Vector3(-128.0f+i*64.0f, 0.0f, 0.0f);
                }
            }
            else if (_idx == 16)
            {
                for (int i=0; i<5; ++i)
                {
                    this.mIcons[i].gameObject.SetActive(true);
                    this.mIcons[i].sprite = _target_icon[12 + i];
                    this.mIcons[i].SetNativeSize();
                    this.mIcons[i].transform.localPosition = new Vector3(-128.0f+i*64.0f, 0.0f, 0.0f);
                }
            }

            // Index 0 skips repositioning, so its texts keep the positions set in the layout.
            if (_idx > 0)
            {
                float y = 0.0f;
                if (_idx != 3)
                {
                    // Puts the title 5 units below the icon height, so a 64-high icon gives y =
                    // -69. Index 3 uses a fixed -101 because its prefab icon is not measured.
                    y = (-this.mIcons[0].preferredHeight) - 5.0f;
                }
                else
                {
                    y = -101.0f;
                }
                
                this.mTextTitle.POS = new Vector3(0.0f, y, 0.0f);

                // Puts the message 10 units below the title. With y = -69 and a 40-high title, the
                // message goes to -119.
                y -= this.mTextTitle.HEIGHT + 10.0f;
                this.mTextMsg.POS = new Vector3(0.0f, y, 0.0f);
            }
        }
    }
}
