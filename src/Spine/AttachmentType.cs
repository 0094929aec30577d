/*
 * Enum of four lowercase attachment kinds, numbered zero to three in declaration order.
 */
namespace Spine
{
	public enum AttachmentType
	{
		region,
		boundingbox,
		mesh,
		skinnedmesh
	}
}
