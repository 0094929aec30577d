/*
 * Turns an effect kind into a prefab path and a playback speed, loads that prefab from Resources,
 * and places a copy under the given parent. It then attaches an EffectController set to the given
 * size and speed. The short GetEffect overload places the effect in local space. The private
 * Instantiate helper copies the object, reparents it while keeping its prefab local scale, and
 * then sets either the local or the world position.
 */
using UnityEngine;

namespace CYTEBEX
{
    public static class HelperEffects
    {
        public enum EffectType
        {
            GOLDEN_GLOW = 0,
            CLOCK_GLOW = 1,
            BULK_PELMEN = 2,
            TAP_CLOCK = 3,
            TAP_GOLDEN = 4,
        }

        public static EffectController GetEffect(EffectType effectType, Transform parent, Vector3 position, float size)
        {
            return GetEffect(effectType, parent, position, size, true);
        }

        public static EffectController GetEffect(EffectType effectType, Transform parent, Vector3 position, float size, bool isLocalPosition)
        {
            string path = string.Empty;
            // Speed starts at 1, and only the two tap effects lower it to 0.6.
            float speed = 1f;

            switch (effectType)
            {
                case EffectType.CLOCK_GLOW:
                    path = "Effects/ClockGlow";
                    break;
                case EffectType.GOLDEN_GLOW:
                    path = "Effects/GoldenGlow";
                    break;
                case EffectType.TAP_CLOCK:
                    path = "Effects/TapClock";
                    speed = 0.6f;
                    break;
                case EffectType.TAP_GOLDEN:
                    path = "Effects/TapGolden";
                    speed = 0.6f;
                    break;
                case EffectType.BULK_PELMEN:
                    path = "Effects/BulkPelmen";
                    break;
            }

            GameObject prefab = Resources.Load(path) as GameObject;
            Transform effect = Instantiate(prefab.transform, parent, position, isLocalPosition);

            // The component is added to the new copy rather than to the prefab, and the chained
            // setters configure that controller before it is returned.
            return effect.gameObject.AddComponent<EffectController>().SetSize(size).SetSpeed(speed);
        }

        private static Transform Instantiate(Transform target, Transform parent, Vector3 position)
        {
            return Instantiate(target, parent, position, true);
        }

        private static Transform Instantiate(Transform target, Transform parent, Vector3 position, bool isLocalPosition)
        {
            if (null == target)
            {
                Debug.LogWarning("target Не должен быть равен null.");
            }

            Transform instance = Object.Instantiate(target) as Transform;
            if (null == instance)
            {
                return null;
            }

            // SetParent keeps the world transform, which changes the local scale under a scaled
            // parent, so the scale is saved before it and restored after it.
            Vector3 scale = instance.localScale;
            instance.SetParent(parent);
            instance.localScale = scale;

            // A local position is measured from the parent, and a world position ignores it.
            if (isLocalPosition)
            {
                instance.localPosition = position;
            }
            else
            {
                instance.position = position;
            }

            return instance;
        }
    }
}
