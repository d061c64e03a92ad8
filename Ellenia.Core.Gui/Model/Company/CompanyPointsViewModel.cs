using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// The company's page of points: the companies of the database, listed, added and edited.
	/// </summary>
	public class CompanyPointsViewModel : ListViewModel<Company>
	{
		private const int Page = 1;
		private readonly CompanyViewModel _parent;
		private readonly Func<CoreSettings> _getSettings;
		private readonly ICompanyService _companyService;

		public CompanyPointsViewModel(CompanyViewModel parent, Func<CoreSettings> getSettings)
		{
			_parent = parent;
			_getSettings = getSettings;
			_companyService = ServiceLocator.GetService<ICompanyService>();
			EditCommand = new DelegateCommand(OnEditPoint, () => IsSelectedItem() && Thread.CurrentPrincipal.IsInRole("515"));
		}

		/// <summary>
		/// Edits the selected point (also on a double click in the list).
		/// </summary>
		public ICommand EditCommand { get; private set; }

		protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
		{
			Func<bool> visible = () => _parent.IsActive(Page);
			return mcBuilder
				.AddNewCommand(new DelegateCommand(OnAddPoint), "Dodaj", "Dodaj nowy oddział (schronisko)", "515", "add.png", Key.Insert, visible)
				.AddNewCommand(EditCommand, "Edytuj", "Zmień dane wybranego oddziału", "515", "edit.png", Key.Return, visible)
				.ToList();
		}

		public override void RefreshCommandsState()
		{
			base.RefreshCommandsState();
			// The company module shows these commands among its own.
			_parent.RefreshCommandsState();
		}

		protected override IList<Company> BuildItems()
		{
			return _companyService.GetCompanies();
		}

		/// <summary>
		/// Reads the points anew and selects the first.
		/// </summary>
		public void Refresh()
		{
			RefreshItems();
			SelectedItem = Items.FirstOrDefault();
		}

		private void OnAddPoint()
		{
			var current = PrincipalHelper.Identity != null ? PrincipalHelper.Identity.Company : null;
			var point = new Company { Type = current != null ? current.Type : (int)CompanyType.Shelter };
			if (new CompanyUpdateViewModel(point, "Nowy oddział", _getSettings).Show())
				Modified(point);
		}

		private void OnEditPoint()
		{
			// A fresh copy: the dialog edits it, so a cancelled edit leaves the list as it was.
			var point = _companyService.GetCompany(SelectedItem.Id, false);
			if (new CompanyUpdateViewModel(point, "Dane oddziału", _getSettings).Show())
				Modified(point);
		}

		private void Modified(Company point)
		{
			RefreshItems();
			SelectedItem = Items.FirstOrDefault(x => x.Id == point.Id) ?? Items.FirstOrDefault();
			_parent.PointsModified();
		}
	}
}
