/*
 * Holds purchase flags set by the shop and, one second after a shop action, plays a follow-up
 * sound for whichever flag is set and then clears it.
 */
using UnityEngine;
using System.Collections;


public class CyteBexSoundEvents : MonoBehaviour
{
    public static CyteBexSoundEvents Instance;
    public bool CandyBought;

    public bool FullVersionBought;

    void Start()
    {
        // Instance is assigned in Start, so it is null for any caller that runs before this
        // object's Start.
        Instance = this;
        
    }

    /// <summary>
    /// Must run as a coroutine. Candy wins: if both flags are set, only the candy sound plays and
    /// FullVersionBought stays set for a later call.
    /// </summary>
    public IEnumerator AfterShopSound()
    {
        yield return new WaitForSeconds(1);
        if (CandyBought)
        {
            SoundManager.Instance.PlaySound("afterCandyBought", true);
            CandyBought = false;
        }
        else if (FullVersionBought)
        {
            SoundManager.Instance.PlaySound("afterAllBought", true);
            FullVersionBought = false;
            CandyBought = false;

        }
    }
}
