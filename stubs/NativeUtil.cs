// Stand-in for the device's native functions: the share sheet, local notifications (kept by id,
// a new one replacing the earlier one of the same id) and the network state (connected).
using System.Collections.Generic;
using UnityEngine;

namespace SOLVITIX
{
	public class NativeUtil : Singleton<NativeUtil>
	{
		private Dictionary<int, string> mNotifications = new Dictionary<int, string>();

		public void ShareView(string _text)
		{
			Debug.Log("Share: " + _text);
		}

		public void ScheduleLocalNotification1Day(int _id, string _icon, string _title, string _msg, int _hour, int _min, bool _repeat, bool _ignoreToday)
		{
			string when = string.Format("{0} at {1:00}:{2:00} from {3}", _repeat ? "daily" : "once", _hour, _min, _ignoreToday ? "tomorrow" : "today");
			Debug.Log(string.Format("Notification {0} {1} {2}: {3} / {4}", _id, mNotifications.ContainsKey(_id) ? "rescheduled" : "scheduled", when, _title, _msg));
			mNotifications[_id] = when;
		}

		public bool IsInternetConnected()
		{
			return true;
		}
	}
}
