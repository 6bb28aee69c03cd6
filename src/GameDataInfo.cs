/*
 * A lazily made singleton of plain player-progress fields read and written by other classes.
 * DataBase raises the three room build counters on each purchase, and MissionButton compares
 * currentSideMissionSet with the number of side mission sets. firstInstallDate holds the UTC time
 * at which the instance was first requested.
 */
namespace Cultivate
{
    using System;

    public class GameDataInfo
    {
        private static GameDataInfo _instance;
        public static GameDataInfo Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameDataInfo();
                }
                return _instance;
            }
        }

        public int currentSideMissionSet;
        public bool tutorialCompleted;
        public bool hasSubscribed;
        public int ShowRemoveAdRunNum;
        public DateTime firstInstallDate = DateTime.UtcNow;
        public bool shouldShowDailyLandingPopup;
        public bool hasShowDailyLandingPopup;
        public Helmets.HelmType HelmetUnlockingType = Helmets.HelmType.normal;
        public int amountOfSliverChestsOpened;
        public int LivingRoomBuildAmount;
        public int BedRoomBuildAmount;
        public int DiningRoomBuildAmount;
    }
}
