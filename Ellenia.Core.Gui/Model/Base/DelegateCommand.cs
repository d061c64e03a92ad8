/*
 * Two ICommand wrappers over delegates: Execute runs the action only when CanExecute agrees, and a
 * missing canExecute allows every call; RaiseCanExecuteCommand fires CanExecuteChanged so bound
 * controls ask CanExecute again.
 */
using System;
using System.Windows.Input;

namespace Ellenia.Core.Gui.Model.Base
{
	/// <summary>
	/// A command that runs an action while canExecute allows it.
	/// </summary>
	public class DelegateCommand : ICommand
	{
		private readonly Action _execute;
		private readonly Func<bool> _canExecute;

		public DelegateCommand(Action execute) : this(execute, null)
		{
		}

		public DelegateCommand(Action execute, Func<bool> canExecute)
		{
			_execute = execute;
			_canExecute = canExecute;
		}

		public event EventHandler CanExecuteChanged;

		/// <summary>
		/// The parameter of the latest execution.
		/// </summary>
		public object Parameter { get; set; }

		public bool CanExecute(object parameter)
		{
			return _canExecute == null || _canExecute();
		}

		public void Execute(object parameter)
		{
			// The parameter is kept before the check, so it is recorded even when the action does
			// not run.
			Parameter = parameter;
			if (CanExecute(parameter))
				_execute();
		}

		public void RaiseCanExecuteCommand()
		{
			CanExecuteChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// A command that runs an action on its parameter.
	/// </summary>
	public class DelegateCommand<T> : ICommand
	{
		private readonly Action<T> _execute;
		private readonly Func<T, bool> _canExecute;

		public DelegateCommand(Action<T> execute) : this(execute, null)
		{
		}

		public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
		{
			_execute = execute;
			_canExecute = canExecute;
		}

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(object parameter)
		{
			// A parameter that is null or not a T reaches both delegates as default(T), e.g. null
			// for a reference type or 0 for int.
			return _canExecute == null || _canExecute(parameter is T ? (T)parameter : default(T));
		}

		public void Execute(object parameter)
		{
			if (CanExecute(parameter))
				_execute(parameter is T ? (T)parameter : default(T));
		}

		public void RaiseCanExecuteCommand()
		{
			CanExecuteChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
