/*
 * A category entry in the bar. It registers itself with UIDecorateSystem in Awake, and on OnClick
 * it raises a static event carrying the component itself, not just its id.
 */
namespace Cultivate
{
    using System;
    using UnityEngine;

    public class UIFurnitureCategory : MonoBehaviour
    {
        public static event Action<UIFurnitureCategory> OnUIFurnitureCategoryClick;

        public int CategoryID;

        private void Awake()
        {
            UIDecorateSystem.Instance.Add(this);
        }

        private void OnClick()
        {
            if (OnUIFurnitureCategoryClick != null)
            {
                OnUIFurnitureCategoryClick(this);
            }
        }
    }
}
