/*
 * Title header with an image, a header line and a description; each property writes straight to
 * its child element.
 */
using System.Windows;
using System.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
	public partial class HeaderTitleControl : UserControl
	{
		public HeaderTitleControl()
		{
			InitializeComponent();
		}


		/// <summary>
		/// A null source leaves the image blank.
		/// </summary>
		public System.Windows.Media.ImageSource ImageSource
		{
			get { return _image.Source; }
			set { _image.Source = value; }
		}

		public string Header
		{
			get { return _header.Text; }
			set { _header.Text = value; }
		}

		public string Description
		{
			get { return _description.Text; }
			set { _description.Text = value; }
		}
	}
}
