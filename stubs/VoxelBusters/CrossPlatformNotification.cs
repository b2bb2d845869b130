// Stand-in for VoxelBusters Cross Platform Native Plugins: the local notification description
// (CrossPlatformNotification with its iOS and Android properties) and its repeat interval.
using System;
using System.Collections;

namespace VoxelBusters.NativePlugins
{
	public enum eNotificationRepeatInterval { NONE, DAY }

	public class CrossPlatformNotification
	{
		public class iOSSpecificProperties
		{
			public bool HasAction { get; set; }
			public string AlertAction { get; set; }
		}

		public class AndroidSpecificProperties
		{
			public string ContentTitle { get; set; }
			public string TickerText { get; set; }
			public string LargeIcon { get; set; }
		}

		public string AlertBody { get; set; }
		public DateTime FireDate { get; set; }
		public eNotificationRepeatInterval RepeatInterval { get; set; }
		public IDictionary UserInfo { get; set; }
		public iOSSpecificProperties iOSProperties { get; set; }
		public AndroidSpecificProperties AndroidProperties { get; set; }
	}
}
