using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Reports
{
	/// <summary>
	/// The file work of the reports, without WPF: fills .docx templates with codes and merges
	/// documents into one.
	/// </summary>
	public static class ReportGenerator
	{
		/// <summary>
		/// Type of the documents made here (Document.Type).
		/// </summary>
		public const string DOCX = "docx";

		/// <summary>
		/// The file of a template named as the program names it, in the templates folder.
		/// </summary>
		public static string TemplateFile(string templateName)
		{
			return Path.Combine(Folders.TemplatesPath, templateName + "." + DOCX);
		}

		/// <summary>
		/// A copy of the named template filled with the codes.
		/// </summary>
		public static byte[] FillTemplate(string templateName, IDictionary<string, object> plainCodes, IEnumerable<DataTable> tableCodes)
		{
			var file = TemplateFile(templateName);
			if (!File.Exists(file))
				throw new FileNotFoundException($"Nie znaleziono szablonu „{templateName}” w folderze {Folders.TemplatesPath}", file);
			return Fill(File.ReadAllBytes(file), plainCodes, tableCodes);
		}

		/// <summary>
		/// A copy of the template with each {code} replaced by its value: a table row that holds
		/// codes of a table (prefix_name, the table being named after the prefix) is repeated for
		/// each of its rows, and removed when it has none; the other codes take the plain values.
		/// A code with no value prints empty.
		/// </summary>
		public static byte[] Fill(byte[] template, IDictionary<string, object> plainCodes, IEnumerable<DataTable> tableCodes)
		{
			using (var stream = new MemoryStream())
			{
				stream.Write(template, 0, template.Length);
				stream.Position = 0;
				using (var document = WordprocessingDocument.Open(stream, true))
				{
					new DocumentFiller(plainCodes, tableCodes).Fill(document);
				}
				return stream.ToArray();
			}
		}

		/// <summary>
		/// One document holding the given ones in turn; an empty document when none is given.
		/// </summary>
		public static byte[] Merge(IList<DocData> documents)
		{
			var parts = (documents ?? new List<DocData>()).Where(x => x != null && x.Bytes != null && x.Bytes.Length > 0).ToList();
			return parts.Count > 0 ? DocumentMerger.Merge(parts) : CreateEmpty();
		}

		/// <summary>
		/// Merges the documents into the file docxPath, which is written anew.
		/// </summary>
		public static void MergeDocuments(IList<DocData> documents, string docxPath)
		{
			File.WriteAllBytes(docxPath, Merge(documents));
		}

		/// <summary>
		/// A document with one empty paragraph.
		/// </summary>
		public static byte[] CreateEmpty()
		{
			using (var stream = new MemoryStream())
			{
				using (var document = WordprocessingDocument.Create(stream, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
				{
					var main = document.AddMainDocumentPart();
					main.Document = new Document(new Body(new Paragraph()));
					main.Document.Save();
				}
				return stream.ToArray();
			}
		}
	}
}
