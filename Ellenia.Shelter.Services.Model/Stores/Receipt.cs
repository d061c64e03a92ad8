/*
 * Store receipt with header data, a total and a list of ReceiptItem lines that the constructor
 * starts empty. Setting Schema copies a non-null scheme's Id into IdSchema. Total is stored as
 * given rather than computed from the items.
 */
namespace Ellenia.Shelter.Services.Model.Stores
{
	using System;
	using System.Collections.Generic;
	using Ellenia.Core.Services.Model;
	using Ellenia.Core.Services.Model.Config;

	[Serializable]
	public class Receipt
	{
		public Core.Services.Model.Config.Scheme _schema;

		public Receipt()
		{
			Items = new List<ReceiptItem>();
		}

		public int Id { get; set; }

		public int IdCompany { get; set; }

		public int IdStore { get; set; }

		public int IdUser { get; set; }

		public int IdSchema { get; set; }

		public Core.Services.Model.Config.Scheme Schema
		{
			get { return _schema; }
			set
			{
				_schema = value;
				if (value != null) IdSchema = value.Id;
			}
		}

		public int Type { get; set; }

		public Number Number { get; set; }

		public DateTime Date { get; set; }

		public DateTime? Time { get; set; }

		public string ExternalNo { get; set; }

		public string Description { get; set; }

		public decimal Total { get; set; }

		public IList<ReceiptItem> Items { get; set; }

		#region Metody
		/// <summary>
		/// Returns an item linked to this receipt with quantity 1. The item is not added to Items,
		/// so callers must add it.
		/// </summary>
		public ReceiptItem NewItem()
		{
			return new ReceiptItem(this);
		}

		#endregion
	}
}
