/*
 * Marker PropertyAttribute with no data, used only to tag a field.
 */
using UnityEngine;
using Spine;

public class SpineAtlasRegion : PropertyAttribute 
{
	public SpineAtlasRegion () {}
}
