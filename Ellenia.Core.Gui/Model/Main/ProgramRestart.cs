using System.Diagnostics;
using System.Reflection;
using System.Windows;

namespace Ellenia.Core.Gui.Model.Main
{
	/// <summary>
	/// Starts the program anew, for a database that was replaced under it.
	/// </summary>
	internal static class ProgramRestart
	{
		public static void Restart()
		{
			Process.Start((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location);
			Application.Current.Shutdown();
		}
	}
}
