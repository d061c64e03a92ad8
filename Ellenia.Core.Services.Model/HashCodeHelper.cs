namespace Ellenia.Core.Services.Model
{
	public static class HashCodeHelper
	{
		/// <summary>
		/// Combines the hashes of a composite key.
		/// </summary>
		public static int Get(params object[] values)
		{
			unchecked
			{
				var hash = 17;
				foreach (var value in values)
					hash = hash * 31 + (value != null ? value.GetHashCode() : 0);
				return hash;
			}
		}
	}
}
