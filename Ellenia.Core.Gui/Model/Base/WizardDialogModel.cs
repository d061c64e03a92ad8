using System.Windows;
using System.Windows.Input;

namespace Ellenia.Core.Gui.Model.Base
{
	/// <summary>
	/// A dialog of several pages: Next checks the page and moves on, Back returns; Save is offered
	/// on the last page.
	/// </summary>
	public class WizardDialogModel : DialogModel
	{
		public WizardDialogModel(Window view, int pageCount) : base(view)
		{
			PageCount = pageCount;
			NextCommand = new DelegateCommand(() => { if (ValidatePage(SelectedPage)) OnNext(); });
			BackCommand = new DelegateCommand(() => OnBack(), () => SelectedPage > 0);
			NextVisible = pageCount > 1;
			SaveVisible = !NextVisible;
		}

		public int PageCount { get; private set; }

		public ICommand NextCommand { get; private set; }

		public ICommand BackCommand { get; private set; }

		protected virtual bool OnNext()
		{
			SelectedPage++;
			return true;
		}

		protected virtual bool OnBack()
		{
			SelectedPage--;
			return true;
		}

		protected override void OnSelectedPageChanged()
		{
			NextVisible = SelectedPage < PageCount - 1;
			SaveVisible = !NextVisible;
			((DelegateCommand)BackCommand)?.RaiseCanExecuteCommand();
		}
	}

	/// <summary>
	/// A dialog of several pages that edits one item.
	/// </summary>
	public class WizardDialogModel<T> : WizardDialogModel
	{
		private T _item;

		public WizardDialogModel(Window view, int pageCount) : base(view, pageCount)
		{
		}

		public T Item
		{
			get { return _item; }
			set { SetProperty(ref _item, value, () => Item); }
		}
	}
}
