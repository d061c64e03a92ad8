using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Ellenia.Core.Gui.Model.Base
{
	/// <summary>
	/// A dialog: the view model of a Window shown modally. Save checks the current page and closes
	/// with true when OnSaving agrees; Cancel closes with false when OnCanceling agrees.
	/// </summary>
	public class DialogModel : ValidationViewModel
	{
		private int _selectedPage;
		private bool _saveVisible = true;
		private bool _nextVisible;
		private bool _cancelVisible = true;
		private string _saveText = "Zapisz";
		private bool _closing;

		public DialogModel(Window view)
		{
			View = view;
			View.DataContext = this;
			View.Closing += OnViewClosing;
			View.Closed += (s, e) => OnClosed();
			SaveCommand = new DelegateCommand(OnSave);
			CancelCommand = new DelegateCommand(OnCancel);
		}

		public Window View { get; private set; }

		public ICommand SaveCommand { get; private set; }

		public ICommand CancelCommand { get; private set; }

		public int SelectedPage
		{
			get { return _selectedPage; }
			set
			{
				if (SetProperty(ref _selectedPage, value, () => SelectedPage))
					OnSelectedPageChanged();
			}
		}

		public bool SaveVisible
		{
			get { return _saveVisible; }
			set { SetProperty(ref _saveVisible, value, () => SaveVisible); }
		}

		public bool NextVisible
		{
			get { return _nextVisible; }
			set { SetProperty(ref _nextVisible, value, () => NextVisible); }
		}

		public bool CancelVisible
		{
			get { return _cancelVisible; }
			set { SetProperty(ref _cancelVisible, value, () => CancelVisible); }
		}

		public string SaveText
		{
			get { return _saveText; }
			set { SetProperty(ref _saveText, value, () => SaveText); }
		}

		/// <summary>
		/// Shows the dialog; true when it was saved.
		/// </summary>
		public bool Show()
		{
			OnInitialize();
			// The item is often given after the window was bound: the view reads everything anew.
			OnPropertyChanged(string.Empty);
			return View.ShowDialog() == true;
		}

		public bool Show(Window owner)
		{
			View.Owner = owner;
			return Show();
		}

		protected virtual void OnSelectedPageChanged()
		{
		}

		/// <summary>
		/// Called when the data is to be saved; false keeps the dialog open.
		/// </summary>
		protected virtual bool OnSaving()
		{
			return true;
		}

		/// <summary>
		/// Called when the dialog is to be closed without saving; false keeps it open.
		/// </summary>
		protected virtual bool OnCanceling()
		{
			return true;
		}

		protected virtual void OnClosed()
		{
		}

		private void OnSave()
		{
			if (ValidatePage(SelectedPage) && OnSaving())
				Close(true);
		}

		private void OnCancel()
		{
			if (OnCanceling())
				Close(false);
		}

		private void Close(bool result)
		{
			_closing = true;
			View.DialogResult = result;
			View.Close();
		}

		private void OnViewClosing(object sender, CancelEventArgs e)
		{
			// Closing the window by its frame counts as Cancel.
			if (!_closing && View.DialogResult == null)
				e.Cancel = !OnCanceling();
		}
	}
}
