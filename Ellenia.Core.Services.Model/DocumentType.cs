namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Kinds of stored documents (DocumentView.Type).
	/// </summary>
	public enum DocumentType
	{
		Other = 0,
		MS_WORD = 1
	}
}
