/*
 * Implements ICondition with a boolean fixed at construction, so every check returns that same
 * answer.
 */
using UnityEngine;

namespace Project.Conditions {
	public class ConstantCondition : ICondition {

		public static ConstantCondition TRUE = new ConstantCondition(true);
		public static ConstantCondition FALSE = new ConstantCondition(false);

		private bool _result;

		public ConstantCondition(bool result) {
			_result = result;
		}

		#region ICondition

		/// <summary>
		/// Nothing is evaluated here; the stored constructor value comes back unchanged.
		/// </summary>
		public bool CheckCondition() {
			return _result;
		}

		#endregion
	}
}
