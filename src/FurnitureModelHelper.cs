/*
 * A marker whose position ModelsManager moves the camera toward for its category.
 */
namespace Cultivate
{
    using UnityEngine;

    public class FurnitureModelHelper : MonoBehaviour
    {
        public int CategoryID;
        public Transform UIPoint;
    }
}
