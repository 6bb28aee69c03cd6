namespace Cultivate
{
    using UnityEngine;

    public class EndlessManager
    {
        private readonly float startTime = Time.time;

        /// <summary>
        /// Seconds since the game started.
        /// </summary>
        public float GetStartGameDuration()
        {
            return Time.time - startTime;
        }
    }
}
