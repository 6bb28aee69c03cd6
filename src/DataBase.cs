/*
 * Holds decorate progress in memory behind a lazily made singleton: the current room and level,
 * the purchased and placed categories, and the completed rooms. Two parallel tables tie each room
 * id to its three category ids, and room lookup, room advance and the completion check all read
 * them. Each purchase raises a per-room build counter in GameDataInfo. The completion check raises
 * OnRoomCompleted once for a room when every category of the current room has been bought.
 */
namespace Cultivate
{
    using System;
    using System.Collections.Generic;

    public class DataBase
    {
        private static DataBase _instance;
        public static DataBase Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DataBase();
                }
                return _instance;
            }
        }

        /// <summary>
        /// roomCategories[i] lists the categories of roomIds[i], so both arrays must keep the same
        /// length and order.
        /// </summary>
        private static readonly int[] roomIds = { 10001, 20001, 30001 };
        private static readonly int[][] roomCategories =
        {
            new int[] { 1100, 1200, 1300 },
            new int[] { 2100, 2200, 2300 },
            new int[] { 3100, 3200, 3300 }
        };

        public event Action<int> OnRoomCompleted;

        public int CurrentRoomID = 10001;
        public int Level = 1;

        private readonly HashSet<int> purchasedCategories = new HashSet<int>();
        private readonly Dictionary<int, int> placedFurniture = new Dictionary<int, int>();
        private readonly HashSet<int> completedRooms = new HashSet<int>();

        public void UpgradeLevel()
        {
            Level++;
        }

        /// <summary>
        /// Example: 2200 sits in row 1, which gives 20001. An id found in no row gives 0.
        /// </summary>
        public int RoomOfCategory(int categoryId)
        {
            for (int i = 0; i < roomIds.Length; i++)
            {
                if (Array.IndexOf(roomCategories[i], categoryId) >= 0)
                {
                    return roomIds[i];
                }
            }
            return 0;
        }

        /// <summary>
        /// Wraps around: from 30001, index 2 becomes 0, giving 10001. An unknown current id gives
        /// index -1, which also yields 10001.
        /// </summary>
        public int NextRoomID()
        {
            return roomIds[(Array.IndexOf(roomIds, CurrentRoomID) + 1) % roomIds.Length];
        }

        /// <summary>
        /// A repeated purchase leaves the set unchanged but still raises the room's counter. An id
        /// that belongs to no room raises no counter.
        /// </summary>
        public void PurchaseFurnitureCategory(int categoryId)
        {
            purchasedCategories.Add(categoryId);
            switch (RoomOfCategory(categoryId))
            {
                case 10001:
                    GameDataInfo.Instance.LivingRoomBuildAmount++;
                    break;
                case 20001:
                    GameDataInfo.Instance.BedRoomBuildAmount++;
                    break;
                case 30001:
                    GameDataInfo.Instance.DiningRoomBuildAmount++;
                    break;
            }
        }

        public bool HasFurnitureCategoryPurchased(int categoryId)
        {
            return purchasedCategories.Contains(categoryId);
        }

        /// <summary>
        /// A later placement in the same category replaces the stored furniture id.
        /// </summary>
        public void PlacedFurniture(int categoryId, int furnitureId)
        {
            placedFurniture[categoryId] = furnitureId;
        }

        public bool HasFurnitureCategoryPlaced(int categoryId)
        {
            return placedFurniture.ContainsKey(categoryId);
        }

        /// <summary>
        /// Returns early once the room is marked completed, so OnRoomCompleted fires at most once
        /// per room. CurrentRoomID must be in roomIds, because index -1 into roomCategories throws.
        /// </summary>
        public void CheckHasRoomAllFurnitureCategoryUnlock()
        {
            if (HasCurrentRoomCompleted())
            {
                return;
            }
            foreach (int categoryId in roomCategories[Array.IndexOf(roomIds, CurrentRoomID)])
            {
                if (!purchasedCategories.Contains(categoryId))
                {
                    return;
                }
            }
            completedRooms.Add(CurrentRoomID);
            if (OnRoomCompleted != null)
            {
                OnRoomCompleted(CurrentRoomID);
            }
        }

        public bool HasCurrentRoomCompleted()
        {
            return completedRooms.Contains(CurrentRoomID);
        }
    }
}
