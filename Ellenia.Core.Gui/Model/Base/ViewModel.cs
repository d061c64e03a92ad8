/*
 * Base of view models: setters store values through SetProperty, which raises PropertyChanged only
 * on a real change and reports it, so callers can run follow-up work; names come from lambdas like
 * () => Items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Ellenia.Core.Gui.Model.Base
{
	/// <summary>
	/// Base of view models: properties that tell the view when they change.
	/// </summary>
	public class ViewModel : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Called once before the view model is first shown.
		/// </summary>
		protected virtual void OnInitialize()
		{
		}

		protected bool SetProperty<T>(ref T field, T value, Expression<Func<T>> property)
		{
			return SetProperty(ref field, value, PropertyName(property));
		}

		protected bool SetProperty<T>(ref T field, T value, string propertyName)
		{
			// Equal values, by the type's default comparer, leave the field unchanged and raise no
			// event.
			if (EqualityComparer<T>.Default.Equals(field, value))
				return false;

			field = value;
			OnPropertyChanged(propertyName);
			return true;
		}

		protected void OnPropertyChanged<T>(Expression<Func<T>> property)
		{
			OnPropertyChanged(PropertyName(property));
		}

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected static string PropertyName<T>(Expression<Func<T>> property)
		{
			// A value-type property arrives wrapped in a conversion (UnaryExpression), hence the
			// unwrap; any other lambda body yields null.
			var body = property.Body as MemberExpression ?? (property.Body as UnaryExpression)?.Operand as MemberExpression;
			return body?.Member.Name;
		}
	}
}
