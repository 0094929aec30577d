/*
 * Stores a name once at construction and exposes it read-only.
 */
namespace Project
{
	public class NamedObject
	{
		private string _name;

		public NamedObject (string name)
		{
			this._name = name;
		}

		/// <summary>
		/// Returns the constructor's value unchanged, including null.
		/// </summary>
		public string Name{
			get{
				return this._name;
			}
		}
	}
}
