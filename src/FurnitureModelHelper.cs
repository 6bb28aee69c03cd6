namespace Cultivate
{
    using UnityEngine;

    /// <summary>
    /// Where the room camera looks at a furniture category, and the point the UI aims at.
    /// </summary>
    public class FurnitureModelHelper : MonoBehaviour
    {
        public int CategoryID;
        public Transform UIPoint;
    }
}
