/*
 * Connects the game to an HTTP ad server for interstitials. It registers the device for a session
 * id, downloads interstitial metadata and its banner texture into a cache component, displays
 * cached data through a renderer built from a prefab at Start, and reports clicks. Each public
 * method only starts a coroutine, and outcomes reach the game through TDSManager's static
 * callbacks, each invoked only when non-null. Init must succeed first, because the later requests
 * put AppId and SessId into their URLs. Showing also needs Start to have found the renderer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace HomeTDS.Internal
{
    public class TDSApi : MonoBehaviour
    {
        /// <summary>
        /// Prefixed to the banner path the server returns; the other request URLs repeat the same
        /// host as literals.
        /// </summary>
        public const string BaseUrl = "http://tds-server.example:1337";
        /// <summary>
        /// Slots: {0} a hint for the developer, {1} the WWW error, {2} the response body.
        /// </summary>
        public const string ErrorFormat = "{0} ({1}) Server response: {2}";

        /// <summary>
        /// Assigned as soon as _init runs, before the request finishes, so it is set even when init
        /// later fails.
        /// </summary>
        public string AppId { get; private set; }
        /// <summary>
        /// Null until _init succeeds; passed as the session query parameter on later requests.
        /// </summary>
        public string SessId { get; private set;}

        private InterstitialCache mCache;
        private InterstitialRender mRender;

        public void Awake()
        {
            // Added in Awake so the cache exists before any coroutine started by the public
            // methods can read it.
            mCache = gameObject.AddComponent<InterstitialCache>();
        }

        /// <summary>
        /// Runs as a coroutine; if the prefab or its InterstitialRender child is missing, mRender
        /// stays null and only an error is logged.
        /// </summary>
        public IEnumerator Start()
        {
            var req = Resources.LoadAsync("InterstitialCanvas", typeof(GameObject));
            yield return req;
            GameObject prefab = req.asset as GameObject;
            if (!prefab)
            {
                Debug.LogError("No prefab for interstitial canvas was found! Try re-importing package.");
                yield break;
            }
            var gObject = (GameObject) Instantiate(prefab);
            mRender = gObject.GetComponentInChildren<InterstitialRender>();
            if (!mRender)
            {
                Debug.LogError("Interstitial prefab is corrupt! Try re-importing package.");
                yield break;
            }
        }

        /// <summary>
        /// Returns immediately; the result arrives later through OnInitialized or OnInitFailed.
        /// </summary>
        public void Init(string appId)
        {
            StartCoroutine(_init(appId));
        }

        public void CacheInterstitial()
        {
            StartCoroutine(_cacheInterstitial());
        }

        public void ShowInterstitial()
        {
            StartCoroutine(_showInterstitial());
        }

        public void InterstitialClick(string eventId)
        {
            StartCoroutine(_interstitialClick(eventId));
        }

        private IEnumerator _init(string appId)
        {
            AppId = appId;
            
            var form = new WWWForm();
            form.AddField("deviceModel", SystemInfo.deviceModel);
            form.AddField("deviceName", SystemInfo.deviceName);
            form.AddField("language", (int) Application.systemLanguage);
            form.AddField("screen", string.Format("{0}x{1}", Screen.width, Screen.height));
            
            // Attaching the form makes this a POST; the path carries the app id and the device's
            // unique identifier.
            var www = new WWW(string.Format("http://tds-server.example:1337/init/{0}/{1}", appId, SystemInfo.deviceUniqueIdentifier), form);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                if (TDSManager.OnInitFailed != null)
                {
                    // The error is trimmed and lowercased before matching, so " 404 Not Found"
                    // becomes "404 not found" and gets the "Check your App Id" hint.
                    switch (www.error.Trim().ToLower())
                    {
                        case "403 forbidden":
                        case "404 not found":
                        case "400 bad request":
                            TDSManager.OnInitFailed(string.Format(ErrorFormat, "Check your App Id", www.error, www.text));
                            break;
                        default:
                            TDSManager.OnInitFailed(string.Format(ErrorFormat, "Unknown Error", www.error, www.text));
                            break;
                    }
                }
                yield break;
            }

            // The body must deserialize to a JSON string, which becomes the session id.
            SessId = (string) Json.Deserialize(www.text);
            if (TDSManager.OnInitialized != null)
                TDSManager.OnInitialized();
        }

        private IEnumerator _cacheInterstitial()
        {
            // Clearing first means that a failed fetch leaves no stale interstitial behind.
            if (mCache.GetCachedData() != null)
            {
                mCache.Clear();
            }
            var www = new WWW(string.Format("http://tds-server.example:1337/interstitial/{0}?session={1}", AppId, SessId));
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                if (TDSManager.OnInterstitialLoadFailed != null)
                {
                    switch (www.error.Trim().ToLower())
                    {
                        case "500 internal server error":
                            TDSManager.OnInterstitialLoadFailed(string.Format(ErrorFormat, "Wrong app setup: add at least one other app to your app's trade", www.error, www.text));
                            break;
                        default:
                        TDSManager.OnInterstitialLoadFailed(string.Format(ErrorFormat, "Unknown Error", www.error, www.text));
                            break;
                    }
                }
                yield break;
            }

            InterstitialData iData;
            try
            {
                // Expects an object with "banner" and "click". A missing key or a non-object body
                // throws here, and the catch reports it instead.
                var dict = Json.Deserialize(www.text) as Dictionary<string, object>;
                iData = new InterstitialData(dict["banner"] as string, dict["click"] as string);
            }
            catch (Exception e)
            {
                if (TDSManager.OnInterstitialLoadFailed != null)
                    TDSManager.OnInterstitialLoadFailed(e.ToString());
                yield break;
            }

            // The banner value is a path relative to BaseUrl, fetched as a second request.
            www = new WWW(BaseUrl + iData.Banner);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError("Failed to load banner:" + www.error);
                if (TDSManager.OnInterstitialLoadFailed != null)
                    TDSManager.OnInterstitialLoadFailed(string.Format(ErrorFormat, "Failed to load banner", www.error, www.text));
            }
            else
            {
                iData.Texture = www.texture;
                // Data is cached only once its texture has loaded, so the cache never holds an
                // interstitial without its image.
                mCache.Put(iData);
                if (TDSManager.OnInterstitialLoaded != null)
                    TDSManager.OnInterstitialLoaded();
            }
        }

        private IEnumerator _showInterstitial()
        {
            var iData = mCache.GetCachedData();
            if (iData == null)
            {
                Debug.LogWarning("No cached interstitial! Started loading...");
                // Waits for a full load. If nothing is cached afterwards, the failure callback has
                // already fired, so the method exits quietly.
                yield return StartCoroutine(_cacheInterstitial());
                iData = mCache.GetCachedData();
            }
            if (iData == null)
                yield break;
            mRender.Render(iData);
            mRender.Show();
            if (TDSManager.OnInterstitialOpened != null)
                TDSManager.OnInterstitialOpened();
        }

        private IEnumerator _interstitialClick(string eventId)
        {
            // The one-byte body turns this into a POST. The response text is then opened as a URL.
            var www = new WWW(string.Format("http://tds-server.example:1337/event/{0}?session={1}", eventId, SessId), new byte[1]);
            yield return www;
            Application.OpenURL(www.text);
        }
    }
}
