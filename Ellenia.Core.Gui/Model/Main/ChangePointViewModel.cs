/*
 * Loads the companies the logged-in user may work in and preselects the current one; validation
 * requires that one be chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View.Main;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model.Main
{
	/// <summary>
	/// Chooses another company (point) of the logged-in user to work in.
	/// </summary>
	public class ChangePointViewModel : DialogModel
	{
		/// <summary>
		/// The list starts empty so that its binding has a value if loading fails.
		/// </summary>
		private IList<Company> _companies = new List<Company>();
		private Company _company;

		public ChangePointViewModel() : base(new ChangePointView())
		{
		}

		public IList<Company> Companies
		{
			get { return _companies; }
			private set { SetProperty(ref _companies, value, () => Companies); }
		}

		/// <summary>
		/// The chosen company.
		/// </summary>
		public Company Company
		{
			get { return _company; }
			set { SetProperty(ref _company, value, () => Company); }
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			var identity = PrincipalHelper.Identity;
			try
			{
				// Without a logged-in identity, the companies of user id 0 are requested.
				Companies = ServiceLocator.GetService<IMaintenanceService>().GetUserCompanies(identity?.Id ?? 0);
				// Company is null when the current company is missing from the list or no one is
				// logged in, so the user must then pick one.
				Company = Companies.FirstOrDefault(x => x.Id == identity?.Company?.Id);
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można odczytać punktów użytkownika", ex);
			}
		}

		protected override bool OnValidate(int page)
		{
			Validate(() => Company, x => x == null, "Wybierz punkt.");
			return base.OnValidate(page);
		}
	}
}
