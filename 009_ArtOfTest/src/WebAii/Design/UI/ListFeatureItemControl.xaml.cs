/*
 * One list entry pairing an image with a label and a description; the properties forward to child
 * elements and store nothing themselves.
 */
using System.Windows;
using System.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
	public partial class ListFeatureItemControl : UserControl
	{
		public ListFeatureItemControl()
		{
			InitializeComponent();
		}


		public System.Windows.Media.ImageSource ImageSource
		{
			get { return _image.Source;}
			set { _image.Source = value; }
		}

		public string Label
		{
			get { return _label.Text; }
			set { _label.Text = value; }
		}

		public string Description
		{
			get { return _description.Text; }
			set { _description.Text = value; }
		}
	}
}
