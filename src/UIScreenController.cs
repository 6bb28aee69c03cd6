namespace Cultivate
{
    using System.Collections.Generic;
    using UnityEngine;

    public class UIScreenController : MonoBehaviour
    {
        public static UIScreenController Instance;

        [SerializeField]
        private int uiRootHeight = 1280;

        /// <summary>
        /// The open popups, the top one last. A popup is its name: the prefabs are art that is not here.
        /// </summary>
        public List<string> popups = new List<string>();
        private readonly Queue<string> queuedPopups = new Queue<string>();
        private UIBaseScreen currentScreen;

        private void Awake()
        {
            Instance = this;
        }

        public void PushScreen(UIBaseScreen screen)
        {
            if (currentScreen != null)
            {
                currentScreen.Hide();
            }
            currentScreen = screen;
            screen.Init();
            screen.Show();
        }

        public void PushPopup(string popup)
        {
            if (popups.Count == 0)
            {
                currentScreen.LoseFocus();
            }
            popups.Add(popup);
        }

        public void QueuePopup(string popup)
        {
            queuedPopups.Enqueue(popup);
            if (popups.Count == 0)
            {
                PushPopup(queuedPopups.Dequeue());
            }
        }

        /// <summary>
        /// The back key. A queued popup takes the place of the closed one without the screen
        /// gaining focus in between.
        /// </summary>
        public void ClosePopup()
        {
            if (popups.Count == 0)
            {
                return;
            }
            popups.RemoveAt(popups.Count - 1);
            if (queuedPopups.Count > 0)
            {
                popups.Add(queuedPopups.Dequeue());
            }
            else if (popups.Count == 0)
            {
                currentScreen.GainFocus();
            }
        }

        public int UIRootHeight()
        {
            return uiRootHeight;
        }
    }
}
