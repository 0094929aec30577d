/*
 * Counts seconds without a tap while the game is playing. The penguin's touch handler resets the
 * count through OnTap, and after six idle seconds the idle animation plays and counting starts
 * again.
 */
using UnityEngine;

public class IdleCounter : MonoBehaviour {
    public static IdleCounter Instance;

    private float currentIdleTime = 0;
    private float maxIdleTime = 6;

    private void Awake()
    {
        Instance = this;
    }

    public void OnTap()
    {
        currentIdleTime = 0;
    }

    private void Update ()
    {
        if (Project.Gameplay.IsPlaying)
        {
            currentIdleTime += Time.deltaTime;
            if (currentIdleTime >= maxIdleTime)
            {
                MashaNewAnimator.Instance.PlayIdleAnim();
                currentIdleTime = 0;
            }
        }
    }
}
