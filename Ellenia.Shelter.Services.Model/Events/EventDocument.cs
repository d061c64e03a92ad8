/*
 * Link between an event and a document. Equality and the hash both use the pair of ids, so the
 * same pair counts only once in a hashed set.
 */
namespace Ellenia.Shelter.Services.Model.Events
{
	using System;
	using Core.Services.Model;

	[Serializable]
	public class EventDocument
	{
		public int IdDocument { get; set; }

		public int IdEvent { get; set; }

		#region Override
		public override bool Equals(object obj)
		{
			var entity = obj as EventDocument;
			return entity != null && entity.IdEvent == this.IdEvent && entity.IdDocument == this.IdDocument;
		}

		public override int GetHashCode()
		{
			return HashCodeHelper.Get(IdEvent, IdDocument);
		}

		#endregion
	}
}
