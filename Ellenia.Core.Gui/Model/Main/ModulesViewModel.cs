using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Ellenia.Core.Gui.Model.Base;
using MessageBox = Ellenia.Core.Gui.Model.Base.MessageBox;

namespace Ellenia.Core.Gui.Model.Main
{
	/// <summary>
	/// The modules of the main window after login: those the user may open, the current module and
	/// its current option, whose screen is activated when chosen.
	/// </summary>
	public class ModulesViewModel : ViewModel, IModulesViewModel
	{
		private readonly IModulesProvider _provider;
		private IList<Module> _modules = new List<Module>();
		private Module _currentModule;
		private bool _isVisible;
		private bool _minTabMode;
		private bool _emergencyMode;
		private bool _selecting;
		private Option _activeOption;

		public ModulesViewModel(IModulesProvider provider)
		{
			_provider = provider;
		}

		public bool IsVisible
		{
			get { return _isVisible; }
			set { SetProperty(ref _isVisible, value, () => IsVisible); }
		}

		/// <summary>
		/// Modules shown by their icons only.
		/// </summary>
		public bool MinTabMode
		{
			get { return _minTabMode; }
			private set { SetProperty(ref _minTabMode, value, () => MinTabMode); }
		}

		/// <summary>
		/// The service account is logged in and only the emergency modules are offered.
		/// </summary>
		public bool EmergencyMode
		{
			get { return _emergencyMode; }
			private set { SetProperty(ref _emergencyMode, value, () => EmergencyMode); }
		}

		public IList<Module> Modules
		{
			get { return _modules; }
			private set { SetProperty(ref _modules, value, () => Modules); }
		}

		/// <summary>
		/// Choosing a module opens its current option, at first its first allowed one.
		/// </summary>
		public Module CurrentModule
		{
			get { return _currentModule; }
			set
			{
				// The option is chosen before the module is shown, so that its screen opens once.
				if (value != null && value.CurrentOption == null)
					value.CurrentOption = value.AllowedOptions.FirstOrDefault();

				if (SetProperty(ref _currentModule, value, () => CurrentModule) && value != null && !_selecting)
					Activate(value.CurrentOption, false);
			}
		}

		public void SetEmergencyMode(bool minTabMode)
		{
			SetMode(_provider.GetEmergencyModules, minTabMode, true);
		}

		public void SetStandardMode(bool minTabMode)
		{
			SetMode(_provider.GetStandardModules, minTabMode, false);
		}

		public T ShowModule<T>(Action<T> init) where T : ModuleViewModel
		{
			foreach (var module in Modules)
			{
				var option = module.AllowedOptions.FirstOrDefault(x => x.Model is T);
				if (option == null)
					continue;

				var model = (T)option.Model;
				// The screen is prepared before it is activated, so that it loads what init asked for.
				init?.Invoke(model);

				_selecting = true;
				try
				{
					CurrentModule = module;
					module.CurrentOption = option;
				}
				finally
				{
					_selecting = false;
				}

				Activate(option, true);
				return model;
			}

			return null;
		}

		/// <summary>
		/// Builds the modules for the principal now set; the login runs it off the window's thread,
		/// so the work is passed to the window's thread, where the principal was set and the
		/// screens are bound.
		/// </summary>
		private void SetMode(Func<IList<Module>> getModules, bool minTabMode, bool emergency)
		{
			var dispatcher = Application.Current?.Dispatcher;
			if (dispatcher != null && !dispatcher.CheckAccess())
			{
				dispatcher.Invoke(() => SetMode(getModules, minTabMode, emergency));
				return;
			}

			foreach (var module in Modules)
				module.PropertyChanged -= OnModulePropertyChanged;

			var modules = new List<Module>();
			foreach (var module in getModules())
			{
				if (module.IsSeparator)
				{
					// A separator only between two shown modules.
					if (modules.Any() && !modules.Last().IsSeparator)
						modules.Add(module);
				}
				else if (module.ApplyPermissions())
				{
					modules.Add(module);
				}
			}
			if (modules.Any() && modules.Last().IsSeparator)
				modules.RemoveAt(modules.Count - 1);

			foreach (var module in modules)
				module.PropertyChanged += OnModulePropertyChanged;

			MinTabMode = minTabMode;
			EmergencyMode = emergency;
			_currentModule = null;
			_activeOption = null;
			Modules = modules;
			CurrentModule = modules.FirstOrDefault(x => !x.IsSeparator);
		}

		private void OnModulePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var module = (Module)sender;
			if (e.PropertyName == nameof(Module.CurrentOption) && module == CurrentModule && module.CurrentOption != null && !_selecting)
				Activate(module.CurrentOption, false);
		}

		/// <summary>
		/// Activates the option's screen unless it is the one already shown; force activates it
		/// again, e.g. after ShowModule prepared it.
		/// </summary>
		private void Activate(Option option, bool force)
		{
			if (option == null || (option == _activeOption && !force))
				return;

			_activeOption = option;
			try
			{
				option.Model.Activate();
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można wyświetlić modułu " + option.Caption, ex);
			}
		}
	}
}
