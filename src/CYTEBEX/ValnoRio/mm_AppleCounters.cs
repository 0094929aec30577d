/*
 * Shared static counters for apple spawning. Each mm_Apple's Start compares the timers against the
 * Current thresholds to decide on upgrades.
 */
using UnityEngine;
using CYTEBEX.ValnoRio.Plane;

namespace CYTEBEX.ValnoRio {
public class mm_AppleCounters  {
    public static int apple = 0;
    public static int appleCounterClock = 0;
    public static int appleCounterGold = 0;

    public static float appleClockTimer = 0;
    public static float appleGoldTimer = 0;
    public static float appleBoostTimer = 0;

    /// <summary>
    /// Thresholds in seconds. If Init is never called they stay at zero, so 0 &gt;= 0 turns the
    /// very first good apple into a time apple.
    /// </summary>
    public static float appleClockCurrent = 0;
    public static float appleGoldCurrent = 0;
    public static float appleBoostCurrent = 0;

    /// <summary>
    /// Timers advance only when this is called; Init and Reset set them back to zero.
    /// </summary>
    public static void Tick() {
        appleClockTimer += Time.deltaTime;
        appleGoldTimer += Time.deltaTime;
        appleBoostTimer += Time.deltaTime;
    }

    /// <summary>
    /// Reset clears counters and timers but leaves the thresholds alone, so Init draws fresh ones
    /// from the plane settings.
    /// </summary>
    public static void Init(PlaneGameParameters settings)
    {
        Reset();
            appleClockCurrent = Random.Range(settings.timeDelayFrom, settings.timeDelayTo);
            appleGoldCurrent = Random.Range(settings.candyDelayFrom, settings.candyDelayTo);
            appleBoostCurrent = Random.Range(settings.boostDelayFrom, settings.boostDelayTo);
        }

    public static void Reset(){
        apple = 0;
        appleCounterClock = 0;
        appleCounterGold = 0;
        appleClockTimer = 0;
        appleGoldTimer = 0;
        appleBoostTimer = 0;
    }
}
}
