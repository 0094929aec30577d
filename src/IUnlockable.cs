using UnityEngine;

/// <summary>
/// A card with a lock that unlock particles fly to and hit.
/// </summary>
public interface IUnlockable
{
	Vector3 GetLockerPosition();
	void HitLocker();
}
