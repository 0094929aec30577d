/*
 * Enum of three wrap modes: MirroredRepeat zero, ClampToEdge one, Repeat two.
 */
namespace Spine
{
	public enum TextureWrap
	{
		MirroredRepeat,
		ClampToEdge,
		Repeat
	}
}
