/*
 * After a confirmation, OnSaving can back the database up to the backups folder and then archives
 * the data, both under one wait cursor. The backup runs first, so if it throws, the catch skips
 * the archiving.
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
	/// Moves the documents and pictures of released animals into the archive database, after a
	/// backup when asked.
	/// </summary>
	public class DatabaseArchiveViewModel : DialogModel
	{
		/// <summary>
		/// The backup is on by default.
		/// </summary>
		private bool _backupFirst = true;

		public DatabaseArchiveViewModel() : base(new DatabaseArchiveView())
		{
			SaveText = "Archiwizuj";
		}

		public bool BackupFirst
		{
			get { return _backupFirst; }
			set { SetProperty(ref _backupFirst, value, () => BackupFirst); }
		}

		protected override bool OnSaving()
		{
			// Declining returns false, so the base saving step is skipped.
			if (!MessageBox.ShowQuestion("Dokumenty i zdjęcia zwierząt wydanych ze schroniska zostaną przeniesione do archiwum.\nCzy na pewno chcesz zarchiwizować dane?", View))
				return false;

			try
			{
				var identity = PrincipalHelper.Identity;
				var service = ServiceLocator.GetService<IMaintenanceService>();
				using (new OverrideCursor(Cursors.Wait))
				{
					if (BackupFirst)
						service.BackupData(true, Folders.BackupsPath, Folders.DefaultBackupsPath);
					// The logged-in company id, or 0 when there is none, and the user name are
					// passed.
					service.ArchiveData(identity?.Company?.Id ?? 0, identity?.Name);
				}

				MessageBox.ShowMessage("Dane zostały zarchiwizowane.");
				return base.OnSaving();
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można zarchiwizować danych", ex, View);
				return false;
			}
		}
	}
}
