using System;
using System.IO;

namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Folders of the program: templates ship beside it, the user's files go to his documents.
	/// Each path ends with a separator and exists once read.
	/// </summary>
	public static class Folders
	{
		private static string Ensure(string path)
		{
			Directory.CreateDirectory(path);
			return path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
		}

		private static string UserPath
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Schronisko.net"); }
		}

		public static string TemplatesPath
		{
			get { return Ensure(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates")); }
		}

		public static string DefaultBackupsPath
		{
			get { return Ensure(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Backups")); }
		}

		public static string BackupsPath
		{
			get { return Ensure(Path.Combine(UserPath, "Backups")); }
		}

		public static string ExportsPath
		{
			get { return Ensure(Path.Combine(UserPath, "Exports")); }
		}

		public static string TemporaryPath
		{
			get { return Ensure(Path.Combine(Path.GetTempPath(), "Schronisko.net")); }
		}
	}
}
