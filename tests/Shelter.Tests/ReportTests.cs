/*
 * Tests report generation with the Open XML SDK. Each test builds a small Word document in memory
 * whose text holds placeholders in braces, fills it with plain codes from a Codes subclass and
 * with DataTables for repeated rows, then reopens the bytes to inspect paragraphs, tables and
 * image parts. The tests expect several things: placeholders split across runs are still replaced,
 * multi-line values become breaks, picture bytes become embedded images, and a table with no rows
 * is dropped. Merging must keep each document's picture in its own part, and the shipped templates
 * must fill with nothing left in braces.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Ellenia.Core.Gui.Reports;
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Animals;
using Xunit;
using Document = Ellenia.Core.Services.Model.Config.Document;

namespace Ellenia.Shelter.Tests
{
	public class ReportTests
	{
		/// <summary>
		/// A 1x1 PNG picture.
		/// </summary>
		private static readonly byte[] Picture = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

		/// <summary>
		/// Codes of an animal as the program's AnimalCodes give them.
		/// </summary>
		private class TestAnimalCodes : Codes<Animal>
		{
			/// <summary>
			/// Templates write placeholders as {zwie_nazwa}, so the test expects the base class to
			/// join this prefix, an underscore and each key returned by GetCodes.
			/// </summary>
			public TestAnimalCodes()
				: base("zwie")
			{
			}

			/// <summary>
			/// The "uwagi" entry passes a null between Description and Note. The test expects the
			/// null to be skipped and the two values to be split by exactly one Break. The picture
			/// bytes are expected to turn into an embedded image.
			/// </summary>
			protected override IDictionary<string, object> GetCodes(Animal item)
			{
				return new Dictionary<string, object>
					{
						{"nazwa", item.Name},
						{"chip", item.ChipNo},
						{"data_ur", item.DateOfBirth},
						{"uwagi", Lines(item.Description, null, item.Note)},
						{"zdjecie", Picture}
					};
			}
		}

		[Fact]
		public void ReportFilledFromATemplateHoldsPlainAndTableValues()
		{
			// "{zwie_na" and "zwa}" sit in separate runs, so filling must match text across runs.
			// {zwie_brak} has no code and must vanish. The second grid has no header and is fed an
			// empty "op" table.
			var template = Docx(
				new Paragraph(new Run(new Text("Zwierzę: {zwie_na")), new Run(new Text("zwa}, chip {zwie_chip}, ur. {zwie_data_ur}"))),
				new Paragraph(new Run(new Text("Uwagi: {zwie_uwagi}"))),
				new Paragraph(new Run(new Text("Zdjęcie: {zwie_zdjecie}"))),
				new Paragraph(new Run(new Text("Kryteria: {" + GlobalCodes.CriterionCode + "}{zwie_brak}"))),
				Grid(new[] { "Lp.", "Termin", "Opis" }, new[] { "{term_lp}", "{term_data}", "{term_opis}" }),
				Grid(new[] { "{op_data}", "{op_opis}" }));
			var animal = new Animal { Name = "Burek", ChipNo = "900123", DateOfBirth = new DateTime(2020, 5, 1), Description = "Spokojny", Note = "Lubi dzieci" };
			var tasks = new List<ScheduleView>
			{
				new ScheduleView { Date = new DateTime(2024, 6, 1), Description = "Szczepienie" },
				new ScheduleView { Date = new DateTime(2024, 6, 15), Description = "Kontrola" }
			};
			var codes = new TestAnimalCodes().GetItemCodes(animal);
			// The criterion code is added to the returned dictionary under its own name, without
			// the "zwie" prefix, and is used unprefixed in the template.
			codes[GlobalCodes.CriterionCode] = "Gatunek: pies";

			// The {term_...} row is repeated once per ScheduleView, so two tasks give two data
			// rows under the header.
			var report = ReportGenerator.Fill(template, codes, new[] { new ScheduleCodes().GetTableCodes(tasks), new DataTable("op") });

			using (var document = WordprocessingDocument.Open(new MemoryStream(report), false))
			{
				var body = document.MainDocumentPart.Document.Body;
				var paragraphs = body.Elements<Paragraph>().ToList();
				// Dates are formatted with the current culture's short pattern, so the expected
				// text is built the same way rather than written out.
				Assert.Equal("Zwierzę: Burek, chip 900123, ur. " + new DateTime(2020, 5, 1).ToShortDateString(), paragraphs[0].InnerText);
				// Empty Text elements are filtered out because filling may leave runs with no text
				// around the break.
				Assert.Equal(new[] { "Uwagi: Spokojny", "Lubi dzieci" }, paragraphs[1].Descendants<Text>().Select(x => x.Text).Where(x => x.Length > 0));
				Assert.Single(paragraphs[1].Descendants<Break>());
				// The Blip's Embed value is a relationship id that must resolve to an ImagePart of
				// the main part.
				var blip = paragraphs[2].Descendants<DocumentFormat.OpenXml.Drawing.Blip>().Single();
				Assert.IsType<ImagePart>(document.MainDocumentPart.GetPartById(blip.Embed.Value));
				Assert.Equal("Kryteria: Gatunek: pies", paragraphs[3].InnerText);

				// Only one table remains, because the "op" grid got an empty DataTable and is
				// removed.
				var table = body.Elements<Table>().Single();
				var rows = table.Elements<TableRow>().Select(row => row.Elements<TableCell>().Select(x => x.InnerText).ToArray()).ToList();
				// Three rows are the header plus the two tasks, numbered from 1 in the first
				// column.
				Assert.Equal(3, rows.Count);
				Assert.Equal(new[] { "1", new DateTime(2024, 6, 1).ToShortDateString(), "Szczepienie" }, rows[1]);
				Assert.Equal(new[] { "2", new DateTime(2024, 6, 15).ToShortDateString(), "Kontrola" }, rows[2]);
				Assert.DoesNotContain("{", body.InnerText);
			}
		}

		[Fact]
		public void MergingTwoDocumentsKeepsBoth()
		{
			var template = Docx(new Paragraph(new Run(new Text("Karta: {zwie_nazwa} {zwie_zdjecie}"))));
			// Passing null for the tables is accepted when the template has no table placeholders.
			var first = ReportGenerator.Fill(template, new TestAnimalCodes().GetItemCodes(new Animal { Name = "Burek" }), null);
			var second = ReportGenerator.Fill(template, new TestAnimalCodes().GetItemCodes(new Animal { Name = "Azor" }), null);
			var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".docx");

			// Both documents ask for a page break; the check below looks for PageBreakBefore on
			// the second one's paragraph.
			ReportGenerator.MergeDocuments(new List<DocData> { new DocData { Bytes = first, PageBreak = true }, new DocData { Bytes = second, PageBreak = true } }, file);

			using (var document = WordprocessingDocument.Open(file, false))
			{
				var main = document.MainDocumentPart;
				var paragraphs = main.Document.Body.Elements<Paragraph>().ToList();
				// The trailing space remains because {zwie_zdjecie} becomes a picture, which adds
				// no text.
				Assert.Equal(new[] { "Karta: Burek ", "Karta: Azor " }, paragraphs.Select(x => x.InnerText));
				Assert.NotNull(paragraphs[1].ParagraphProperties.PageBreakBefore);
				var blips = main.Document.Body.Descendants<DocumentFormat.OpenXml.Drawing.Blip>().ToList();
				// Two distinct relationship ids show that each merged document's image got its own
				// part; the next line compares both parts' bytes with Picture.
				Assert.Equal(2, blips.Select(x => x.Embed.Value).Distinct().Count());
				Assert.All(blips, x => Assert.Equal(Picture, Read(main.GetPartById(x.Embed.Value))));
			}
			File.Delete(file);
		}

		/// <summary>
		/// The templates the program names, shipped in the templates folder, fill; a scheme's
		/// checked template gives a document to store with its operation.
		/// </summary>
		[Fact]
		public void TemplatesTheProgramNamesShipAndFill()
		{
			// Each named template is filled with no codes and no tables. No brace may remain, so
			// unknown placeholders must be cleared.
			var names = new[]
			{
				"Karta zwierzęcia", "Karta zwierzęcia - przyjęcia, wydania", "Karta zwierzęcia - zmiany boksów", "Karta zwierzęcia - ważenie",
				"Karta zwierzęcia - szczepienia", "Karta zwierzęcia - leczenie", "Karta zwierzęcia - wyprowadzenia",
				"Rejestry - zwierzęta w schronisku", "Rejestry - zwierzęta wydane", "Rejestry - zgłoszenia",
				"Statystyki - przyjęcia i wydania", "Statystyki - stan zwierząt", "Terminarz - zadania zaplanowane",
				"Terminarz - historia zadań wykonanych", "Dezynfekcje boksów", "Magazyn - zastawy i towary na stanie",
				"Magazyn - historia sprzedanych towarów", "Magazyn - inwentaryzacja"
			};
			foreach (var name in names)
			{
				var report = ReportGenerator.FillTemplate(name, new Dictionary<string, object>(), new DataTable[0]);
				using (var document = WordprocessingDocument.Open(new MemoryStream(report), false))
					Assert.DoesNotContain("{", document.MainDocumentPart.Document.Body.InnerText);
			}

			var documents = new List<Document>();
			// Only the checked template is expected to produce a stored document, and Copies = 2
			// still yields a single entry.
			new ReportViewer()
				.AddPlainCodes(new TestAnimalCodes().GetItemCodes(new Animal { Name = "Burek", ChipNo = "900123" }))
				.Generate(new List<Template> { new Template { Name = "Protokół przyjęcia zwierzęcia", Copies = 2, IsChecked = true }, new Template { Name = "Umowa adopcyjna" } }, documents);

			var stored = documents.Single();
			Assert.Equal("Protokół przyjęcia zwierzęcia", stored.Title);
			Assert.Equal("docx", stored.Type);
			using (var document = WordprocessingDocument.Open(new MemoryStream(stored.Data), false))
				Assert.Contains("Nazwa: Burek, nr chip: 900123", document.MainDocumentPart.Document.Body.InnerText);
		}

		/// <summary>
		/// Copies the part's stream into a byte array so image content can be compared with
		/// Picture.
		/// </summary>
		private static byte[] Read(OpenXmlPart part)
		{
			using (var stream = part.GetStream())
			using (var copy = new MemoryStream())
			{
				stream.CopyTo(copy);
				return copy.ToArray();
			}
		}

		/// <summary>
		/// Each string array becomes one row, and each string becomes a cell holding one paragraph,
		/// run and text.
		/// </summary>
		private static Table Grid(params string[][] rows)
		{
			return new Table(rows.Select(row => new TableRow(row.Select(x => new TableCell(new Paragraph(new Run(new Text(x))))))));
		}

		/// <summary>
		/// The WordprocessingDocument is disposed before ToArray so the package is written out to
		/// the stream first.
		/// </summary>
		private static byte[] Docx(params OpenXmlElement[] content)
		{
			using (var stream = new MemoryStream())
			{
				using (var document = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document))
				{
					var main = document.AddMainDocumentPart();
					main.Document = new DocumentFormat.OpenXml.Wordprocessing.Document(new Body(content));
					main.Document.Save();
				}
				return stream.ToArray();
			}
		}
	}
}
