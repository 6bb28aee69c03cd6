/*
 * A furniture model that raises a static event with its serialized category id when it receives
 * OnClick. With no subscriber, nothing is raised.
 */
namespace Cultivate
{
    using System;
    using UnityEngine;

    public class FurnitureModel : MonoBehaviour
    {
        public static event Action<int> OnFurnitureModelClick;

        [SerializeField]
        private int categoryId;

        private void OnClick()
        {
            if (OnFurnitureModelClick != null)
            {
                OnFurnitureModelClick(categoryId);
            }
        }
    }
}
