/*
 * Base for UI panels. Initialize runs the subclass setup hook only while the flag is clear, so a
 * second Initialize without a Destroy in between does nothing. Destroy clears the flag and then
 * always runs the teardown hook. The panel's Transform and GameObject are cached on first access.
 */
using System;
using Games.MashaBerries.GameEngine;
using UnityEngine;

namespace Games.MashaBerries.UI
{
    public abstract class PanelBase : MonoBehaviour
    {
        private Boolean isInitialized;

        private Transform hashTransform;

        private GameObject hashGameObject;

        protected abstract void InitializeInherit(GameEngineToken token);
        protected abstract void DestroyInherit(GameEngineToken token);
        public void Initialize(GameEngineToken token)
        {
            if (this.isInitialized == false)
            {
                InitializeInherit(token);
            }
            this.isInitialized = true;
        }
        public void Destroy(GameEngineToken token)
        {
            this.isInitialized = false;
            DestroyInherit(token);
        }
        public Transform GetTransform()
        {
            return this.hashTransform ?? (this.hashTransform = transform);
        }
        public GameObject GetGameObject()
        {
            return this.hashGameObject ?? (this.hashGameObject = gameObject);
        }
    }
}
