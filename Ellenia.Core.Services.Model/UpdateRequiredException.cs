using System;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// The program must be updated before it runs; Path is the downloaded installer.
	/// </summary>
	[Serializable]
	public class UpdateRequiredException : Exception
	{
		public UpdateRequiredException(string message, string path) : base(message)
		{
			Path = path;
		}

		public string Path { get; private set; }
	}
}
