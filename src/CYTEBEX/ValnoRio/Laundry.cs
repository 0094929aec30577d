/*
 * Pairs a laundry type with its sprites. GetStrite returns one of them at random, or null when the
 * array is null or empty.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    [System.Serializable]
    public class Laundry
    {

        public LaundryType type;

        public Sprite[] Sprites;

        public Sprite GetStrite()
        {
            if (Sprites != null && Sprites.Length > 0)
                return Sprites[UnityEngine.Random.Range(0, Sprites.Length)];

            return null;
        }
    }
}
