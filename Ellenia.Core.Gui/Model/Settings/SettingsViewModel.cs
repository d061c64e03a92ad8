/*
 * Builds one row for each entry of ProgramSettings.All and pairs it with the stored setting of the
 * current point, or with a new Setting that holds the definition's default. Editing opens the
 * helper's dictionary for a dictionary setting and the setting dialog for any other kind. After a
 * save the helper is refreshed and the list reloaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Model.Config;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// The settings module: the settings of the program (ProgramSettings) in their groups with
	/// their values for the current point. A setting is changed in its dialog and saved through
	/// ISettingsService; a dictionary is edited by the program's ISettingsHelper.
	/// </summary>
	public class SettingsViewModel : ListViewModel<SettingItemViewModel>
	{
		private readonly ISettingsHelper _helper;

		public SettingsViewModel(ISettingsHelper helper)
		{
			_helper = helper;
			EditCommand = new DelegateCommand(OnEdit, IsSelectedItem);
		}

		public ICommand EditCommand { get; private set; }

		private static int CompanyId
		{
			get
			{
				var identity = PrincipalHelper.Identity;
				// Without a logged-in identity or company the id is 0.
				return identity != null && identity.Company != null ? identity.Company.Id : 0;
			}
		}

		protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
		{
			return mcBuilder
				.AddNewCommand(EditCommand, "Zmień", "Zmienia wybrane ustawienie albo otwiera wybrany słownik.", "539", "edit.png", Key.Return)
				.ToList();
		}

		protected override IList<SettingItemViewModel> BuildItems()
		{
			IList<Setting> stored;
			try
			{
				stored = ServiceLocator.GetService<ISettingsService>().GetAllSettings(CompanyId);
			}
			catch (Exception ex)
			{
				// A failed read still lists every setting, each with its default value.
				MessageBox.ShowError("Nie można odczytać ustawień programu.", ex);
				stored = new List<Setting>();
			}
			return ProgramSettings.All
				.Select(x => new SettingItemViewModel(x, stored.FirstOrDefault(s => s.Id == x.Id) ?? new Setting { Id = x.Id, IdCompany = CompanyId, Value = x.DefaultValue }))
				.ToList();
		}

		private void OnEdit()
		{
			var item = SelectedItem;
			bool saved;
			if (item.Definition.Kind == SettingKind.Dictionary)
				saved = _helper.ShowUpdate(item.Setting);
			else
				saved = new SettingUpdateViewModel(item.Definition, item.Setting).Show();
			// Nothing is refreshed when the edit was not saved.
			if (!saved)
				return;

			_helper.Refresh(item.Setting);
			// Refreshing replaces the items, so the index is kept to select the same row again
			// afterwards.
			var index = SelectedIndex;
			RefreshItems();
			SelectedIndex = index;
		}
	}
}
