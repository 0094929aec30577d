// Stand-in for the Unity engine's members the mm_* mini-games call: SmoothDamp with speed cap and delta, GetKeyDown by name,
// animator state tags, 2D bodies moved by their velocity (no gravity, no collisions), trigger messages also to the body of a child collider.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Mathf
	{
		/// <summary>Eases toward target like a critically damped spring reaching it in about smoothTime, never faster than maxSpeed.</summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float originalTarget = target;
			float maxChange = maxSpeed * smoothTime;
			float change = Clamp(current - target, -maxChange, maxChange);
			target = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if (originalTarget - current > 0f == output > originalTarget)
			{
				output = originalTarget;
				currentVelocity = deltaTime > 0f ? (output - originalTarget) / deltaTime : 0f;
			}
			return output;
		}
	}

	public static partial class Input
	{
		/// <summary>Keys by their Unity name ("space", "escape", "a", ...).</summary>
		public static bool GetKeyDown(string name) { return Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k) && GetKeyDown(k); }
	}

	public partial class Animator
	{
		readonly Dictionary<int, int> stateTags = new Dictionary<int, int>();
		/// <summary>Gives a state its tag, as the controller asset does.</summary>
		public void SetStateTag(string stateName, string tag) { stateTags[StringToHash(stateName)] = StringToHash(tag); }
		internal int TagOf(int state) { return stateTags.TryGetValue(state, out int t) ? t : 0; }
	}

	public partial struct AnimatorStateInfo
	{
		internal int tagHashInternal;
		public int tagHash { get { return tagHashInternal; } }
	}

	/// <summary>The stand-in has no transitions (IsInTransition is false), so no transition has a user name.</summary>
	public partial struct AnimatorTransitionInfo
	{
		public int userNameHash { get { return 0; } }
		public bool IsUserName(string name) { return false; }
	}

	public partial class Rigidbody2D
	{
		/// <summary>One physics step: a simulated, non-kinematic body moves by its velocity.</summary>
		internal void Move(float dt)
		{
			if (simulated && !isKinematic && velocity != Vector2.zero)
				transform.position += (Vector3)(velocity * dt);
		}
	}

	public static partial class Physics2D
	{
		/// <summary>A trigger message goes to the collider's object and, for a child collider of a body, to the body's object too.</summary>
		static void Send2D(Collider2D self, string message, Collider2D other)
		{
			self.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			Rigidbody2D body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}
	}
}
