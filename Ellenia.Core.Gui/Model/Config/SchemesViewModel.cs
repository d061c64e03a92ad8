/*
 * Lists the schemes of one kind for the company of the current identity, and lets the user add,
 * copy, edit and delete them. The kinds come from the ISchemeHelper given to the constructor,
 * which also makes new schemes and the dialogs that edit them. Choosing another kind in
 * SelectedType reads the list again through BuildItems. Every action ends with RefreshItems, so
 * the list follows what the service saved or deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Model.Config;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// The schemes module: the kinds of schemes the program has (ISchemeHelper.SchemeTypes) and
	/// the schemes of the chosen kind, which are added, copied, edited in the program's dialogs
	/// and deleted.
	/// </summary>
	public class SchemesViewModel : ListViewModel<Scheme>
	{
		private readonly ISchemeHelper _helper;
		private SchemaTypeViewModel _selectedType;

		public SchemesViewModel(ISchemeHelper helper)
		{
			_helper = helper;
			SchemeTypes = helper.SchemeTypes;
			// The field is set directly, not through the property, so the constructor reads no
			// list. With no kinds it stays null; Add and Copy are then disabled and BuildItems
			// returns an empty list.
			_selectedType = SchemeTypes.FirstOrDefault();
			AddCommand = new DelegateCommand(OnAdd, () => SelectedType != null && SelectedType.CanAdd);
			// Copying needs both a scheme that allows copies and a kind whose schemes may be
			// added.
			DuplicateCommand = new DelegateCommand(OnDuplicate, () => SelectedItem != null && SelectedItem.CanDuplicate && SelectedType != null && SelectedType.CanAdd);
			EditCommand = new DelegateCommand(OnEdit, IsSelectedItem);
			DeleteCommand = new DelegateCommand(OnDelete, IsSelectedItem);
		}

		public IList<SchemaTypeViewModel> SchemeTypes { get; private set; }

		/// <summary>
		/// The kind whose schemes are listed.
		/// </summary>
		public SchemaTypeViewModel SelectedType
		{
			get { return _selectedType; }
			set
			{
				// The list is reread only when SetProperty reports a change, so choosing the same
				// kind again reads nothing.
				if (SetProperty(ref _selectedType, value, () => SelectedType))
					RefreshItems();
			}
		}

		public ICommand AddCommand { get; private set; }

		public ICommand DuplicateCommand { get; private set; }

		public ICommand EditCommand { get; private set; }

		public ICommand DeleteCommand { get; private set; }

		private static int CompanyId
		{
			get
			{
				var identity = PrincipalHelper.Identity;
				// With no identity, or an identity without a company, the id is 0, and the service
				// is asked for company 0.
				return identity != null && identity.Company != null ? identity.Company.Id : 0;
			}
		}

		protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
		{
			return mcBuilder
				.AddNewCommand(AddCommand, "Dodaj", "Dodaje nowy schemat wybranego rodzaju.", "529", "add.png", Key.Insert)
				.AddNewCommand(DuplicateCommand, "Kopiuj", "Dodaje nowy schemat na wzór wybranego.", "529", "add_again.png", Key.F3)
				.AddNewCommand(EditCommand, "Edytuj", "Zmienia wybrany schemat.", "529", "edit.png", Key.Return)
				.AddNewCommand(DeleteCommand, "Usuń", "Usuwa wybrany schemat.", "529", "delete.png", Key.Delete)
				.ToList();
		}

		protected override IList<Scheme> BuildItems()
		{
			if (SelectedType == null)
				return new List<Scheme>();
			try
			{
				// A failed read is shown to the user and leaves an empty list instead of passing
				// the exception on.
				return ServiceLocator.GetService<ISchemeService>().GetSchemes(SelectedType.Type, CompanyId);
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można odczytać schematów.", ex);
				return new List<Scheme>();
			}
		}

		private void OnAdd()
		{
			var scheme = _helper.CreateScheme(SelectedType.Type);
			if (scheme == null)
			{
				MessageBox.ShowMessage("Nie można dodać schematu tego rodzaju.", true);
				return;
			}
			// A new scheme belongs to the same company the list is read for.
			scheme.IdCompany = CompanyId;
			ShowModel(scheme, false);
		}

		private void OnDuplicate()
		{
			ShowModel(SelectedItem, true);
		}

		private void OnEdit()
		{
			ShowModel(SelectedItem, false);
		}

		/// <summary>
		/// The list is read anew after the dialog, which may have changed the scheme in it even
		/// when cancelled.
		/// </summary>
		private void ShowModel(Scheme scheme, bool duplicate)
		{
			var model = _helper.CreateModel(scheme, duplicate);
			if (model == null)
			{
				MessageBox.ShowMessage("Schematów tego rodzaju nie można edytować.", true);
				return;
			}
			model.Show();
			RefreshItems();
		}

		private void OnDelete()
		{
			var scheme = SelectedItem;
			// A default scheme is refused before the user is asked anything.
			if (scheme.IsDefault)
			{
				MessageBox.ShowMessage("Nie można usunąć schematu domyślnego. Wskaż najpierw inny schemat domyślny.", true);
				return;
			}
			if (!MessageBox.ShowQuestion(string.Format("Czy na pewno usunąć schemat \"{0}\"?\nSchematu użytego w dokumentach nie usuwaj, tylko oznacz go jako nieaktywny.", scheme.Name), true, true))
				return;
			try
			{
				var identity = PrincipalHelper.Identity;
				ServiceLocator.GetService<ISchemeService>().DeleteScheme(scheme.Id, CompanyId, identity != null ? identity.Name : null);
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można usunąć schematu.", ex);
			}
			// The list is reread even after a failed delete, so it shows what the service holds.
			RefreshItems();
		}
	}
}
