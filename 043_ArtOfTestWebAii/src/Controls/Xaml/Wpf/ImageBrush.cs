/*
 * Models WPF's ImageBrush as a TileBrush subclass whose only added member is the serializable
 * ImageSource it refers to.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class ImageBrush: TileBrush
	{
		#region Constructors (1)

		public ImageBrush() : base() { }

		#endregion Constructors

		#region Properties (1)

		/// <summary>
		/// The declared type is the abstract ImageSource, so any value passed to the setter is a
		/// concrete subclass instance, such as DrawingImage or D3DImage, or null.
		/// </summary>
		public static AutomationProperty ImageSourceProperty = new AutomationProperty("ImageSource", typeof(ImageSource));
		[DataMember]
		public ImageSource ImageSource
		{
			get { return (ImageSource)GetProperty(ImageSourceProperty); }
			set { SetProperty(ImageSourceProperty, value); }
		}

		#endregion Properties

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.ImageBrush, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
