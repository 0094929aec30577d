// Stand-in for the Unity engine's 3D contact data (Collision, ContactPoint): what OnCollisionEnter receives; the stand-in
// simulates no 3D physics, so a test (as the physics engine would) builds one and sends it with SendMessage.
namespace UnityEngine
{
	public partial struct ContactPoint
	{
		public Vector3 normal;
	}

	public partial class Collision
	{
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public ContactPoint[] contacts { get; private set; }

		/// <summary>A contact with the other collider at the given points.</summary>
		public Collision(Collider other, params ContactPoint[] contacts) { collider = other; this.contacts = contacts; }
	}
}
