using System;

namespace Ellenia.Core.Services.Model.Config
{
	/// <summary>
	/// A stored document, e.g. a signed contract in "docx".
	/// </summary>
	[Serializable]
	public class Document
	{
		public int Id { get; set; }

		public string Title { get; set; }

		public string Type { get; set; }

		public byte[] Data { get; set; }
	}
}
