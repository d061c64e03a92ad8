using System;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// A document attached to an event, without its data.
	/// </summary>
	[Serializable]
	public class DocumentView
	{
		public int IdDocument { get; set; }

		public int IdEvent { get; set; }

		public string Type { get; set; }

		public string Title { get; set; }
	}
}
