using System;
using System.Linq;
using System.Xml.Linq;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Writes the database connection and the mappings assembly into the program's configuration
	/// file before the program reads it; a null value keeps what the file holds.
	/// </summary>
	public class ConfigurationFileChanger
	{
		private static readonly XNamespace Hibernate = "urn:nhibernate-configuration-2.2";

		public ConfigurationFileChanger(string connectionString, string mappings)
		{
			if (connectionString == null && mappings == null)
				return;

			var file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
			var config = XDocument.Load(file);
			if (connectionString != null)
			{
				config.Descendants(Hibernate + "property")
					.Single(x => (string)x.Attribute("name") == "connection.connection_string")
					.Value = connectionString;
			}
			if (mappings != null)
			{
				config.Descendants("add")
					.Single(x => (string)x.Attribute("key") == "Data.Mappings")
					.SetAttributeValue("value", mappings);
			}
			config.Save(file);
		}
	}
}
