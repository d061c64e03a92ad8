using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Ellenia.Core.Gui.View.Base;

namespace Ellenia.Core.Gui.Model.Base
{
	/// <summary>
	/// The start of the program: a splash window over which the steps run in order, each telling
	/// what it does; when all are done onDone gets the window, a failed step ends it with onError.
	/// </summary>
	public class SplashScreenViewModel : ViewModel
	{
		private readonly List<Tuple<Action, string>> _steps = new List<Tuple<Action, string>>();
		private string _text;

		public SplashScreenViewModel(string imageUri, Thickness textMargin, string text)
		{
			ImageUri = imageUri;
			TextMargin = textMargin;
			Text = text;
		}

		public string ImageUri { get; private set; }

		public Thickness TextMargin { get; private set; }

		public string Text
		{
			get { return _text; }
			set { SetProperty(ref _text, value, () => Text); }
		}

		public SplashScreenViewModel AddStep(Action step, string caption)
		{
			_steps.Add(Tuple.Create(step, caption));
			return this;
		}

		public void Start(string caption, Window owner, Action<Window> onDone, Action<Exception> onError)
		{
			Text = caption;
			var view = new SplashScreenView { DataContext = this, Owner = owner };
			view.Show();
			var ui = TaskScheduler.FromCurrentSynchronizationContext();
			Task.Run(() =>
			{
				foreach (var step in _steps)
				{
					Task.Factory.StartNew(() => Text = step.Item2, System.Threading.CancellationToken.None, TaskCreationOptions.None, ui).Wait();
					step.Item1();
				}
			}).ContinueWith(task =>
			{
				if (task.Exception != null)
				{
					var error = task.Exception.GetBaseException();
					MessageBox.ShowError(error.Message, error.InnerException, view);
					view.Close();
					onError(error);
				}
				else
				{
					onDone(view);
				}
			}, ui);
		}
	}
}
