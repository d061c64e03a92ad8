/*
 * OnSaving asks the maintenance service to rebuild the indexes under a wait cursor, passing the
 * logged-in company id (0 if none) and the user name, then reports success. A failure is shown and
 * returns false.
 */
using System;
using System.Windows.Input;
using Ellenia.Core.Gui.Helpers;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.View.Main;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model.Main
{
	/// <summary>
	/// Rebuilds the indexes of the database's tables, which speeds up a database in long use.
	/// </summary>
	public class DatabaseRebuildIndexesViewModel : DialogModel
	{
		public DatabaseRebuildIndexesViewModel() : base(new DatabaseRebuildIndexesView())
		{
			SaveText = "Przebuduj";
		}

		protected override bool OnSaving()
		{
			try
			{
				var identity = PrincipalHelper.Identity;
				using (new OverrideCursor(Cursors.Wait))
					ServiceLocator.GetService<IMaintenanceService>().RebuildIndexes(identity?.Company?.Id ?? 0, identity?.Name);

				MessageBox.ShowMessage("Indeksy bazy danych zostały przebudowane.");
				return base.OnSaving();
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można przebudować indeksów bazy danych", ex, View);
				return false;
			}
		}
	}
}
