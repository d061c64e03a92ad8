/*
 * Receipt line with a unit, quantity and price, linked to a receipt and a store item. Their
 * setters record a non-null value's Id in a private field.
 */
namespace Ellenia.Shelter.Services.Model.Stores
{
	using System;

	[Serializable]
	public class ReceiptItem
	{
		private int _idReceipt;
		private Receipt _receipt;
		private int _idStoreItem;
		private StoreItem _storeItem;

		public ReceiptItem()
		{
			// Defaults the quantity to one, including for the receipt constructor, which chains
			// here.
			Quantity = 1m;
		}

		public ReceiptItem(Receipt receipt) : this()
		{
			this.Receipt = receipt;
		}

		public int Id { get; set; }

		public Receipt Receipt
		{
			get { return _receipt; }
			set
			{
				_receipt = value;
				if (value != null) _idReceipt = value.Id;
			}
		}

		public StoreItem StoreItem
		{
			get { return _storeItem; }
			set
			{
				_storeItem = value;
				if (value != null) _idStoreItem = value.Id;
			}
		}

		public int Unit { get; set; }

		public decimal Quantity { get; set; }

		public decimal Price { get; set; }
	}
}
