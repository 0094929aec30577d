/*
 * Counts animals reported through OneMoreAnimal on a scene-wide instance. Each time the count
 * equals AnimalsToHappy, it plays the funny animation and restarts from zero.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    public class AnimalCounter : MonoBehaviour
    {
        public static AnimalCounter Instance;

        private int currentAnimals;

        public int AnimalsToHappy = 8;

        private void Awake()
        {
            Instance = this;
        }

        public void OneMoreAnimal()
        {
            currentAnimals++;

            if (AnimalsToHappy == currentAnimals)
            {
                MashaNewAnimator.Instance.PlayFunnyAnim();

                currentAnimals = 0;
            }
        }
    }
}
