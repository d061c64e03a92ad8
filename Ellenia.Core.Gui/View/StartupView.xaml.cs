using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Ellenia.Core.Gui.Model.Main;

namespace Ellenia.Core.Gui.View
{
	/// <summary>
	/// The login screen of the main window (DataContext: StartupViewModel); it shows while the
	/// model's IsVisible is set, and its password box is emptied whenever it shows or hides.
	/// </summary>
	public partial class StartupView : UserControl
	{
		public StartupView()
		{
			InitializeComponent();
			SetBinding(VisibilityProperty, new Binding("IsVisible") { Converter = new BooleanToVisibilityConverter() });
			Loaded += (s, e) => Model?.Refresh();
			IsVisibleChanged += OnIsVisibleChanged;
		}

		private StartupViewModel Model
		{
			get { return DataContext as StartupViewModel; }
		}

		private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			passwordTextBox1.Clear();
			if (IsVisible)
				Dispatcher.BeginInvoke(new System.Action(() => passwordTextBox1.Focus()));
		}

		/// <summary>
		/// A password box has no binding: its text is handed to the view model as typed.
		/// </summary>
		private void OnPasswordChanged(object sender, RoutedEventArgs e)
		{
			var model = Model;
			if (model != null)
				model.Password = passwordTextBox1.Password;
		}
	}
}
