/*
 * Header panel with an image, help text and a help icon; each property passes straight through to
 * its child element and keeps no state of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
	public partial class DescriptiveHeaderPanel : UserControl
	{
		public DescriptiveHeaderPanel()
		{
			InitializeComponent();
		}


		public Style ImageStyle
		{
			get { return _panelImage.Style; }
			set { _panelImage.Style = value; }
		}

		public System.Windows.Media.ImageSource ImageSource
		{
			get { return _panelImage.Source; }
			set { _panelImage.Source = value; }
		}

		public Visibility ImageVisibility
		{
			get { return _panelImage.Visibility; }
			set { _panelImage.Visibility = value; }
		}

		public string HelpText
		{
			get { return _helpText.Text; }
			set { _helpText.Text = value; }
		}

		/// <summary>
		/// Any object works here, so the tip may be plain text or a whole UI element.
		/// </summary>
		public object HelpTip
		{
			get { return _helpIcon.ToolTip; }
			set { _helpIcon.ToolTip = value; }
		}
	}
}
