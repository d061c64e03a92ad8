using System;

namespace Ellenia.Core.Services.Model.Config
{
	/// <summary>
	/// A document template printed with an operation of a scheme.
	/// </summary>
	[Serializable]
	public class Template
	{
		public string Name { get; set; }

		public int Copies { get; set; }

		public bool IsChecked { get; set; }
	}
}
