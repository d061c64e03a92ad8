using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Ellenia.Core.Services.Model.Config;

namespace Ellenia.Core.Gui.View.Common
{
	/// <summary>
	/// Lets the user choose the templates of the scheme to print.
	/// </summary>
	public partial class TemplateSelectingView : UserControl
	{
		public static readonly DependencyProperty TemplatesProperty =
			DependencyProperty.Register("Templates", typeof(IList<Template>), typeof(TemplateSelectingView));

		public TemplateSelectingView()
		{
			InitializeComponent();
		}

		public IList<Template> Templates
		{
			get { return (IList<Template>)GetValue(TemplatesProperty); }
			set { SetValue(TemplatesProperty, value); }
		}
	}
}
