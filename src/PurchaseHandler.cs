/*
 * A lazily made singleton that completes purchases and announces them. For a category, it records
 * the purchase in DataBase first, so listeners already see it as bought. For a single piece of
 * furniture, it records nothing and only raises OnFurniturePurchaseSuccess.
 */
namespace Cultivate
{
    using System;

    public class PurchaseHandler
    {
        private static PurchaseHandler _instance;
        public static PurchaseHandler Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PurchaseHandler();
                }
                return _instance;
            }
        }

        public event Action<DataType, int> OnFurnitureCategoryPurchaseSuccess;
        public event Action<DataType, int, int> OnFurniturePurchaseSuccess;

        /// <summary>
        /// The purchase is recorded even when no one subscribes.
        /// </summary>
        public void PurchaseFurnitureCategory(DataType dataType, int categoryId)
        {
            DataBase.Instance.PurchaseFurnitureCategory(categoryId);
            if (OnFurnitureCategoryPurchaseSuccess != null)
            {
                OnFurnitureCategoryPurchaseSuccess(dataType, categoryId);
            }
        }

        public void PurchaseFurniture(DataType dataType, int categoryId, int furnitureId)
        {
            if (OnFurniturePurchaseSuccess != null)
            {
                OnFurniturePurchaseSuccess(dataType, categoryId, furnitureId);
            }
        }
    }
}
