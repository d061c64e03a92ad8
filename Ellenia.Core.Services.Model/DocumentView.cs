using System;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// A document attached to an event, without its data; Type is the kind of file (1: Word).
	/// </summary>
	[Serializable]
	public class DocumentView
	{
		public int IdDocument { get; set; }

		public int IdEvent { get; set; }

		public int Type { get; set; }

		public string Title { get; set; }

		/// <summary>
		/// A row is known by its event and document.
		/// </summary>
		public override bool Equals(object obj)
		{
			var view = obj as DocumentView;
			return view != null && view.IdEvent == IdEvent && view.IdDocument == IdDocument;
		}

		public override int GetHashCode()
		{
			return HashCodeHelper.Get(IdEvent, IdDocument);
		}
	}
}
