using UnityEngine;

namespace SOLVITIX
{
	/// <summary>
	/// A window in WNDMgr's stack: a state's root window or a popup. Its root holds a Canvas.
	/// </summary>
	public class WND : OBJ
	{
		public int SORT_ORDER
		{
			get { return GetComponent<Canvas>().sortingOrder; }
			set { GetComponent<Canvas>().sortingOrder = value; }
		}

		public float Z
		{
			get { return SELF.localPosition.z; }
			set
			{
				Vector3 pos = SELF.localPosition;
				pos.z = value;
				SELF.localPosition = pos;
			}
		}

		public virtual void ClickBack()
		{
		}

		public virtual void ClickNext()
		{
		}

		/// <summary>
		/// Pause and Resume reach every OBJ under the window.
		/// </summary>
		public override void Pause()
		{
			base.Pause();
			foreach (OBJ obj in GetComponentsInChildren<OBJ>())
			{
				if (obj != this)
					obj.Pause();
			}
		}

		public override void Resume()
		{
			base.Resume();
			foreach (OBJ obj in GetComponentsInChildren<OBJ>())
			{
				if (obj != this)
					obj.Resume();
			}
		}
	}
}
