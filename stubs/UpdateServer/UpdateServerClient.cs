// Stand-in for the maker's update server, which cannot be reached here: it always reports that no
// newer version exists, and so has nothing to download. Compiled into Core.Services.
using System;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Services.Updates
{
	public class UpdateServerClient
	{
		/// <summary>
		/// The newer version of the program, or null when there is none.
		/// </summary>
		public Update GetUpdate(string programName, Version version)
		{
			return null;
		}

		/// <summary>
		/// The installer of the update, or null when it cannot be had.
		/// </summary>
		public byte[] Download(Update update)
		{
			return null;
		}
	}
}
