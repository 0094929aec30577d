/*
 * Interface that supplies a Unity AudioClip through one GetSound method.
 */
using UnityEngine;

namespace Project
{
	public interface ISoundProvider
	{
		AudioClip GetSound();
	}
}
