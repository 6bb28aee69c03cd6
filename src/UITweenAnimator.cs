namespace Cultivate
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Shows and hides groups of targets over a duration. A forward play shows its targets at
    /// once; a reverse play hides them when it ends. onFinished runs once, at the end of a play.
    /// </summary>
    public class UITweenAnimator : MonoBehaviour
    {
        public enum IgnoreTweenGroupType
        {
            Less,
            Equal
        }

        [Serializable]
        public class TweenItem
        {
            public GameObject target;
            public int group;
        }

        public bool resetOnPlay;
        public IgnoreTweenGroupType ingoreTweenGroupType;
        public int tweenGroup;
        public List<EventDelegate> onFinished = new List<EventDelegate>();

        [SerializeField]
        private TweenItem[] tweenItems;
        [SerializeField]
        private float duration = 0.3f;

        private readonly List<GameObject> hiding = new List<GameObject>();
        private bool playing;
        private bool forward;
        private float elapsed;
        private float length;

        public void Play(bool forward)
        {
            foreach (TweenItem item in tweenItems)
            {
                if (item.group == tweenGroup || (ingoreTweenGroupType == IgnoreTweenGroupType.Less && item.group < tweenGroup))
                {
                    if (forward)
                    {
                        item.target.SetActive(true);
                        hiding.Remove(item.target);
                    }
                    else if (!hiding.Contains(item.target))
                    {
                        hiding.Add(item.target);
                    }
                }
            }
            // A play that turns a running one around takes as long as that one had run.
            length = resetOnPlay || !playing || this.forward == forward ? duration : elapsed;
            this.forward = forward;
            elapsed = 0f;
            playing = true;
        }

        public void Clear()
        {
            playing = false;
            hiding.Clear();
            onFinished.Clear();
        }

        private void Update()
        {
            if (!playing)
            {
                return;
            }
            elapsed += Time.deltaTime;
            if (elapsed < length)
            {
                return;
            }
            playing = false;
            foreach (GameObject target in hiding)
            {
                target.SetActive(false);
            }
            hiding.Clear();
            List<EventDelegate> finished = new List<EventDelegate>(onFinished);
            onFinished.Clear();
            EventDelegate.Execute(finished);
        }
    }
}
