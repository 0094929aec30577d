namespace Project.Managers
{
	public static class ArrayExtensions
	{
		/// <summary>
		/// Shuffles the array in place: walks from the last slot down, swapping each slot with a
		/// random earlier or same slot.
		/// </summary>
		public static void Shuffle<T>(this T[] array)
		{
			System.Random rng = new System.Random();
			int n = array.Length;
			while (n > 1)
			{
				int k = rng.Next(n);
				--n;
				T value = array[n];
				array[n] = array[k];
				array[k] = value;
			}
		}
	}
}
