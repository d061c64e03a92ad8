/*
 * Date helpers that compare Ticks. Because the result is rebuilt from ticks, its Kind is always
 * Unspecified.
 */
namespace Ellenia.Shelter.Services.Model.Statistics
{
	using System;

	public static class Utils
	{
		public static DateTime Max(DateTime d1, DateTime d2)
		{
			return new DateTime(Math.Max(d1.Ticks, d2.Ticks));
		}

		public static DateTime Min(DateTime d1, DateTime d2)
		{
			return new DateTime(Math.Min(d1.Ticks, d2.Ticks));
		}
	}
}
