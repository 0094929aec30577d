/*
 * Plays a full-screen movie at Start and then counts down videoDelay plus staticSplashDelay. It
 * turns the background on once half the video delay has passed and enables the app loader when the
 * countdown reaches zero. For example, with videoDelay 4 and staticSplashDelay 2, the total is 6:
 * the background appears after 2 s, and the loader starts after 6 s.
 */
using UnityEngine;

public class SplashScreenController : MonoBehaviour 
{
    [SerializeField] private string videoPath;
    [SerializeField]
    private float videoDelay;
    [SerializeField] private float staticSplashDelay;
    [SerializeField] private AppLoader targetAppLoader;
    [SerializeField] private GameObject bg;
    private float _summaryDelay;
    float _totalDelay;

    bool _isFinished;
    void Start()
    {
        Handheld.PlayFullScreenMovie(videoPath, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);
        _summaryDelay += videoDelay;
        bg.SetActive(false);
        // Keeps the screen from dimming during the splash.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        _summaryDelay += staticSplashDelay;
        _totalDelay = _summaryDelay;
    }

    void Update()
    {
        _summaryDelay -= Time.deltaTime;
        if (_summaryDelay <= (_totalDelay - videoDelay/2))
        {
            bg.SetActive(true);
        }
        // _isFinished makes sure the loader is enabled once, even though the countdown keeps
        // falling below zero.
        if (!_isFinished && _summaryDelay <= 0f)
        {
            _isFinished = true;
            targetAppLoader.enabled = true;
        }
    }
}
