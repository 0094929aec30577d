/*
 * Counts feedings from a spoon. StartEating adds one to currentIteration, closes the mouth after
 * 0.3 s, updates the stomach display and starts a timer that Update ends after eatTime seconds.
 * Once the count reaches iterations, FinishEating schedules FinishCreature, which marks the spoon
 * finished half a second later.
 */
using UnityEngine;

public class CreatureController : MonoBehaviour
{
    [HideInInspector]
    public int currentIteration = 0;
    public CreatureSpoonController targetSpoon;
    public Animator creatureAnimator;
    public MouthController mouthController;
    public EyesController eyesController;
    public StomachController stomachController;

    public float eatTime = 1.0f;
    public int iterations = 9;

    private bool _isHovered;
    private bool _isEating;
    private float _timer;

    public bool IsFinished
    {
        get
        {
            // With the default 9 iterations, the ninth StartEating call makes this true.
            return currentIteration >= iterations;
        }
    }

    void Start()
    {
    }

    void Update()
    {
        if (_isEating)
        {
            _timer += Time.deltaTime;

            if (_timer >= eatTime)
            {
                FinishEating();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only the target spoon's body, filled and currently held, opens the mouth and closes the
        // eyes.
        if ((targetSpoon.spoonBody.gameObject == other.gameObject) && (targetSpoon.Filled) && (targetSpoon.isPressed))
        {
            mouthController.OpenMouth();
            eyesController.CloseEyes();
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if ((targetSpoon.spoonBody.gameObject == other.gameObject) && (targetSpoon.Filled) && (targetSpoon.isPressed))
        {
            mouthController.CloseMouth();
            eyesController.OpenEyes();
        }
    }


    public void StartEating()
    {
        // A call during the eating window is ignored, so each feeding counts once.
        if (!_isEating)
        {
            currentIteration++;
            _timer = 0;
            _isEating = true;

            // The mouth closes with a short delay, while the eyes close at once.
            mouthController.Invoke("CloseMouth", 0.3f);
            eyesController.CloseEyes();

            // Passes the new count and the total, for example 3 of 9.
            stomachController.SetStomach(currentIteration, iterations);
        }
    }

    public void FinishEating()
    {
        if (_isEating)
        {
            _isEating = false;
            eyesController.OpenEyes();

            if (IsFinished)
            {
                // The finish is scheduled only after the last feeding's timer has run out.
                Invoke("FinishCreature", 0.5f);
            }
        }
    }


    void FinishCreature()
    {
        targetSpoon.IsFinished = true;
    }


}
