/*
 * A ring-buffer history of navigation targets that returns defaultItem when it is empty.
 */
using UnityEngine;
using Project.Collections;

namespace Project
{
	public class NavigationHistory : History<NavigationInfo>
	{
		public NavigationHistory(int size, NavigationInfo defaultItem) : base(size, defaultItem)
		{

		}
	}
}
