/*
 * Edits one setting's value through the input its definition's kind selects: Flag for a flag, Text
 * for a text or a number, Choice for a choice. All three fields start from the stored value. On
 * saving, only the field that matches the kind is written into the Setting. That Setting goes to
 * ISettingsService.UpdateSetting with the current company id (0 with no identity or company) and
 * user name. A service failure shows an error and returns false.
 */
using System;
using System.Collections.Generic;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// Dialog with one setting: a flag ticked, a text or number typed, or one of its choices;
	/// saved for the current point through ISettingsService.UpdateSetting.
	/// </summary>
	public class SettingUpdateViewModel : DialogModel<Setting>
	{
		private bool _flag;
		private string _text;
		private string _choice;

		public SettingUpdateViewModel(SettingDefinition definition, Setting setting)
			: base(new SettingUpdateView())
		{
			Definition = definition;
			Item = setting;
			// A value of "1" or "true" in any case starts ticked; any other value, null included,
			// starts unticked.
			_flag = SettingDefinition.IsSet(setting.Value);
			_text = setting.Value;
			_choice = setting.Value;
		}

		public SettingDefinition Definition { get; private set; }

		public string Name
		{
			get { return Definition.Name; }
		}

		public bool IsFlag
		{
			get { return Definition.Kind == SettingKind.Flag; }
		}

		public bool IsText
		{
			// Number uses the same text input as Text; the two differ only in the check in
			// OnValidate and the trimming on save.
			get { return Definition.Kind == SettingKind.Text || Definition.Kind == SettingKind.Number; }
		}

		public bool IsChoice
		{
			get { return Definition.Kind == SettingKind.Choice; }
		}

		public IList<KeyValuePair<string, string>> Choices
		{
			get { return Definition.Choices; }
		}

		public bool Flag
		{
			get { return _flag; }
			set { SetProperty(ref _flag, value, () => Flag); }
		}

		public string Text
		{
			get { return _text; }
			set { SetProperty(ref _text, value, () => Text); }
		}

		/// <summary>
		/// The stored value of the chosen choice.
		/// </summary>
		public string Choice
		{
			get { return _choice; }
			set { SetProperty(ref _choice, value, () => Choice); }
		}

		protected override bool OnValidate(int page)
		{
			int number;
			if (Definition.Kind == SettingKind.Number)
				Validate(() => Text, x => !int.TryParse((x ?? "").Trim(), out number) || number < 0, "Podaj liczbę całkowitą nieujemną");
			if (IsChoice)
				Validate(() => Choice, x => x == null, "Wybierz wartość z listy");
			return base.OnValidate(page);
		}

		protected override bool OnSaving()
		{
			switch (Definition.Kind)
			{
				case SettingKind.Flag:
					// A flag is always stored as "1" or "0", so a value read as "true" is saved
					// back as "1".
					Item.Value = Flag ? "1" : "0";
					break;
				case SettingKind.Choice:
					Item.Value = Choice;
					break;
				case SettingKind.Number:
					// Trimmed so the stored number has no surrounding spaces, matching what the
					// validation parsed.
					Item.Value = Text.Trim();
					break;
				default:
					// A text setting is stored exactly as typed, without trimming.
					Item.Value = Text;
					break;
			}

			var identity = PrincipalHelper.Identity;
			var companyId = identity != null && identity.Company != null ? identity.Company.Id : 0;
			try
			{
				ServiceLocator.GetService<ISettingsService>().UpdateSetting(Item, companyId, identity != null ? identity.Name : null);
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można zapisać ustawienia.", ex);
				return false;
			}
			return base.OnSaving();
		}
	}
}
