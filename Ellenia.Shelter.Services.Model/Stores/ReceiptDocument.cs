/*
 * Link between a receipt and a document. Equals and GetHashCode both use the pair of ids, so
 * duplicate pairs collapse in hashed collections.
 */
namespace Ellenia.Shelter.Services.Model.Stores
{
	using System;
	using Core.Services.Model;

	[Serializable]
	public class ReceiptDocument
	{
		public int IdDocument { get; set; }

		public int IdReceipt { get; set; }

		public override bool Equals(object obj)
		{
			var entity = obj as ReceiptDocument;
			return entity != null && entity.IdReceipt == this.IdReceipt && entity.IdDocument == this.IdDocument;
		}

		public override int GetHashCode()
		{
			return HashCodeHelper.Get(IdReceipt, IdDocument);
		}
	}
}
