namespace Cultivate
{
    using System;
    using UnityEngine;

    /// <summary>
    /// A line of the side missions; its go button takes the player to the mission's room.
    /// </summary>
    public class SideMissionLine : MonoBehaviour
    {
        public static event Action SideMissionChangeRoom;

        [SerializeField]
        private int roomId;

        private void OnClick()
        {
            if (roomId == DataBase.Instance.CurrentRoomID)
            {
                return;
            }
            Game.Instance.sideMissionChangeRoom = true;
            DataBase.Instance.CurrentRoomID = roomId;
            DecorateSystem.Instance.EnterRoom();
            if (SideMissionChangeRoom != null)
            {
                SideMissionChangeRoom();
            }
        }
    }
}
