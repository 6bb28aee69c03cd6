/*
 * Keeps a flag per notification name and a list of listeners. Setting any flag calls every
 * listener. SetNotificationShow then matches a root's children to the stored flags by name.
 */
namespace Cultivate
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class NotificationsObserver : MonoBehaviour
    {
        public static NotificationsObserver instance;

        /// <summary>
        /// Duplicates are kept, so an action registered twice runs twice per change.
        /// </summary>
        private readonly List<Action> actions = new List<Action>();
        private readonly Dictionary<string, bool> pending = new Dictionary<string, bool>();

        private void Awake()
        {
            instance = this;
        }

        public void RegisterNotificationAction(Action action)
        {
            actions.Add(action);
        }

        public void SetNotification(string notification, bool isPending)
        {
            pending[notification] = isPending;
            // Calls a copy of the list so an action can register another during the loop. The new
            // action runs from the next change onward.
            foreach (Action action in actions.ToArray())
            {
                action();
            }
        }

        public void SetNotificationShow(GameObject root)
        {
            foreach (KeyValuePair<string, bool> notification in pending)
            {
                // Transform.Find looks only at direct children by name, so a notification with no
                // matching child is skipped.
                Transform tip = root.transform.Find(notification.Key);
                if (tip != null)
                {
                    tip.gameObject.SetActive(notification.Value);
                }
            }
        }
    }
}
