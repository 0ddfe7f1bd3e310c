/*
 * Models WPF's ImageDrawing as a Drawing that pairs an ImageSource with a Rect. Both are
 * serializable properties routed through the base GetProperty and SetProperty calls.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class ImageDrawing: Drawing
	{
		#region Constructors (1)

		public ImageDrawing() : base() { }

		#endregion Constructors

		#region Properties (2)

		public static AutomationProperty ImageSourceProperty = new AutomationProperty("ImageSource", typeof(ImageSource));
		[DataMember]
		public ImageSource ImageSource
		{
			get { return (ImageSource)GetProperty(ImageSourceProperty); }
			set { SetProperty(ImageSourceProperty, value); }
		}

		/// <summary>
		/// The property and its type are both named Rect. The getter's cast throws
		/// InvalidCastException when the stored value is not a Rect.
		/// </summary>
		public static AutomationProperty RectProperty = new AutomationProperty("Rect", typeof(Rect));
		[DataMember]
		public Rect Rect
		{
			get { return (Rect)GetProperty(RectProperty); }
			set { SetProperty(RectProperty, value); }
		}

		#endregion Properties

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.ImageDrawing, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
