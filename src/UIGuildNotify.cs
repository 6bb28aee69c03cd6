namespace Cultivate
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Singleton UIGuildNotify: the tutorial hints. One hint shows at a time, pointing at the
    /// target registered for its type, id and step. A finished hint is kept in PlayerPrefs.
    /// </summary>
    public class UIGuildNotify
    {
        public enum Type
        {
            Start,
            Once,
            Recycle
        }

        private static UIGuildNotify _instance;
        public static UIGuildNotify Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UIGuildNotify();
                }
                return _instance;
            }
        }

        /// <summary>
        /// What the hint pointer aims at, or null when no hint shows.
        /// </summary>
        public Transform Target;

        private readonly Dictionary<string, Transform> targets = new Dictionary<string, Transform>();
        private bool active = true;
        private Type shownType;
        private int shownId;

        private static string Key(Type type, int id)
        {
            return "Guild_" + type + "_" + id;
        }

        public void SetTarget(Type type, int id, int step, Transform target)
        {
            targets[Key(type, id) + "_" + step] = target;
        }

        public bool IsFinished(Type type, int id)
        {
            return PlayerPrefs.GetInt(Key(type, id)) == 1;
        }

        public void Check_Start(int step)
        {
            Check(Type.Start, 0, step);
        }

        public bool Check_Once(int id, int step)
        {
            return Check(Type.Once, id, step);
        }

        public void Check_Recycle(int id, int step)
        {
            Check(Type.Recycle, id, step);
        }

        private bool Check(Type type, int id, int step)
        {
            Transform target;
            if (!active || Target != null || IsFinished(type, id) || !targets.TryGetValue(Key(type, id) + "_" + step, out target))
            {
                return false;
            }
            shownType = type;
            shownId = id;
            Target = target;
            return true;
        }

        public void Cancel()
        {
            Target = null;
        }

        public void Activate()
        {
            active = true;
        }

        public void DeActivate()
        {
            Target = null;
            active = false;
        }

        /// <summary>
        /// The player tapped the pointed target. A Recycle hint is never finished.
        /// </summary>
        public void Finish()
        {
            if (Target != null && shownType != Type.Recycle)
            {
                PlayerPrefs.SetInt(Key(shownType, shownId), 1);
            }
            Target = null;
        }
    }
}
