using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Ellenia.Core.Gui.Helpers;
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;
using MessageBox = Ellenia.Core.Gui.Model.Base.MessageBox;

namespace Ellenia.Core.Gui.Reports
{
	/// <summary>
	/// Builds printouts: the codes are gathered, templates filled with them (ReportGenerator) and
	/// the documents opened with the system's program for Word files, to view or print.
	/// </summary>
	public class ReportViewer
	{
		private readonly Dictionary<string, object> _plainCodes = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		private readonly List<DataTable> _tableCodes = new List<DataTable>();
		private readonly List<Output> _outputs = new List<Output>();

		/// <summary>
		/// Starts with the global codes of the logged-in user and his company.
		/// </summary>
		public ReportViewer()
		{
			AddPlainCodes(new GlobalCodes().GetItemCodes(PrincipalHelper.Identity));
		}

		/// <summary>
		/// Builds the printout with the wait cursor and shows what it generated; a failure is shown
		/// to the user.
		/// </summary>
		public static void DoPrintout(Action<ReportViewer> build, Window owner = null)
		{
			DoPrintout(null, build, owner);
		}

		/// <summary>
		/// Asks the question first (none when null); print sends the documents straight to the
		/// printer instead of opening them.
		/// </summary>
		public static void DoPrintout(string question, Action<ReportViewer> build, Window owner = null, bool print = false)
		{
			if (question != null && !MessageBox.ShowQuestion(question, owner))
				return;

			try
			{
				var viewer = new ReportViewer();
				using (new OverrideCursor(Cursors.Wait))
					build(viewer);
				viewer.Show(print, true);
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie udało się przygotować wydruku", ex, owner);
			}
		}

		/// <summary>
		/// Codes by their full names (Codes.GetItemCodes); a later code of the same name wins. The
		/// criterion description, when given, is the global code of the printed list's filter.
		/// </summary>
		public ReportViewer AddPlainCodes(IDictionary<string, object> codes, string criterionDescription = null)
		{
			if (codes != null)
				foreach (var code in codes)
					_plainCodes[code.Key] = code.Value;
			SetCriterion(criterionDescription);
			return this;
		}

		/// <summary>
		/// A table of codes (Codes.GetTableCodes) whose rows fill the template's table row.
		/// </summary>
		public ReportViewer AddTableCodes(DataTable codes, string criterionDescription = null)
		{
			if (codes != null)
				_tableCodes.Add(codes);
			SetCriterion(criterionDescription);
			return this;
		}

		private void SetCriterion(string criterionDescription)
		{
			if (criterionDescription != null)
				_plainCodes[GlobalCodes.CriterionCode] = criterionDescription;
		}

		/// <summary>
		/// Fills the template of that name (from Folders.TemplatesPath) with the codes gathered so
		/// far; the document is shown by Show.
		/// </summary>
		public ReportViewer Generate(string templateName)
		{
			_outputs.Add(new Output(templateName, ReportGenerator.DOCX, Fill(templateName)));
			return this;
		}

		/// <summary>
		/// Fills each checked template and adds the document to documents, to be stored with the
		/// operation; the printout holds as many copies as the template asks for.
		/// </summary>
		public ReportViewer Generate(IList<Template> templates, IList<Document> documents)
		{
			foreach (var template in templates.Where(x => x != null && x.IsChecked))
			{
				var data = Fill(template.Name);
				documents.Add(new Document { Title = template.Name, Type = ReportGenerator.DOCX, Data = data });

				var copies = Enumerable.Range(0, Math.Max(1, template.Copies)).Select(x => new DocData { Bytes = data, PageBreak = true }).ToList();
				_outputs.Add(new Output(template.Name, ReportGenerator.DOCX, copies.Count > 1 ? ReportGenerator.Merge(copies) : data));
			}
			return this;
		}

		/// <summary>
		/// The document generated from the template, filled now when it was not generated.
		/// </summary>
		public byte[] GetData(string template)
		{
			var output = _outputs.LastOrDefault(x => x.Title == template);
			return output != null ? output.Data : Fill(template);
		}

		/// <summary>
		/// A document made before (e.g. one stored with an operation) to show; type is its
		/// extension.
		/// </summary>
		public ReportViewer File(string title, string type, byte[] data)
		{
			_outputs.Add(new Output(title, type, data));
			return this;
		}

		/// <summary>
		/// An empty document for the user to write.
		/// </summary>
		public ReportViewer NewFile()
		{
			_outputs.Add(new Output("Nowy dokument", ReportGenerator.DOCX, ReportGenerator.CreateEmpty()));
			return this;
		}

		/// <summary>
		/// Opens (or prints) each document: written to the temporary folder when temporary, to the
		/// user's exports folder under its title otherwise.
		/// </summary>
		public void Show(bool print, bool temporary)
		{
			foreach (var output in _outputs)
			{
				var file = temporary
					? Path.Combine(Folders.TemporaryPath, $"{FileName(output.Title)} {DateTime.Now:yyyyMMdd-HHmmss-fff}.{output.Type}")
					: Path.Combine(Folders.ExportsPath, $"{FileName(output.Title)}.{output.Type}");
				System.IO.File.WriteAllBytes(file, output.Data);
				Open(file, print);
			}
		}

		/// <summary>
		/// Opens (or prints) the file: a copy of it in the temporary folder when temporary, the
		/// file itself otherwise (e.g. a template to edit).
		/// </summary>
		public void Show(string file, bool print, bool temporary)
		{
			if (temporary)
			{
				var copy = Path.Combine(Folders.TemporaryPath, $"{Path.GetFileNameWithoutExtension(file)} {DateTime.Now:yyyyMMdd-HHmmss-fff}{Path.GetExtension(file)}");
				System.IO.File.Copy(file, copy, true);
				file = copy;
			}
			Open(file, print);
		}

		private byte[] Fill(string templateName)
		{
			return ReportGenerator.FillTemplate(templateName, _plainCodes, _tableCodes);
		}

		private static void Open(string file, bool print)
		{
			Process.Start(new ProcessStartInfo(file) { UseShellExecute = true, Verb = print ? "print" : "open" });
		}

		private static string FileName(string title)
		{
			var invalid = Path.GetInvalidFileNameChars();
			return new string((title ?? "").Select(x => invalid.Contains(x) ? '_' : x).ToArray());
		}

		/// <summary>
		/// A document to show: its title, type (extension) and contents.
		/// </summary>
		private class Output
		{
			public Output(string title, string type, byte[] data)
			{
				Title = title;
				Type = type;
				Data = data;
			}

			public string Title { get; private set; }

			public string Type { get; private set; }

			public byte[] Data { get; private set; }
		}
	}
}
