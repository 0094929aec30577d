/*
 * Static entry point that lazily creates a hidden GameObject hosting TDSApi and forwards calls to
 * it. Init must come first, since caching and showing are refused without an app id.
 */
using HomeTDS.Internal;
using UnityEngine;

namespace HomeTDS
{
    public static class TDSBinding
    {
        public static TDSApi Api { get; private set; }

        /// <summary>
        /// Returns false when it had to create the instance, which callers treat as "Init never
        /// ran".
        /// </summary>
        internal static bool CheckInstance()
        {
            if (!Api)
            {
                // HideAndDontSave keeps the object out of the hierarchy and out of saved scenes.
                var obj = new GameObject {name = "TDS Api", hideFlags = HideFlags.HideAndDontSave};
                Api = obj.AddComponent<TDSApi>();
                return false;
            }
            return true;
        }

        public static void CacheInterstitial()
        {
            if (!CheckInstance() || string.IsNullOrEmpty(Api.AppId))
            {
                Debug.LogWarning("Wrong invocation! Call .Init() first and provide valid appId");
                return;
            }
            
            Api.CacheInterstitial();
        }

        public static void ShowInterstitial()
        {
            if (!CheckInstance() || string.IsNullOrEmpty(Api.AppId))
            {
                Debug.LogWarning("Wrong invocation! Call .Init() first and provide valid appId");
                return;
            }

            Api.ShowInterstitial();
        }

        public static void Init(string appId)
        {
            CheckInstance();
            Api.Init(appId);
        }
    }
}
