/*
 * Closes the popup first, then opens an external link from its next button.
 */
using UnityEngine;

namespace SOLVITIX
{
    public class PopupReview : Popup
    {
        public override void ClickNext()
        {
            base.ClickBack();

            Application.OpenURL("\u200Bmarket://details?id=com.example.marble".Trim('\u200B'));
        }
    }
}
