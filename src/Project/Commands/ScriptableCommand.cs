/*
 * A base for commands stored as assets; subclasses supply Execute.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace Project.Commands
{
	public abstract class ScriptableCommand : ScriptableObject, ICommand
	{
		#region ICommand implementation
		public abstract void Execute ();
		#endregion
	}
}
