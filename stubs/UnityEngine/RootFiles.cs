// Stand-in for the Unity engine's 3D physics joint (Joint): the anchor on the connected body; the stand-in simulates no joints.
namespace UnityEngine
{
	public partial class Joint : Component
	{
		public Vector3 connectedAnchor;
	}
}
