/*
 * Edits a company in a dialog. Validation requires a name and allows an empty NIP but otherwise
 * requires ten characters once dashes and spaces are removed. On save, the name and address get
 * the settings' letter case before UpdateCompany is called with the current point and user.
 */
using System;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// Dialog with the data of a company (point): name, address, contacts and bank; saved through
	/// ICoreConfigurationService.UpdateCompany.
	/// </summary>
	public class CompanyUpdateViewModel : DialogModel<Company>
	{
		private readonly Func<CoreSettings> _getSettings;

		public CompanyUpdateViewModel(Company company, string title, Func<CoreSettings> getSettings)
			: base(new CompanyUpdateView())
		{
			_getSettings = getSettings;
			Title = title;
			Item = company;
		}

		public string Title { get; private set; }

		protected override bool OnValidate(int page)
		{
			Validate(() => Item.Name, x => string.IsNullOrWhiteSpace(x), "Podaj nazwę");
			// Dashes and spaces are stripped before counting: "123-456-78-90" gives 10 characters
			// and passes, while "123-456" gives 6 and fails.
			Validate(() => Item.Nip, x => !string.IsNullOrWhiteSpace(x) && x.Replace("-", "").Replace(" ", "").Length != 10, "NIP składa się z 10 cyfr");
			return base.OnValidate(page);
		}

		protected override bool OnSaving()
		{
			// Without a settings provider, settings is null, and TextCasing then leaves the text
			// as typed.
			var settings = _getSettings != null ? _getSettings() : null;
			// The name is trimmed before its case is applied; validation has already required a
			// name that is not blank.
			Item.Name = TextCasing.Apply(Item.Name.Trim(), settings);
			TextCasing.Apply(Item.Address, settings);
			try
			{
				ServiceLocator.GetService<ICoreConfigurationService>().UpdateCompany(Item, CurrentPoint.Id, CurrentPoint.User);
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można zapisać danych firmy", ex);
				// Returning false reports the save as failed after the message is shown.
				return false;
			}
			return base.OnSaving();
		}
	}
}
