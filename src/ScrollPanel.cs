using UnityEngine;
using UnityEngine.EventSystems;

namespace SOLVITIX
{
	/// <summary>
	/// Vertical scroll list that reads the pointer itself while its window has the focus. A press
	/// that moves past the drag threshold scrolls; one that doesn't is a click. Positions it
	/// reports are world positions; the scroll position is how far the content moved up.
	/// </summary>
	public class ScrollPanel : MonoBehaviour
	{
		[SerializeField] Transform mContent;
		[SerializeField] float mViewHeight;

		public Vector2 mContentSize;
		public System.Action<Vector2> mOnPress;
		public System.Action mOnRelease;
		public System.Action<Vector2> mOnClick;
		public System.Action<Vector3> mOnScroll;

		private float mStartY;
		private float mPosY;
		private float mPressPosY;
		private Vector3 mPressPos;
		private bool IsPress = false;
		private bool IsDrag = false;

		private void Awake()
		{
			mStartY = mContent.localPosition.y;
		}

		private void Update()
		{
			if (Input.GetMouseButtonDown(0))
			{
				if (GetComponentInParent<WND>() != WNDMgr.Instance.GetFocusWND())
					return;
				// Only presses inside the view, which hangs mViewHeight down from the content's top.
				float top = mContent.position.y - mPosY;
				float y = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
				if (y > top || y < top - mViewHeight)
					return;
				IsPress = true;
				IsDrag = false;
				mPressPos = Input.mousePosition;
				mPressPosY = mPosY;
				if (mOnPress != null)
					mOnPress(Camera.main.ScreenToWorldPoint(mPressPos));
			}
			if (!IsPress)
				return;

			if (!IsDrag && (Input.mousePosition - mPressPos).magnitude >= EventSystem.current.pixelDragThreshold)
				IsDrag = true;
			if (IsDrag)
				SetPosY(mPressPosY + Camera.main.ScreenToWorldPoint(Input.mousePosition).y - Camera.main.ScreenToWorldPoint(mPressPos).y);

			if (Input.GetMouseButtonUp(0))
			{
				IsPress = false;
				if (mOnRelease != null)
					mOnRelease();
				if (!IsDrag && mOnClick != null)
					mOnClick(Camera.main.ScreenToWorldPoint(Input.mousePosition));
			}
		}

		/// <summary>
		/// Moves the content within its size and reports the new position.
		/// </summary>
		public void SetPosY(float _y)
		{
			mPosY = Mathf.Clamp(_y, 0f, Mathf.Max(0f, mContentSize.y - mViewHeight));
			Vector3 pos = mContent.localPosition;
			pos.y = mStartY + mPosY;
			mContent.localPosition = pos;
			if (mOnScroll != null)
				mOnScroll(new Vector3(0f, mPosY, 0f));
		}
	}
}
