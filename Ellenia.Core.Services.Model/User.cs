using System;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Operator or volunteer account. Type 0 is an employee, 1 a volunteer; Internal marks the
	/// built-in accounts; Points lists the companies as ";id;" (empty for all).
	/// </summary>
	[Serializable]
	public class User
	{
		public int Id { get; set; }

		public string Symbol { get; set; }

		public string Name { get; set; }

		public string Password { get; set; }

		public string Permissions { get; set; }

		public string Points { get; set; }

		public int Type { get; set; }

		public bool IsActive { get; set; }

		public bool IsBlocked { get; set; }

		public bool Internal { get; set; }
	}
}
