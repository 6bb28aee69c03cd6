/*
 * Keeps the latest awoken instance and shows its tip while side mission sets remain. With two sets
 * in SideMissions, the tip shows for currentSideMissionSet 0 or 1 and hides from 2 onward.
 */
namespace Cultivate
{
    using UnityEngine;

    public class MissionButton : MonoBehaviour
    {
        public static MissionButton instance;

        [SerializeField]
        private GameObject tip;

        private void Awake()
        {
            instance = this;
        }

        public void CheckShowTip()
        {
            tip.SetActive(GameDataInfo.Instance.currentSideMissionSet < SideMissions.Instance().sideMissionsArray.Length);
        }
    }
}
