using System;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// A newer version of the program offered by the update server.
	/// </summary>
	[Serializable]
	public class Update
	{
		public static Update Current { get; set; }

		public string Version { get; set; }

		public string FileName { get; set; }

		public bool IsRequired { get; set; }
	}
}
