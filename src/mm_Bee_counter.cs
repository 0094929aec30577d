/*
 * Singleton tally of bee kills; every tenth call to HitOneMoreBee plays the funny animation and
 * resets the tally to 0.
 */
using UnityEngine;


public class mm_Bee_counter : MonoBehaviour
{

    public static mm_Bee_counter Instance;

    public int beeCount = 0;

    void Awake()
    {
        Instance = this;
    }

    public void HitOneMoreBee()
    {
        beeCount++;
        if (beeCount == 10)
        {
            MashaNewAnimator.Instance.PlayFunnyAnim();
            beeCount = 0;
        }
    }
}
