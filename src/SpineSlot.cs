/*
 * PropertyAttribute carrying two optional strings, startsWith and dataField, both empty by
 * default, for a property drawer to read.
 */
using Spine;
using UnityEngine;

public class SpineSlot : PropertyAttribute 
{
	public string startsWith = string.Empty;
	public string dataField = string.Empty;
	
	public SpineSlot (string startsWith = "", string dataField = "") {
		this.startsWith = startsWith;
		this.dataField = dataField;	
	}
}
