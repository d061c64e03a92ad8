/*
 * Serializable sort column: a property name and direction, fixed at construction; only ascending
 * has a shortcut, so descending needs the constructor with false.
 */
using System;

namespace Ellenia.Core.Services.Model.Criteria
{
	/// <summary>
	/// Sort column of a data loader.
	/// </summary>
	[Serializable]
	public class Order
	{
		public Order(string propertyName, bool ascending)
		{
			PropertyName = propertyName;
			Ascending = ascending;
		}

		public string PropertyName { get; private set; }

		public bool Ascending { get; private set; }

		public static Order Asc(string propertyName)
		{
			return new Order(propertyName, true);
		}
	}
}
