/*
 * Tracks whether the spoon body's trigger overlaps the creature or the pot, as flags that
 * CreatureSpoonController reads to fill and feed. That controller's Start assigns both references.
 * Each enter and exit is logged.
 */
using UnityEngine;

public class CreatureSpoonBodyController : MonoBehaviour
{
	[HideInInspector]
    public CreatureController creatureController;
	[HideInInspector]
	public PotController potController;


    [HideInInspector]
    public bool isAboveCreature;
	[HideInInspector]
	public bool isAbovePot;

	void Start ()
	{

	}

	void OnTriggerEnter2D (Collider2D other)
    {
        if (creatureController.gameObject == other.gameObject)
        {
            isAboveCreature = true;
            Debug.Log("Enter creature");
        }

		if (potController.gameObject == other.gameObject)
		{
			isAbovePot = true;
			Debug.Log("Enter pot");
		}
    }

    void OnTriggerExit2D (Collider2D other)
    {
		if (creatureController.gameObject == other.gameObject)
		{
			isAboveCreature = false;
			Debug.Log("Exit creature");
		}

		if (potController.gameObject == other.gameObject)
		{
			isAbovePot = false;
			Debug.Log("Exit pot");
		}
	}
}
