using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace Ellenia.Core.Gui.Model.Base
{
	/// <summary>
	/// View model whose data is checked page by page; each failed check marks its property, which
	/// the view shows through IDataErrorInfo.
	/// </summary>
	public class ValidationViewModel : ViewModel, IDataErrorInfo
	{
		private readonly Dictionary<string, string> _errors = new Dictionary<string, string>();
		private bool _validatingPage;

		/// <summary>
		/// Checks one property; true when its value is valid. Within a page's validation the first
		/// failed check of a property stands; a check run alone clears its error when it passes.
		/// </summary>
		protected bool Validate<T>(Expression<Func<T>> property, Func<T, bool> isInvalid, string message)
		{
			var name = PropertyName(property);
			var invalid = isInvalid(property.Compile()());
			if (invalid && !(_validatingPage && _errors.ContainsKey(name)))
				_errors[name] = message;
			else if (!invalid && !_validatingPage)
				_errors.Remove(name);
			OnPropertyChanged(name);
			OnPropertyChanged(() => ErrorMessage);
			return !invalid;
		}

		/// <summary>
		/// Runs the checks of the page; the base answers whether all of them passed.
		/// </summary>
		protected virtual bool OnValidate(int page)
		{
			return !_errors.Any();
		}

		/// <summary>
		/// Runs the checks of the first page afresh.
		/// </summary>
		public bool RunValidation()
		{
			return ValidatePage(0);
		}

		protected bool ValidatePage(int page)
		{
			_errors.Clear();
			_validatingPage = true;
			try { return OnValidate(page) && !_errors.Any(); }
			finally { _validatingPage = false; }
		}

		/// <summary>
		/// The first failed check's message, or null.
		/// </summary>
		public string ErrorMessage
		{
			get { return _errors.Values.FirstOrDefault(); }
		}

		public string Error
		{
			get { return ErrorMessage; }
		}

		public string this[string columnName]
		{
			get
			{
				string message;
				return columnName != null && _errors.TryGetValue(columnName, out message) ? message : null;
			}
		}
	}
}
