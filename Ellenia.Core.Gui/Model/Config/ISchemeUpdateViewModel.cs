namespace Ellenia.Core.Gui.Model.Config
{
	/// <summary>
	/// The dialog of a scheme of any kind.
	/// </summary>
	public interface ISchemeUpdateViewModel
	{
		/// <summary>
		/// Shows the dialog; true when the scheme was saved.
		/// </summary>
		bool Show();
	}
}
