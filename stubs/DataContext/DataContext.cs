// Stand-in for LINQ to SQL's DataContext, which under Mono reaches SQL Server only: it hands the
// given statements to PostgreSQL through Npgsql, and has only the members DatabaseManager and
// CustomerService call. Bridged, outside literals and comments: {0}, {1}... become parameters,
// T-SQL's [name] becomes name, and "exec [dbo.]name" becomes "CALL name()". Nothing else is
// translated, so a statement with no PostgreSQL meaning fails with PostgreSQL's error.
// Compiled into Core.Services.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using System.Transactions;
using Npgsql;

namespace System.Data.Linq
{
	public class DataContext : IDisposable
	{
		// Literals, quoted names, comments and $tag$ bodies are matched only to be kept as they are.
		private static readonly Regex Tokens = new Regex(
			@"'(?:[^']|'')*'|""(?:[^""]|"""")*""|--[^\n]*|/\*.*?\*/|\$([^\W\d]\w*|)\$.*?\$\1\$|\[(?<name>[^\W\d]\w*)\]|\{(?<index>\d+)\}",
			RegexOptions.Singleline);
		private static readonly Regex Exec = new Regex(@"^\s*exec\s+(?:dbo\.)?(\w+)\s*;?\s*$", RegexOptions.IgnoreCase);

		private readonly string _connectionString;
		private readonly bool _ownsConnection;
		private DbConnection _connection;
		private Transaction _enlisted;

		public DataContext(string connectionString)
		{
			_connectionString = connectionString;
			_ownsConnection = true;
		}

		/// <summary>
		/// Uses a connection that stays the caller's: it is neither closed nor disposed here.
		/// </summary>
		public DataContext(IDbConnection connection)
		{
			_connection = (DbConnection)connection;
		}

		/// <summary>
		/// Seconds allowed to each command.
		/// </summary>
		public int CommandTimeout { get; set; } = 30;

		/// <summary>
		/// True when a connection to the database of the connection string can be opened.
		/// </summary>
		public bool DatabaseExists()
		{
			try
			{
				Open();
				return true;
			}
			catch
			{
				return false;
			}
		}

		public int ExecuteCommand(string command, params object[] parameters)
		{
			using (var cmd = CreateCommand(command, parameters))
				return cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Column 0 of each row for a simple T, otherwise a T whose public properties are set from
		/// the columns of the same name.
		/// </summary>
		public IEnumerable<T> ExecuteQuery<T>(string query, params object[] parameters)
		{
			var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			var simple = type.IsPrimitive || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal);
			var properties = typeof(T).GetProperties().Where(x => x.CanWrite).ToArray();
			var result = new List<T>();
			using (var cmd = CreateCommand(query, parameters))
			using (var reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					if (simple)
					{
						result.Add(reader.IsDBNull(0) ? default(T) : (T)ConvertTo(reader.GetValue(0), type));
						continue;
					}

					var item = Activator.CreateInstance<T>();
					for (var i = 0; i < reader.FieldCount; i++)
					{
						var property = properties.FirstOrDefault(x => string.Equals(x.Name, reader.GetName(i), StringComparison.OrdinalIgnoreCase));
						if (property != null && !reader.IsDBNull(i))
							property.SetValue(item, ConvertTo(reader.GetValue(i), Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType));
					}
					result.Add(item);
				}
			}
			return result;
		}

		public void Dispose()
		{
			if (_ownsConnection && _connection != null)
				_connection.Dispose();
			_connection = null;
		}

		private static object ConvertTo(object value, Type type)
		{
			return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
		}

		private void Open()
		{
			if (_connection == null)
				_connection = new NpgsqlConnection(_connectionString);
			if (_connection.State != ConnectionState.Open)
				_connection.Open();
		}

		private DbCommand CreateCommand(string text, object[] parameters)
		{
			Open();
			var current = Transaction.Current;
			if (current != null && !current.Equals(_enlisted))
			{
				_connection.EnlistTransaction(current);
				_enlisted = current;
			}

			var cmd = _connection.CreateCommand();
			cmd.CommandTimeout = CommandTimeout;
			cmd.CommandText = Exec.Replace(Tokens.Replace(text, Bridge), "CALL $1()");
			for (var i = 0; i < parameters.Length; i++)
			{
				var parameter = cmd.CreateParameter();
				parameter.ParameterName = "p" + i;
				parameter.Value = parameters[i] ?? DBNull.Value;
				cmd.Parameters.Add(parameter);
			}
			return cmd;
		}

		private static string Bridge(Match match)
		{
			if (match.Groups["name"].Success)
				return match.Groups["name"].Value;
			if (match.Groups["index"].Success)
				return "@p" + match.Groups["index"].Value;
			return match.Value;
		}
	}
}
