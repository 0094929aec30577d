/*
 * Stores Unity objects by string id. When built with destroyItemWhenRemove true, every removal,
 * replacement, Clear or Dispose also destroys the stored object with DestroyImmediate. Dispose is
 * an explicit interface member, so it is reached only through IDisposable, for example via a using
 * block.
 */
using System;
using UnityEngine;
using System.Collections.Generic;



namespace JalbeBex
{
    public class MemoryCache<T> : IDisposable where T : UnityEngine.Object
    {
        private bool _destroyItemWhenRemove;

        private Dictionary<string, T> _items = new Dictionary<string, T>();

        public MemoryCache(bool destroyItemWhenRemove)
        {
            this._destroyItemWhenRemove = destroyItemWhenRemove;
        }

        /// <summary>
        /// Clears the cache for sure.
        /// </summary>
        void IDisposable.Dispose()
        {
            Clear();
        }

        /// <summary>
        /// Add the specified item to the cache.
        /// </summary>
        /// <param name="obj">Object.</param>
        public void Add(string id, T obj)
        {
            // Removing first means that, with the flag set, the object already under this id is
            // destroyed before the new one takes its place.
            Remove(id);
            _items[id] = obj;
        }

        /// <summary>
        /// Clears all item that cached.
        /// </summary>
        public void Clear()
        {
            if (_destroyItemWhenRemove)
            {
                foreach (KeyValuePair<string, T> current in _items)
                {
                    if (current.Value != null)
                    {
                        UnityEngine.Object.DestroyImmediate(current.Value);
                    }
                }
            }
            _items.Clear();
        }

        public void Remove(string id)
        {
            T obj;

            // A missing id does nothing.
            if (_destroyItemWhenRemove && _items.TryGetValue(id, out obj))
            {
                if (obj != null)
                {
                    UnityEngine.Object.DestroyImmediate(obj);
                }
            }
            _items.Remove(id);
        }

        public T Get(string id)
        {
            T obj;

            if (_items.TryGetValue(id, out obj))
            {
                return obj;
            }
            // A missing id returns null, the same result as a stored null, so use Cached to tell
            // them apart.
            return null;
        }

        public bool Cached(string id)
        {
            return _items.ContainsKey(id);
        }
    }
}
