/*
 * Measures elapsed scaled game time from the moment an instance is constructed. Game makes one in
 * its Awake.
 */
namespace Cultivate
{
    using UnityEngine;

    public class EndlessManager
    {
        private readonly float startTime = Time.time;

        public float GetStartGameDuration()
        {
            return Time.time - startTime;
        }
    }
}
