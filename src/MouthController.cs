using UnityEngine;

/// <summary>
/// The creature's mouth, shown open or closed. CloseMouth is also called by name through Invoke.
/// </summary>
public class MouthController : MonoBehaviour
{
	public GameObject openedMouth;
	public GameObject closedMouth;

	public void OpenMouth()
	{
		openedMouth.SetActive(true);
		closedMouth.SetActive(false);
	}

	public void CloseMouth()
	{
		openedMouth.SetActive(false);
		closedMouth.SetActive(true);
	}
}
