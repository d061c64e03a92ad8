/*
 * Caches each setting on its first access by id and notes the value read then. Set changes only
 * the cached Setting; Save sends to the service just the rows whose value differs from the noted
 * one and then notes the new value, so a second Save with no changes sends nothing.
 */
using System.Collections.Generic;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model.Main
{
	/// <summary>
	/// Settings rows of one company (0: the global ones) read for a dialog and saved back, each
	/// changed row once.
	/// </summary>
	internal class SettingsEditor
	{
		private readonly ISettingsService _service = ServiceLocator.GetService<ISettingsService>();
		private readonly int _idCompany;
		private readonly Dictionary<int, Setting> _settings = new Dictionary<int, Setting>();
		private readonly Dictionary<int, string> _read = new Dictionary<int, string>();

		public SettingsEditor(int idCompany)
		{
			_idCompany = idCompany;
		}

		public Setting this[int id]
		{
			get
			{
				Setting setting;
				if (!_settings.TryGetValue(id, out setting))
				{
					setting = _service.GetSetting(id, _idCompany);
					_settings[id] = setting;
					_read[id] = setting.Value;
				}
				return setting;
			}
		}

		public void Set(int id, string value)
		{
			this[id].Value = value;
		}

		public void Set(int id, bool value)
		{
			// Booleans are kept as "1" and "0".
			Set(id, value ? "1" : "0");
		}

		public void Set(int id, int value)
		{
			Set(id, value.ToString());
		}

		public void Save()
		{
			// The user name is null when no identity is set.
			var user = PrincipalHelper.Identity?.Name;
			foreach (var setting in _settings.Values)
			{
				// Setting a value back to what was read sends nothing.
				if (setting.Value == _read[setting.Id])
					continue;

				_service.UpdateSetting(setting, _idCompany, user);
				_read[setting.Id] = setting.Value;
			}
		}
	}
}
