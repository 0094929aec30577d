/*
 * Weighted random picker: Start sums the inspector weights into totalValue, and getRandomRange
 * returns the index of the range that holds a random draw, so each index is chosen in proportion
 * to its value.
 */
using UnityEngine;
using Project;
using Project.Events;

namespace CYTEBEX.ValnoRio{
public class mm_ran : MonoBehaviour
{
		public static mm_ran inst;

		[System.Serializable]
		public class TRange
		{
			public string name;
			public int value;
		}

		public TRange[] ranges;
		[HideInInspector]
		public int totalValue;

		void OnEnable()
		{
		inst = this;
		}

	// Use this for initialization
	void Start ()
	{
		if(ranges!=null)
		{
			totalValue = 0;
			for(int i = 0; i<ranges.Length; i++)
			{
				totalValue += ranges[i].value;
			}
		}
	}

		/// <summary>
		/// With weights 2, 3 and 5, a draw of 4 falls in [2, 5) and returns 1. A smaller
		/// ftotalValue limits the draw to the leading ranges, and -2 means that no range matched.
		/// </summary>
		public int getRandomRange(int ftotalValue = -1)
		{
			if(ftotalValue<0 || ftotalValue > totalValue)
				ftotalValue = totalValue;

			int rnd = Random.Range(0,ftotalValue);
			int prtotalValue = 0;
			for(int i = 0; i<ranges.Length; i++)
			{
				if(rnd>=prtotalValue && rnd<prtotalValue+ranges[i].value)
				{
					return i;
				}

				prtotalValue += ranges[i].value;
			}

			print("ran error");

			return -2;
		}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
}
