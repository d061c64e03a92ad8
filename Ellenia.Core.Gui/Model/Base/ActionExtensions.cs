using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Threading;

namespace Ellenia.Core.Gui.Model.Base
{
	public static class ActionExtensions
	{
		private static readonly Dictionary<Action, DispatcherTimer> Timers = new Dictionary<Action, DispatcherTimer>();

		/// <summary>
		/// Runs the action once the delay has passed with no further call, e.g. when typing stops.
		/// </summary>
		public static void StartWithDelay(this Action action, int milliseconds)
		{
			DispatcherTimer timer;
			if (!Timers.TryGetValue(action, out timer))
			{
				timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(milliseconds) };
				timer.Tick += (s, e) =>
				{
					timer.Stop();
					Timers.Remove(action);
					action();
				};
				Timers[action] = timer;
			}
			timer.Stop();
			timer.Start();
		}

		/// <summary>
		/// Shows the wait cursor, then runs the action on the window's thread once the cursor is
		/// drawn; a failure is shown to the user.
		/// </summary>
		public static void StartWithWaitCursor(Action action)
		{
			Mouse.OverrideCursor = Cursors.Wait;
			Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
			{
				try
				{
					action();
				}
				catch (Exception ex)
				{
					MessageBox.ShowError("Wystąpił błąd podczas wykonywania operacji", ex);
				}
				finally
				{
					Mouse.OverrideCursor = null;
				}
			}), DispatcherPriority.Background);
		}
	}
}
