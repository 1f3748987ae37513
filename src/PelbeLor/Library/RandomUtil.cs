using System.Collections.Generic;

namespace PelbeLor.Library
{
	public static class RandomUtil<T>
	{
		/// <summary>
		/// Draws one value; each comes with the chance weight / total of the weights.
		/// </summary>
		public static T GenerateProbResult(List<KeyValuePair<T, int>> list)
		{
			int total = 0;
			foreach (KeyValuePair<T, int> pair in list)
			{
				total += pair.Value;
			}

			int draw = UnityEngine.Random.Range(0, total);
			foreach (KeyValuePair<T, int> pair in list)
			{
				if (draw < pair.Value)
				{
					return pair.Key;
				}
				draw -= pair.Value;
			}
			return default(T);
		}
	}
}
