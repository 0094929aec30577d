/*
 * Groups the difficulty parameters for the three modes and picks the set that matches a
 * DifficultyMode.
 */
using System;
using UnityEngine;


namespace Project
{
	[Serializable]
	public class DifficultySettings
	{
		public DifficultyParameters easy = new DifficultyParameters();

		public DifficultyParameters normal = new DifficultyParameters();

		public DifficultyParameters hard = new DifficultyParameters();

		public DifficultyParameters GetParameters(DifficultyMode mode)
		{
			switch (mode)
			{
			case DifficultyMode.Easy:
				return easy;
			case DifficultyMode.Hard:
                    return hard;
			// Normal, and any mode value other than Easy or Hard, falls back to the normal
			// parameters.
			default:
				return normal;
			}
		}

		public DifficultyParameters[] GetParametersList()
		{
            return new DifficultyParameters[]{easy, normal, hard};
		}
	}
}
