/*
 * Drives the dialog that edits a Report's name, kind and .docx template. Show(report) must set
 * Item before the dialog opens, since every bound property reads and writes through it. On save,
 * the report is written through IStatisticsService with the company id and the current user name.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Windows.Input;
using Ellenia.Core.Gui;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Gui.Model;
using Ellenia.Shelter.Gui.View.Statistics;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Statistics;
using Microsoft.Win32;

namespace Ellenia.Shelter.Gui.Reports
{
	public class DefineReportViewModel : DialogModel<Report>
	{
		private IStatisticsService _statisticsService;

		public DefineReportViewModel()
			: base(new DefineReportView())
		{
			SelectFileCommand = new DelegateCommand(OnSelectFile);

			_statisticsService = ServiceLocator.GetService<IStatisticsService>();
		}

		/// <summary>
		/// An empty name or template, and a Kind of 0, are rejected before the base check runs.
		/// </summary>
		protected override bool OnValidate(int page)
		{
			Validate(() => Name, x => string.IsNullOrEmpty(x), "Nazwa raportu nie może być pusta");
			Validate(() => Kind, x => x == 0, "Wybierz rodzaj raportu");
			Validate(() => Template, x => string.IsNullOrEmpty(x), "Wybierz szablon raportu");

			return base.OnValidate(page);
		}

		protected override bool OnSaving()
		{
			_statisticsService.UpdateReport(Item, Global.CompanyId, PrincipalHelper.Identity.Name);

			return base.OnSaving();
		}

		public ICommand SelectFileCommand { get; private set; }

		public string Name
		{
			get { return Item.Name; }
			set { Item.Name = value; }
		}

		public string Template
		{
			get { return Item.Template; }
			// Unlike Name and Kind, this setter raises a change notification, so the view picks up
			// a template chosen through OnSelectFile.
			set
			{
				Item.Template = value;
				OnPropertyChanged(() => Template);
			}
		}

		public int Kind
		{
			get { return Item.Kind; }
			set { Item.Kind = value; }
		}

		public IDictionary<int, string> ReportKinds => Global.ReportKinds;

		private void OnSelectFile()
		{
			var dialog = new OpenFileDialog()
				             {
					             Filter = "Pliki szablonów (*.docx)|*.docx",
					             InitialDirectory = Folders.TemplatesPath
				             };
			// ShowDialog returns a nullable bool, and a null result counts as cancel. Only the
			// file name without folder or extension is kept.
			if (dialog.ShowDialog().GetValueOrDefault())
			{
				var result = new FileInfo(dialog.FileName);
				Template = Path.GetFileNameWithoutExtension(result.Name);
			}
		}

		public bool Show(Report report)
		{
			Item = report;
			return Show();
		}
	}
}
