using UnityEngine;

/// <summary>
/// The creature's eyes, shown open or closed.
/// </summary>
public class EyesController : MonoBehaviour
{
	public GameObject openedEyes;
	public GameObject closedEyes;

	public void OpenEyes()
	{
		openedEyes.SetActive(true);
		closedEyes.SetActive(false);
	}

	public void CloseEyes()
	{
		openedEyes.SetActive(false);
		closedEyes.SetActive(true);
	}
}
