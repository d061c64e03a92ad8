namespace Ellenia.Core.Gui.Reports
{
	/// <summary>
	/// A .docx document to merge; PageBreak starts it on a new page.
	/// </summary>
	public class DocData
	{
		public byte[] Bytes { get; set; }

		public bool PageBreak { get; set; }
	}
}
