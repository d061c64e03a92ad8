using System.Collections.Generic;
using Ellenia.Core.Services.Model.Config;

namespace Ellenia.Core.Gui.Model.Config
{
	/// <summary>
	/// What the program tells the schemes module of its kinds of schemes: which there are, a new
	/// scheme of a kind, and the dialog that edits a scheme.
	/// </summary>
	public interface ISchemeHelper
	{
		/// <summary>
		/// The dialog of the scheme (of a copy of it when duplicate is set); null for a kind with
		/// no dialog.
		/// </summary>
		ISchemeUpdateViewModel CreateModel<T>(T item, bool duplicate) where T : Scheme;

		/// <summary>
		/// A new scheme of the kind (Scheme.Type); null for an unknown kind.
		/// </summary>
		Scheme CreateScheme(int type);

		/// <summary>
		/// The kinds of schemes, in the order the module lists them.
		/// </summary>
		IList<SchemaTypeViewModel> SchemeTypes { get; }
	}
}
