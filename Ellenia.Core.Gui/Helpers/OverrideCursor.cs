using System;
using System.Windows.Input;

namespace Ellenia.Core.Gui.Helpers
{
	/// <summary>
	/// Shows the cursor while it lives: using (new OverrideCursor(Cursors.Wait)) { ... }.
	/// </summary>
	public class OverrideCursor : IDisposable
	{
		private readonly Cursor _previous;

		public OverrideCursor(Cursor cursor)
		{
			_previous = Mouse.OverrideCursor;
			Mouse.OverrideCursor = cursor;
		}

		public void Dispose()
		{
			Mouse.OverrideCursor = _previous;
		}
	}
}
