using System;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// The program's licence. With no key the program runs as a demo, which takes operations
	/// dated no later than three months after the database was created.
	/// </summary>
	[Serializable]
	public class License
	{
		public static License Current { get; set; }

		public int Id { get; set; }

		public bool IsDemo { get; set; }

		public string ProgramName { get; set; }

		public DateTime UpdatesTo { get; set; }

		public DateTime DatabaseCreated { get; set; }

		public bool DemoExpired(DateTime date)
		{
			return IsDemo && date > DatabaseCreated.AddMonths(3);
		}
	}
}
