using System;
using System.IO;
using Ellenia.Core.Gui.LicenseServer;
using Ellenia.Core.Services.Model;

namespace Ellenia.Core.Gui.Model
{
	/// <summary>
	/// The program's licence: a key file is checked by the maker's licence check and, once
	/// accepted, kept for later starts; with no key the program runs on the demo licence.
	/// </summary>
	public class LicenseManager
	{
		/// <summary>
		/// Where the accepted key is kept.
		/// </summary>
		public static string InstalledKeyFile
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Schronisko.net", "licencja.ellenia"); }
		}

		/// <summary>
		/// The licence of the key file given, which is then kept; with none, the licence kept
		/// before (Load). A refused key throws LicenceException.
		/// </summary>
		public License CheckLicense(string keyFile)
		{
			if (string.IsNullOrEmpty(keyFile))
				return Load();

			var license = Read(keyFile);
			Install(keyFile);
			return license;
		}

		/// <summary>
		/// The licence of the kept key, or the demo licence when no key is kept.
		/// </summary>
		public License Load()
		{
			if (File.Exists(InstalledKeyFile))
				return Read(InstalledKeyFile);

			return new License { Id = 0, IsDemo = true, UpdatesTo = DateTime.Today };
		}

		/// <summary>
		/// Checks the key file without keeping it.
		/// </summary>
		internal License Read(string keyFile)
		{
			return new LicenseServerClient().Verify(File.ReadAllBytes(keyFile));
		}

		/// <summary>
		/// Keeps an accepted key file for later starts.
		/// </summary>
		internal void Install(string keyFile)
		{
			if (string.Equals(Path.GetFullPath(keyFile), InstalledKeyFile, StringComparison.OrdinalIgnoreCase))
				return;

			Directory.CreateDirectory(Path.GetDirectoryName(InstalledKeyFile));
			File.Copy(keyFile, InstalledKeyFile, true);
		}
	}
}
