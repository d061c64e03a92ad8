using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;

namespace Ellenia.Core.Gui.Reports
{
	/// <summary>
	/// Appends the contents of documents to the first one, with the pictures and links they use.
	/// The first document's styles, numbering and page setup serve them all, as they come from
	/// one template.
	/// </summary>
	internal static class DocumentMerger
	{
		private const string RelationshipsNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

		public static byte[] Merge(IList<DocData> documents)
		{
			using (var stream = new MemoryStream())
			{
				stream.Write(documents[0].Bytes, 0, documents[0].Bytes.Length);
				stream.Position = 0;
				using (var target = WordprocessingDocument.Open(stream, true))
				{
					var main = target.MainDocumentPart;
					var body = main.Document.Body;
					var sectionProperties = body.Elements<SectionProperties>().LastOrDefault();
					var nextPictureId = Pictures.NextId(main);

					foreach (var document in documents.Skip(1))
					{
						using (var source = WordprocessingDocument.Open(new MemoryStream(document.Bytes), false))
						{
							var relationships = new Dictionary<string, string>();
							var pageBreak = document.PageBreak;
							foreach (var element in source.MainDocumentPart.Document.Body.Elements().Where(x => !(x is SectionProperties)))
							{
								var copy = element.CloneNode(true);
								if (pageBreak)
								{
									StartPage(body, sectionProperties, copy);
									pageBreak = false;
								}
								CopyRelationships(source.MainDocumentPart, main, copy, relationships);
								foreach (var properties in copy.Descendants<DW.DocProperties>())
									properties.Id = nextPictureId++;
								Append(body, sectionProperties, copy);
							}
						}
					}
					main.Document.Save();
				}
				return stream.ToArray();
			}
		}

		/// <summary>
		/// The element is put on a new page: a paragraph by itself, anything else (a table) after
		/// an empty paragraph that starts the page.
		/// </summary>
		private static void StartPage(Body body, SectionProperties sectionProperties, OpenXmlElement element)
		{
			var paragraph = element as Paragraph;
			if (paragraph == null)
			{
				paragraph = new Paragraph();
				Append(body, sectionProperties, paragraph);
			}
			var properties = paragraph.ParagraphProperties ?? paragraph.PrependChild(new ParagraphProperties());
			properties.PageBreakBefore = new PageBreakBefore();
		}

		private static void Append(Body body, SectionProperties sectionProperties, OpenXmlElement element)
		{
			if (sectionProperties != null)
				sectionProperties.InsertBeforeSelf(element);
			else
				body.AppendChild(element);
		}

		/// <summary>
		/// Each relationship id in the element (a picture, a link, a header of a section) is
		/// copied to the target and the element made to point at the copy.
		/// </summary>
		private static void CopyRelationships(MainDocumentPart source, MainDocumentPart target, OpenXmlElement element, IDictionary<string, string> copied)
		{
			foreach (var node in new[] { element }.Concat(element.Descendants()))
			{
				foreach (var attribute in node.GetAttributes().Where(x => x.NamespaceUri == RelationshipsNamespace).ToList())
				{
					string id;
					if (!copied.TryGetValue(attribute.Value, out id))
						copied[attribute.Value] = id = CopyRelationship(source, target, attribute.Value);
					node.SetAttribute(new OpenXmlAttribute(attribute.Prefix, attribute.LocalName, attribute.NamespaceUri, id));
				}
			}
		}

		private static string CopyRelationship(MainDocumentPart source, MainDocumentPart target, string id)
		{
			var hyperlink = source.HyperlinkRelationships.FirstOrDefault(x => x.Id == id);
			if (hyperlink != null)
				return target.AddHyperlinkRelationship(hyperlink.Uri, hyperlink.IsExternal).Id;

			var external = source.ExternalRelationships.FirstOrDefault(x => x.Id == id);
			if (external != null)
				return target.AddExternalRelationship(external.RelationshipType, external.Uri).Id;

			var part = target.AddPart(source.GetPartById(id));
			return target.GetIdOfPart(part);
		}
	}
}
