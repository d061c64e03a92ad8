/*
 * Window behind MessageBox: the constructor sets the texts and chooses the buttons once, and the
 * handlers answer through DialogResult, true for Yes or OK and false for No, while the optional
 * action runs without answering.
 */
using System.Windows;
using Ellenia.Core.Gui.Model.Base;

namespace Ellenia.Core.Gui.View.Base
{
	/// <summary>
	/// The window of MessageBox: Yes/No for a question, OK otherwise, and an optional action.
	/// </summary>
	public partial class MessageBoxView : Window
	{
		private readonly MessageBoxAction _action;

		public MessageBoxView(string title, string message, string details, bool question, bool defaultNo, MessageBoxAction action)
		{
			InitializeComponent();
			Title = title;
			messageText.Text = message;
			_action = action;
			// Details appear only when given; null or empty leaves the text as the markup sets it.
			if (!string.IsNullOrEmpty(details))
			{
				detailsText.Text = details;
				detailsText.Visibility = Visibility.Visible;
			}
			if (action != null)
			{
				actionButton.Content = action.Title;
				actionButton.Visibility = Visibility.Visible;
			}
			// For a question, defaultNo makes Enter pick No instead of Yes.
			if (question)
			{
				(defaultNo ? noButton : yesButton).IsDefault = true;
			}
			else
			{
				// Without a question the Yes button becomes the single OK button, still answering
				// true.
				yesButton.Content = "OK";
				yesButton.IsDefault = true;
				noButton.Visibility = Visibility.Collapsed;
			}
		}

		private void OnYes(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}

		private void OnNo(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}

		private void OnAction(object sender, RoutedEventArgs e)
		{
			// Reached from actionButton, which the constructor makes visible only when an action
			// is given.
			_action.Action();
		}
	}
}
