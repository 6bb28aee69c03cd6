/*
 * A tappable line that moves the game to its serialized room, and does nothing if the game is
 * already there. Otherwise it sets Game's change flag, switches DataBase's room and shows the room
 * models. Only then does it raise SideMissionChangeRoom, so listeners see the new room.
 */
namespace Cultivate
{
    using System;
    using UnityEngine;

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
