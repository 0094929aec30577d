/*
 * Queues and runs scene loads and asset-bundle downloads one request at a time, on a persistent
 * object created on first use. Callers get an ILoadRequest and poll its progress, completion and
 * error; Update starts the queued request only once the current one is done. A load optionally
 * shows a loader scene, downloads bundles for external scenes outside the editor, loads the last
 * scene as the main level, adds the others, and ends with Done. While a request runs, a
 * full-screen texture drawn in OnGUI fades in and out around scene switches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Project
{
    public class SceneLoader : MonoBehaviour
    {
        /// <summary>
        /// _loadRequest holds the request waiting to start; _currentRequest is the running or last
        /// finished one and is never null after Awake.
        /// </summary>
        private LoadScenesRequest _loadRequest;
        private LoadScenesRequest _currentRequest;
        private MGProjectBuildInfo _buildInfo;

        private struct BundleInfoRec
        {
            public string url;
            public int version;
        }

        /// <summary>
        /// Seconds a download may go without progress before it is stopped with
        /// downloadTimeOutErrorText.
        /// </summary>
        [SerializeField]
        private float downloadTimeOut = 10.0f;
        [SerializeField]
        private string downloadTimeOutErrorText = "Download timout";
        [SerializeField]
        private float fadeTime = 0.4f;
        [SerializeField]
        private Color fadeColor = Color.black;

        /// <summary>
        /// Overlay colour; only its alpha changes, from 0 when a request starts to 1 when fully
        /// faded in.
        /// </summary>
        private Color m_color;
        private Texture2D m_texture;

        #region Singleton

        private static SceneLoader m_Instance = null;

        /// <summary>
        /// Creates a GameObject with a SceneLoader when none exists; that component's Awake then
        /// records it in m_Instance.
        /// </summary>
        private static SceneLoader Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new GameObject("#SceneLoader").AddComponent<SceneLoader>();
                }
                return m_Instance;
            }
        }

        #endregion

        #region class LoadRequest

        /// <summary>
        /// Progress and result handle returned to callers; the loader updates it and callers only
        /// read it.
        /// </summary>
        private class LoadScenesRequest : ILoadRequest
        {
            private string[] _scenes;
            private string _loaderSceneName;
            private string _title = string.Empty;
            private float _progress;
            private bool _isDone;
            private string _errorText;
            private bool _downloadOnly;

            public LoadScenesRequest(string[] scenes, string loaderSceneName, string title, bool downloadOnly)
            {
                _scenes = scenes;
                _loaderSceneName = loaderSceneName;
                _downloadOnly = downloadOnly;
                _title = title;

                if (_title == null)
                {
                    _title = string.Empty;
                }
            }

            public string[] Scenes { get { return _scenes; } }
            public string LoaderSceneName { get { return _loaderSceneName; } }

            /// <summary>
            /// Progress becomes 1 whether or not the request failed; a null or empty errorText
            /// makes HasError false.
            /// </summary>
            public void Done(string errorText = null)
            {
                _isDone = true;
                _errorText = errorText;
                _progress = 1.0f;
            }

            public bool DownloadOnly { get { return _downloadOnly; } }

            public void UpdateProgress(float val)
            {
                _progress = val;
            }

            #region ILoadRequest implementation

            public string Title { get { return _title; } }

            public float Progress { get { return _progress; } }

            public bool IsDone { get { return _isDone; } }

            public bool HasError { get { return !string.IsNullOrEmpty(_errorText); } }

            public string ErrorText { get { return _errorText; } }

            #endregion
        }

        #endregion

        #region Unity

        private void Awake()
        {
            GameObject.DontDestroyOnLoad(this);
            m_color = fadeColor;
            m_texture = new Texture2D(2, 2);
            m_texture.SetPixels(new Color[] { m_color, m_color, m_color, m_color });
            m_Instance = this;
            // A finished placeholder lets Update start the first queued request and keeps
            // CurrentRequest non-null.
            _currentRequest = new LoadScenesRequest(null, null, null, true);
            _currentRequest.Done();
            _loadRequest = null;
        }

        private void Start()
        {
            Caching.maximumAvailableDiskSpace = 300000000L;
            _buildInfo = MGProjectBuildInfo.current;
        }

        private void Update()
        {
            // Runs at most one request at a time: a queued request waits until the current one
            // reports IsDone, and DownloadOnly picks the coroutine.
            if (_loadRequest != null && _currentRequest.IsDone)
            {
                _currentRequest = _loadRequest;
                _loadRequest = null;
                // Starting transparent keeps the overlay invisible until a fade raises its alpha.
                m_color.a = 0f;
                if (_currentRequest.DownloadOnly)
                {
                    StartCoroutine(internalDownload());
                }
                else
                {
                    StartCoroutine(internalLoad());
                }
            }
        }

        private void OnDestroy()
        {
            Destroy(m_texture);
            if (m_Instance == this) { m_Instance = null; }
        }

        private void OnGUI()
        {
            if (!Loading) { return; }

            GUI.color = m_color;
            // A very low depth draws the overlay above other OnGUI content.
            GUI.depth = -1000;
            GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), m_texture, ScaleMode.StretchToFill, false);
        }

        #endregion

        #region Public

        /// <summary>
        /// Only the latest call made before Update picks up the request will start; any earlier
        /// queued request is replaced.
        /// </summary>
        public ILoadRequest Load(string[] scenes, string loaderSceneName, string title)
        {
            LoadScenesRequest request = new LoadScenesRequest(scenes, loaderSceneName, title, false);
            _loadRequest = request;
            return request;
        }

        public ILoadRequest Download(string[] scenes)
        {
            LoadScenesRequest request = new LoadScenesRequest(scenes, null, null, true);
            _loadRequest = request;
            return request;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Raises alpha from 0 to 1 over about fadeTime seconds. With fadeTime 0.4 and frames of
        /// 1/60 s, each step adds about 0.042, so the fade takes roughly 24 frames.
        /// </summary>
        private IEnumerator internalFadeIn()
        {
            float t = 0.0f;
            m_color.a = t;
            while (t < 1.0f)
            {
                t = Mathf.Clamp01(t + Time.deltaTime / fadeTime);
                m_color.a = t;
                yield return null;
            }
        }

        private IEnumerator internalFadeOut()
        {
            float t = 1.0f;
            m_color.a = t;
            while (t > 0.0f)
            {
                t = Mathf.Clamp01(t - Time.deltaTime / fadeTime);
                m_color.a = t;
                yield return null;
            }
        }

        /// <summary>
        /// Indexes _currentRequest.Scenes using the count of the passed array; internalLoad passes
        /// the leading scenes of that same array, so the names line up. Progress reports each
        /// scene's own 0 to 1 and restarts for every scene.
        /// </summary>
        private IEnumerator internalLoadAdditiveScenes(string[] scenes)
        {
            for (int i = 0; i < scenes.Length; ++i)
            {
                string sceneName = _currentRequest.Scenes[i];
                AsyncOperation additiveOp = Application.LoadLevelAdditiveAsync(sceneName);
                while (!additiveOp.isDone)
                {
                    _currentRequest.UpdateProgress(additiveOp.progress);
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Download-only path: outside the editor it fetches bundles for external scenes into the
        /// cache without keeping them. It then marks the request done, unless a failure has already
        /// done so with an error.
        /// </summary>
        private IEnumerator internalDownload()
        {
            if (!Application.isEditor)
            {
                BundleInfoRec[] bundles = getRequiredBundles(_currentRequest.Scenes);
                if (bundles.Length > 0)
                {
                    yield return StartCoroutine(internalDownloadBundles(bundles, null));
                }
            }
            yield return null;
            if (!_currentRequest.IsDone)
            {
                _currentRequest.Done();
            }
        }

        private IEnumerator internalLoad()
        {
            string[] scenes = _currentRequest.Scenes;
            if (scenes == null || scenes.Length == 0)
            {
                Debug.LogWarning("Try to load empty list if scenes");
                _currentRequest.Done();
                yield break;
            }
            // The last scene is loaded as the main level first. Every other scene is then added
            // to it, as loading the main level would unload them.
            m_color.a = 0;
            //load loaderScene
            if (!String.IsNullOrEmpty(_currentRequest.LoaderSceneName))
            {
                // With a loader scene, the screen fades in, the loader scene replaces the current
                // one, and the screen fades out, so the loader stays visible during the remaining
                // work.
                yield return StartCoroutine(internalFadeIn());

                yield return Application.LoadLevelAsync(_currentRequest.LoaderSceneName);

                yield return StartCoroutine(internalFadeOut());
            }

            List<AssetBundle> loadedBundles = new List<AssetBundle>();
            if (!Application.isEditor)
            {
                BundleInfoRec[] bundleInfos = getRequiredBundles(scenes);
                if (bundleInfos.Length > 0)
                {
                    yield return StartCoroutine(internalDownloadBundles(bundleInfos, loadedBundles));
                    // The request is already done at this point only when a download failed;
                    // bundles loaded so far are unloaded with their objects, and loading stops.
                    if (_currentRequest.IsDone)
                    {
                        foreach(var bundle in loadedBundles)
                        {
                            bundle.Unload(true);
                        }
                        yield break;
                    }
                }
            }
            AsyncOperation op = Application.LoadLevelAsync(scenes[scenes.Length - 1]);
            // With activation held back, Unity's load stops at progress 0.9. The loop waits for
            // that value, and the scene switch waits until the fade-in finishes behind the
            // overlay.
            op.allowSceneActivation = false;
            while (op.progress < 0.9f)
            {
                _currentRequest.UpdateProgress(op.progress);
                yield return null;
            }

            yield return StartCoroutine(internalFadeIn());
            op.allowSceneActivation = true;
            while (!op.isDone)
            {
                _currentRequest.UpdateProgress(op.progress);
                yield return null;
            }

            // load additive scenes
            if (scenes.Length > 1)
            {
                // For scenes A, B, C, the main level was C, and this copies A and B so they are
                // added in that order.
                String[] additiveScenes = new string[scenes.Length - 1];
                for (int i = 0; i < scenes.Length - 1; ++i)
                {
                    additiveScenes[i] = scenes[i];
                }
                yield return StartCoroutine(internalLoadAdditiveScenes(additiveScenes));
            }

            foreach (var bundle in loadedBundles)
            {
                // Unload(false) frees the bundles but keeps objects already loaded from them in
                // the new scenes.
                bundle.Unload(false);
            }

            yield return StartCoroutine(internalFadeOut());

            // Done is the last step, so Loading stays true and the overlay keeps drawing until
            // here.
            _currentRequest.Done();
        }

        /// <summary>
        /// Lists the url and build version of each scene the build info marks as external, in scene
        /// order; local scenes add nothing.
        /// </summary>
        private BundleInfoRec[] getRequiredBundles(string[] scenes)
        {
            List<BundleInfoRec> c = new List<BundleInfoRec>();
            foreach (string sceneName in scenes)
            {
                if (_buildInfo.SceneIsExternal(sceneName))
                {
                    BundleInfoRec info;
                    info = new BundleInfoRec();
                    info.url = _buildInfo.GetExternalSceneUrl(sceneName);
                    info.version = _buildInfo.BuildVersionCode;
                    c.Add(info);
                }
            }
            return c.ToArray();
        }

        /// <summary>
        /// Downloads bundles one at a time, reporting progress and adding each bundle to the list
        /// when one is given. A timeout or error marks the request done with that text and stops
        /// the remaining downloads; the caller checks IsDone to notice this.
        /// </summary>
        private IEnumerator internalDownloadBundles(BundleInfoRec[] bundleInfos, List<AssetBundle> bundles)
        {
            if (bundleInfos == null || bundleInfos.Length == 0)
            {
                yield break;
            }
            float totalProgress = 0;

            float timoutTimer = downloadTimeOut;
            // Each bundle owns an equal share of progress: with 4 bundles k is 0.25, so the third
            // bundle (i = 2), half downloaded, reports 0.5 + 0.5 * 0.25 = 0.625.
            float k = 1.0f / bundleInfos.Length;
            for (int i = 0; i < bundleInfos.Length; ++i)
            {
                BundleInfoRec info = bundleInfos[i];
                totalProgress = i * k;
                _currentRequest.UpdateProgress(totalProgress);
                // Only the download-only path skips cached versions; a load still needs the
                // AssetBundle object, which LoadFromCacheOrDownload returns from the cache.
                if (bundles == null && Caching.IsVersionCached(info.url, info.version))
                {
                    continue;
                }
                Debug.Log("Start download [" + info.url + "]");
                WWW download = WWW.LoadFromCacheOrDownload(info.url, info.version);
                float prevProgress = download.progress;
                while (!download.isDone && String.IsNullOrEmpty(download.error))
                {
                    // The timer runs down only while progress stays the same and is refilled
                    // whenever progress moves, so only a stall of downloadTimeOut seconds ends the
                    // loop early.
                    if (Mathf.Approximately(prevProgress, download.progress) && timoutTimer > 0)
                    {
                        timoutTimer -= Time.deltaTime;
                        if (timoutTimer <= 0)
                        {
                            break;
                        }
                    }
                    else
                    {
                        timoutTimer = downloadTimeOut;
                        prevProgress = download.progress;
                    }
                    _currentRequest.UpdateProgress(totalProgress + download.progress * k);
                    prevProgress = download.progress;
                    yield return null;
                }
                if (timoutTimer <= 0)
                {
                    Debug.LogError("Stop download  [" + info.url + "] by timeout.");
                    _currentRequest.Done(downloadTimeOutErrorText);
                    download.Dispose();
                    break;
                }
                if (!String.IsNullOrEmpty(download.error))
                {
                    Debug.LogError(download.error);
                    _currentRequest.Done(download.error);
                    download.Dispose();
                    break;
                }

                Debug.LogWarning("End download  [" + info.url + "].");
                if (bundles != null)
                {
                    bundles.Add(download.assetBundle);
                }
                else
                {
                    download.Dispose();
                }
            }
        }

        #endregion

        #region Static interface

        /// <summary>
        /// True while a request is queued or the current one is unfinished. False when no instance
        /// exists; reading it never creates one.
        /// </summary>
        public static bool Loading
        {
            get { return m_Instance != null && (m_Instance._loadRequest != null || !m_Instance._currentRequest.IsDone); }
        }

        public static ILoadRequest LoadScene(string sceneName)
        {
            return LoadScene(sceneName, null, null);
        }

        public static ILoadRequest LoadScene(string sceneName, string loaderSceneName, string title)
        {
            string[] arr = { sceneName };
            return Instance.Load(arr, loaderSceneName, title);
        }

        public static ILoadRequest LoadScenes(string[] scenes, string loaderSceneName, string title)
        {
            return Instance.Load(scenes, loaderSceneName, title);
        }

        public static ILoadRequest LoadScenes(string[] scenes)
        {
            return LoadScenes(scenes, null, null);
        }

        public static ILoadRequest DownloadScene(string sceneName)
        {
            string[] arr = { sceneName };
            return DownloadScenes(arr);
        }

        /// <summary>
        /// Outside the editor, an external scene is ready only when its bundle for this build
        /// version is cached. Local scenes, and all scenes in the editor, count as ready.
        /// </summary>
        public static bool SceneIsReady(string sceneName)
        {
            MGProjectBuildInfo buildInfo = MGProjectBuildInfo.current;
            if (buildInfo.SceneIsExternal(sceneName) && !Application.isEditor)
            {
                return Caching.IsVersionCached(buildInfo.GetExternalSceneUrl(sceneName), buildInfo.BuildVersionCode);
            }
            return true;
        }

        public static ILoadRequest DownloadScenes(string[] scenes)
        {
            return Instance.Download(scenes);
        }

        /// <summary>
        /// Reading this creates the loader when none exists.
        /// </summary>
        public static ILoadRequest CurrentRequest
        {
            get { return Instance._currentRequest; }
        }

        #endregion
    }
}
