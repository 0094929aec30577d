/*
 * Asks a multiplication question and offers consecutive answer options that include the product.
 * Generate must run first, because the question, options and check all read the stored factors and
 * product.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Parental
{
	public class MathGateGoal : MonoBehaviour, IParentalGateGoal
	{
		int _firstArg;
		int _secondArg;
		int _rightResult;

		[SerializeField]
		string questionText = "{0} x {1} = ?";

		void Start ()
		{
		
		}

		public void Generate()
		{
			// Integer Random.Range excludes the maximum, so each factor is 3 through 9.
			_firstArg = Random.Range(3,10);
			_secondArg = Random.Range(3,10);
			_rightResult = _firstArg * _secondArg;
		}

		public string GetQuestion()
		{
			return string.Format(questionText,_firstArg, _secondArg);
		}

		public string[] GetAnswers(int count)
		{
			var g = new List<string>();
			// Example: a product of 42 with a count of 4 gives an offset of 0 to 3, so start is 39
			// to 42 and 42 always falls within start to start+3.
			var start = _rightResult - Random.Range(0, count);
			for (var i = 0; i < count; i++) {
				// Options are consecutive, with the right result at a random position among them.
				g.Add((start+i).ToString());
			}
			return g.ToArray();
		}

		public bool CheckAnswer(string answer)
		{
			int v = 0;
			if (int.TryParse(answer, out v))
			{
				// Text that is not a number fails parsing and counts as wrong.
				return v == _rightResult;
			}
			return false;
		}
	}
}
