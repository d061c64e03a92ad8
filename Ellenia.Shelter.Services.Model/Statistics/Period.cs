/*
 * Holds a From and To pair set by the constructor; it does not check their order or range.
 */
namespace Ellenia.Shelter.Services.Model.Statistics
{
	using System;

	public class Period
	{
		public Period(DateTime from, DateTime to)
		{
			this.From = from;
			this.To = to;
		}

		public DateTime From { get; set; }

		public DateTime To { get; set; }
	}
}
