using System;
using System.Collections;
using UnityEngine;

namespace JalbeBex
{
    /// <summary>
    /// Textures downloaded by url, kept in a cache that owns them: Clear destroys them.
    /// </summary>
    public class WebTextureCache
    {
        private MemoryCache<Texture2D> _textures = new MemoryCache<Texture2D>(true);

        /// <summary>
        /// Calls back at once for a cached url, else after the download; a failed download only
        /// logs and never calls back.
        /// </summary>
        public void GetTexture(string url, Action<Texture2D> onLoaded)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            Texture2D texture = _textures.Get(url);
            if (texture != null)
            {
                onLoaded(texture);
                return;
            }
            Loader.Instance.StartCoroutine(Load(url, onLoaded));
        }

        public void Clear()
        {
            _textures.Clear();
        }

        private IEnumerator Load(string url, Action<Texture2D> onLoaded)
        {
            WWW www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogWarning("WebTextureCache: " + url + " " + www.error);
                yield break;
            }
            // A second download of the same url keeps the texture cached first, which may be on screen.
            if (_textures.Get(url) == null)
            {
                _textures.Add(url, www.texture);
            }
            onLoaded(_textures.Get(url));
        }

        /// <summary>
        /// Hidden persistent object that runs the downloads.
        /// </summary>
        private class Loader : MonoBehaviour
        {
            private static Loader _instance;

            public static Loader Instance
            {
                get
                {
                    if (_instance == null)
                    {
                        GameObject obj = new GameObject("WebTextureCache");
                        obj.hideFlags = HideFlags.HideAndDontSave;
                        DontDestroyOnLoad(obj);
                        _instance = obj.AddComponent<Loader>();
                    }
                    return _instance;
                }
            }
        }
    }
}
