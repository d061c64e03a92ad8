using System;
using System.Linq;
using System.Windows;
using Ellenia.Core.Gui.View.Base;

namespace Ellenia.Core.Gui.Model.Base
{
	/// <summary>
	/// The program's messages: questions, information, warnings and errors, over the active window.
	/// </summary>
	public static class MessageBox
	{
		/// <summary>
		/// True when the user answers yes; with defaultNo the No button is the default one.
		/// </summary>
		public static bool ShowQuestion(string message, bool warning = false, bool defaultNo = false)
		{
			return Show(message, null, warning ? "Ostrzeżenie" : "Pytanie", true, defaultNo, null, null);
		}

		public static bool ShowQuestion(string message, Window owner)
		{
			return Show(message, null, "Pytanie", true, false, null, owner);
		}

		public static void ShowMessage(string message, bool warning = false)
		{
			Show(message, null, warning ? "Ostrzeżenie" : "Informacja", false, false, null, null);
		}

		/// <summary>
		/// Shows the error with its cause; the action, if any, gets a button of its own.
		/// </summary>
		public static void ShowError(string message, Exception ex = null, Window owner = null, MessageBoxAction action = null)
		{
			Show(message, ex, "Błąd", false, false, action, owner);
		}

		internal static bool Show(string message, Exception ex, string title, bool question, bool defaultNo, MessageBoxAction action, Window owner)
		{
			var details = ex == null ? null : string.Join(Environment.NewLine, Causes(ex).Select(x => x.Message));
			var view = new MessageBoxView(title, message, details, question, defaultNo, action);
			var active = owner ?? Application.Current?.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive) ?? Application.Current?.MainWindow;
			if (active != null && active != view && active.IsLoaded)
				view.Owner = active;
			return view.ShowDialog() == true;
		}

		private static System.Collections.Generic.IEnumerable<Exception> Causes(Exception ex)
		{
			for (; ex != null; ex = ex.InnerException)
				yield return ex;
		}
	}

	/// <summary>
	/// Tells where an export was written and offers to open it.
	/// </summary>
	public static class ExportMessageBox
	{
		public static void ShowMessage(string message, string filePath)
		{
			MessageBox.Show(message, null, "Eksport", false, false,
				new MessageBoxAction { Title = "Otwórz plik", Action = () => System.Diagnostics.Process.Start(filePath) }, null);
		}
	}
}
