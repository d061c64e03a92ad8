using System;
using System.Configuration;
using Ellenia.Shelter.Services;
using Npgsql;
using Xunit;

namespace Ellenia.Shelter.Tests
{
	/// <summary>
	/// Empties the tests' database and starts the program's maintenance on it, which creates the schema.
	/// </summary>
	public class DatabaseFixture
	{
		public static readonly Version Version = new Version(3, 1, 0, 0);

		public DatabaseFixture()
		{
			Execute("DROP SCHEMA IF EXISTS archive CASCADE; DROP SCHEMA public CASCADE; CREATE SCHEMA public;");
			Existed = new MaintenanceService().Start(Version);
		}

		/// <summary>What the first start reported of the database.</summary>
		public bool Existed { get; private set; }

		public static string ConnectionString
		{
			get { return new NHibernate.Cfg.Configuration().Properties["connection.connection_string"]; }
		}

		public static object Execute(string sql, params object[] parameters)
		{
			using (var connection = new NpgsqlConnection(ConnectionString))
			using (var command = new NpgsqlCommand(sql, connection))
			{
				for (var i = 0; i < parameters.Length; i++)
					command.Parameters.AddWithValue("p" + i, parameters[i]);
				connection.Open();
				return command.ExecuteScalar();
			}
		}
	}

	[CollectionDefinition("Database")]
	public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
	{
	}
}
