/*
 * A lazily created singleton that holds state shared by the decorating screens: the isAnimating
 * flag the screen raises and clears around tweens, and a table of UIFurnitureCategory items keyed
 * by CategoryID.
 */
namespace Cultivate
{
    using System.Collections.Generic;
    using UnityEngine;
    /// <summary>
    /// Singleton UIDecorateSystem.
    /// </summary>
    public class UIDecorateSystem
    {
        public const string coin = "jinbi";
        public const string star = "diamond";

        public Dictionary<int, UIFurnitureCategory> UIFurnitureCategories = new Dictionary<int, UIFurnitureCategory>();

        public bool isAnimating = false;

        private static UIDecorateSystem _instance;
        public static UIDecorateSystem Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UIDecorateSystem();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The first item registered for a CategoryID is kept; later items with the same ID are
        /// ignored.
        /// </summary>
        public void Add(UIFurnitureCategory UIFurnitureCategory)
        {
            if (UIFurnitureCategories.ContainsKey(UIFurnitureCategory.CategoryID))
            {
                return;
            }
            UIFurnitureCategories.Add(UIFurnitureCategory.CategoryID, UIFurnitureCategory);
        }
    }
}
