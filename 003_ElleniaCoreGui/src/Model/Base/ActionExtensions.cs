using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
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
		/// Runs the action on a background thread with the wait cursor shown until it ends; a
		/// failure is shown to the user.
		/// </summary>
		public static void StartWithWaitCursor(Action action)
		{
			Mouse.OverrideCursor = Cursors.Wait;
			Task.Run(action).ContinueWith(task =>
			{
				Mouse.OverrideCursor = null;
				if (task.Exception != null)
					MessageBox.ShowError("Wystąpił błąd podczas wykonywania operacji", task.Exception.GetBaseException());
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}
	}
}
