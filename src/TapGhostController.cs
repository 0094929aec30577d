using UnityEngine;

/// <summary>
/// Target spot of a tap step; the step registers itself here at Start.
/// </summary>
public class TapGhostController : MonoBehaviour
{
	public BaseStateController ParentTapStateController;
}
