/*
 * Models WPF's DrawingImage as an ImageSource whose content is one Drawing held in a serializable
 * property.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class DrawingImage: ImageSource
	{
		#region Constructors (1)

		public DrawingImage() : base() { }

		#endregion Constructors

		#region Properties (1)

		/// <summary>
		/// The descriptor's declared type is the Drawing base, so the setter accepts any subclass,
		/// such as GeometryDrawing or ImageDrawing. The getter returns the value cast to Drawing.
		/// </summary>
		public static AutomationProperty DrawingProperty = new AutomationProperty("Drawing", typeof(Drawing));
		[DataMember]
		public Drawing Drawing
		{
			get { return (Drawing)GetProperty(DrawingProperty); }
			set { SetProperty(DrawingProperty, value); }
		}

		#endregion Properties

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.DrawingImage, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
