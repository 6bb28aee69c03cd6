/*
 * The panel for one category's furniture. Show stores the category and activates the panel, Place
 * records a placement, Buy forwards a purchase, and Cancel leaves. Place and Cancel both report
 * through OnFurnitureHelperCancel, passing isFree and isCancel as (true, false) and (false, true).
 * Nothing here hides the panel.
 */
namespace Cultivate
{
    using System;
    using UnityEngine;

    public class UIFurnitureHelper : MonoBehaviour
    {
        public static event Action<int, bool, bool> OnFurnitureHelperCancel;

        private int categoryId;

        public void Show(int categoryId)
        {
            this.categoryId = categoryId;
            gameObject.SetActive(true);
        }

        public void Place()
        {
            // Records furniture id 0 for the category from the last Show, which is 0 before any
            // Show.
            DataBase.Instance.PlacedFurniture(categoryId, 0);
            Close(true, false);
        }

        public void Buy(DataType dataType, int furnitureId)
        {
            // Buying neither closes the panel nor records a placement.
            PurchaseHandler.Instance.PurchaseFurniture(dataType, categoryId, furnitureId);
        }

        public void Cancel()
        {
            Close(false, true);
        }

        private void Close(bool isFree, bool isCancel)
        {
            if (OnFurnitureHelperCancel != null)
            {
                OnFurnitureHelperCancel(categoryId, isFree, isCancel);
            }
        }
    }
}
