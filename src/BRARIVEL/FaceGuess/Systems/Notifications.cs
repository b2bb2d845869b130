/*
 * Schedules a repeating local reminder through the native plugin's notification service and
 * remembers across launches that reminders are wanted. ScheduleNotification registers for alert
 * notifications and builds the notification with CreateNotification. It then cancels every pending
 * local notification, schedules the new one and sets the "notif" preference to 1. On later
 * launches Start sees that preference and schedules again, so the reminder is rebuilt from the
 * current time on each run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using VoxelBusters.NativePlugins;
using System;

namespace BRARIVEL.FaceGuess.Systems
{
    public class Notifications : MonoBehaviour {

        public static Notifications instance;

        protected bool scheduled;

        /// <summary>
        /// Sets the first alert _fireAfterSec seconds after the current local time, repeating every
        /// _repeatInterval after that; passing 5 makes the first alert fire five seconds from now.
        /// </summary>
        private CrossPlatformNotification CreateNotification(long _fireAfterSec, eNotificationRepeatInterval _repeatInterval)
        {
            IDictionary _customData = new Dictionary<string, string>() { {"data", "add what is required" }};

            // create iOS specific notification properties
            CrossPlatformNotification.iOSSpecificProperties _iOSProperties = new CrossPlatformNotification.iOSSpecificProperties()
            {
                HasAction    = true,
                AlertAction  = "SURE!",
            };

            // create Android specific notification properties
            CrossPlatformNotification.AndroidSpecificProperties _androidProperties = new CrossPlatformNotification.AndroidSpecificProperties()
            {
                ContentTitle    = "Juggling Training Reminder!",
                TickerText      = "Let's train some juggling!",
                LargeIcon       = "NativePlugins.png"
            };

            // create notification
            CrossPlatformNotification _notification  = new CrossPlatformNotification()
            {
                AlertBody           = "Let's train some juggling with Mr Juggler!",
                FireDate            = DateTime.Now.AddSeconds(_fireAfterSec),
                RepeatInterval      = _repeatInterval,
                UserInfo            = _customData,
                iOSProperties       = _iOSProperties,
                AndroidProperties   = _androidProperties   
            };

            return _notification;
        }

        public void ScheduleNotification () {
            // register for notification service
            NPBinding.NotificationService.RegisterNotificationTypes(NotificationType.Alert);

            CrossPlatformNotification _notification = CreateNotification(5, eNotificationRepeatInterval.DAY);

            // Clears all pending local notifications, including earlier daily reminders, so
            // repeated calls leave only the one scheduled next.
            NPBinding.NotificationService.CancelAllLocalNotification();

            // schedule local notifications with bundled info
            NPBinding.NotificationService.ScheduleLocalNotification(_notification);

            scheduled = true;

            // PlayerPrefs.GetInt returns 0 for a missing key, so the flag is written and saved
            // only while it is absent or 0.
            if (PlayerPrefs.GetInt("notif") == 0) {
                PlayerPrefs.SetInt("notif", 1);
                PlayerPrefs.Save();
            }

        }

        void Awake() {
            instance = this;
        }

        void Start () {

            if (PlayerPrefs.GetInt("notif") != 0) {
                ScheduleNotification();
            }

        }

        public bool HasScheduled() {
            return scheduled;
        }
    }
}
