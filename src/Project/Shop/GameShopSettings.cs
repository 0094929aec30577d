/*
 * A ScriptableObject asset holding the shop version and the goods for each shop layout, reached
 * through a lazily loaded static accessor.
 */
using UnityEngine;

namespace Project.Shop
{
    public class GameShopSettings : ScriptableObject
    {
        public int version;
        public Good[] shopItems;
        public Good[] miniShopItems;
        public Good[] freeItems;
        public Good[] CandyItem;

        private static GameShopSettings _current = null;

        /// <summary>
        /// On first use loads the asset at Resources path Shop/ShopSettings; if none is found, a
        /// new empty instance is created and cached, so callers always get a non-null object.
        /// </summary>
        public static GameShopSettings current {
            get {
                if (_current == null) {
                    _current = Resources.Load<GameShopSettings> ("Shop/ShopSettings");
                }
                if (_current == null) {
                    _current = ScriptableObject.CreateInstance<GameShopSettings> ();
                }
                return _current;
            }
        }
    }
}
