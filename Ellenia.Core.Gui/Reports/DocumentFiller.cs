/*
 * Fills {prefix_name} codes in a Word document's body, headers and footers from a dictionary of
 * plain codes and a set of DataTables. For each root, table rows come first. A row holding a
 * table's codes is cloned once per DataRow and filled with the plain codes plus that row's
 * columns, then the row itself is removed. Every remaining paragraph is then filled with the plain
 * codes. Within a paragraph, the text of its own runs is joined and codes are matched in that text
 * and mapped back to runs. Picture bytes become a picture, other values text, and line ends and
 * tabs become breaks and tab characters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;

namespace Ellenia.Core.Gui.Reports
{
	/// <summary>
	/// Puts codes into an open document: the body, the headers and the footers. A code is written
	/// {prefix_name} and may be split over several runs of its paragraph, as Word often stores
	/// typed text.
	/// </summary>
	internal class DocumentFiller
	{
		/// <summary>
		/// A code is letters or digits, an underscore, then word characters: {zwie_chip} matches,
		/// {chip} and {zwie chip} do not.
		/// </summary>
		private static readonly Regex CodePattern = new Regex(@"\{([A-Za-z0-9]+_\w*)\}");
		/// <summary>
		/// The capture group keeps the separators in Split's result, so text and separators
		/// alternate.
		/// </summary>
		private static readonly Regex Separators = new Regex("(\r\n|\n|\r|\t)");

		private readonly IDictionary<string, object> _plainCodes;
		private readonly IList<DataTable> _tables;
		private uint _nextPictureId;

		public DocumentFiller(IDictionary<string, object> plainCodes, IEnumerable<DataTable> tableCodes)
		{
			// Keys are copied case-insensitively, so {ZWIE_CHIP} finds zwie_chip.
			_plainCodes = new Dictionary<string, object>(plainCodes ?? new Dictionary<string, object>(), StringComparer.OrdinalIgnoreCase);
			_tables = (tableCodes ?? Enumerable.Empty<DataTable>()).Where(x => x != null).ToList();
		}

		public void Fill(WordprocessingDocument document)
		{
			var main = document.MainDocumentPart;
			// Taken once and then increased for every picture added in any part, so pictures get
			// different ids.
			_nextPictureId = Pictures.NextId(main);

			FillRoot(main, main.Document);
			main.Document.Save();
			foreach (var header in main.HeaderParts)
			{
				FillRoot(header, header.Header);
				header.Header.Save();
			}
			foreach (var footer in main.FooterParts)
			{
				FillRoot(footer, footer.Footer);
				footer.Footer.Save();
			}
		}

		private void FillRoot(OpenXmlPart part, OpenXmlElement root)
		{
			// Listed first because rows are inserted and removed during the loop.
			foreach (var row in root.Descendants<TableRow>().ToList())
			{
				// A row inside a row already repeated and removed no longer lies under the root
				// and is skipped.
				if (!row.Ancestors().Contains(root))
					continue;
				var table = TableOf(row);
				if (table != null)
					RepeatRow(part, row, table);
			}
			FillCodes(part, root, _plainCodes);
		}

		private DataTable TableOf(TableRow row)
		{
			var names = row.Descendants<Paragraph>().SelectMany(x => CodePattern.Matches(ParagraphText(x)).Cast<Match>()).Select(x => x.Groups[1].Value).ToList();
			// The first table whose name plus "_" starts a code in the row; a row with {zwie_chip}
			// uses the table "zwie".
			return _tables.FirstOrDefault(table => names.Any(name => name.StartsWith(table.TableName + "_", StringComparison.OrdinalIgnoreCase)));
		}

		/// <summary>
		/// The row is put once for each row of the table, with the plain codes and that row's
		/// codes; a table left with no rows goes too.
		/// </summary>
		private void RepeatRow(OpenXmlPart part, TableRow row, DataTable table)
		{
			foreach (DataRow data in table.Rows)
			{
				// The row's columns override plain codes of the same name.
				var codes = new Dictionary<string, object>(_plainCodes, StringComparer.OrdinalIgnoreCase);
				foreach (DataColumn column in table.Columns)
					codes[column.ColumnName] = data[column] is DBNull ? null : data[column];

				var copy = (TableRow)row.CloneNode(true);
				FillCodes(part, copy, codes);
				row.InsertBeforeSelf(copy);
			}

			var wordTable = row.Parent;
			row.Remove();
			// An empty DataTable leaves the Word table without rows, so the table goes too.
			if (wordTable != null && !wordTable.Elements<TableRow>().Any())
			{
				var container = wordTable.Parent;
				wordTable.Remove();
				// A table cell must end with a paragraph, so one is added if the removed table was
				// the cell's last element.
				if (container is TableCell && !(container.LastChild is Paragraph))
					container.AppendChild(new Paragraph());
			}
		}

		private void FillCodes(OpenXmlPart part, OpenXmlElement root, IDictionary<string, object> codes)
		{
			foreach (var paragraph in root.Descendants<Paragraph>().ToList())
				FillParagraph(part, paragraph, codes);
		}

		private static List<Text> OwnTexts(Paragraph paragraph)
		{
			// Only texts whose nearest paragraph is this one, so text in a nested paragraph is
			// filled by that paragraph's own pass.
			return paragraph.Descendants<Text>().Where(x => x.Ancestors<Paragraph>().First() == paragraph).ToList();
		}

		private static string ParagraphText(Paragraph paragraph)
		{
			return string.Concat(OwnTexts(paragraph).Select(x => x.Text));
		}

		/// <summary>
		/// Replaces the codes from the last to the first, so that the positions of the earlier ones
		/// stay as they were found.
		/// </summary>
		private void FillParagraph(OpenXmlPart part, Paragraph paragraph, IDictionary<string, object> codes)
		{
			var texts = OwnTexts(paragraph);
			// Example: runs "{zwie_" and "chip} x" give starts 0 and 6 and lengths 6 and 7.
			var starts = new int[texts.Count];
			var lengths = new int[texts.Count];
			var content = new StringBuilder();
			for (var i = 0; i < texts.Count; i++)
			{
				starts[i] = content.Length;
				lengths[i] = texts[i].Text.Length;
				content.Append(texts[i].Text);
			}

			var matches = CodePattern.Matches(content.ToString()).Cast<Match>().Reverse().ToList();
			if (matches.Count == 0)
				return;

			foreach (var match in matches)
			{
				object value;
				// A code with no entry leaves value null, which Format turns into an empty string.
				codes.TryGetValue(match.Groups[1].Value, out value);

				// For the example above: index 0, length 11, first 0, last 1, startOffset 0,
				// endOffset 5, and the last run becomes " x".
				var first = TextAt(starts, lengths, match.Index);
				var last = TextAt(starts, lengths, match.Index + match.Length - 1);
				var startOffset = match.Index - starts[first];
				var endOffset = match.Index + match.Length - starts[last];

				// When the code spans several runs, its tail stays in the last run, so nothing is
				// carried over.
				var after = first == last ? texts[first].Text.Substring(endOffset) : "";
				if (first != last)
				{
					for (var k = first + 1; k < last; k++)
						texts[k].Text = "";
					texts[last].Text = texts[last].Text.Substring(endOffset);
					texts[last].Space = SpaceProcessingModeValues.Preserve;
				}

				var text = texts[first];
				// Preserve keeps the spaces at the ends of the run.
				text.Space = SpaceProcessingModeValues.Preserve;
				if (CodeValue.IsPicture(value) && Pictures.CanShow((byte[])value))
				{
					// The result is the text before the code, then the picture, then the rest.
					text.Text = text.Text.Substring(0, startOffset);
					var rest = new Text(after) { Space = SpaceProcessingModeValues.Preserve };
					text.InsertAfterSelf(rest);
					text.InsertAfterSelf(Pictures.Add(part, (byte[])value, _nextPictureId++));
				}
				else
				{
					text.Text = text.Text.Substring(0, startOffset) + CodeValue.Format(value) + after;
				}
			}

			// Done after all codes are replaced, so line ends inside values are split as well.
			foreach (var text in OwnTexts(paragraph))
				SplitLines(text);
		}

		private static int TextAt(int[] starts, int[] lengths, int position)
		{
			for (var i = 0; i < starts.Length; i++)
				if (position >= starts[i] && position < starts[i] + lengths[i])
					return i;
			throw new InvalidOperationException("Kod poza tekstem akapitu");
		}

		/// <summary>
		/// Line ends and tabs in a value become breaks and tab characters of the run.
		/// </summary>
		private static void SplitLines(Text text)
		{
			// "a\r\nb\tc" splits into "a", "\r\n", "b", "\t", "c". Odd parts are separators: a tab
			// becomes TabChar and any other separator a Break. Empty text parts are skipped, so
			// "a\n\nb" gives two breaks.
			var parts = Separators.Split(text.Text);
			if (parts.Length == 1)
				return;

			text.Text = parts[0];
			OpenXmlElement anchor = text;
			for (var i = 1; i < parts.Length; i++)
			{
				OpenXmlElement element;
				if (parts[i] == "\t")
					element = new TabChar();
				else if (i % 2 == 1)
					element = new Break();
				else if (parts[i].Length > 0)
					element = new Text(parts[i]) { Space = SpaceProcessingModeValues.Preserve };
				else
					continue;
				anchor.InsertAfterSelf(element);
				anchor = element;
			}
		}
	}
}
