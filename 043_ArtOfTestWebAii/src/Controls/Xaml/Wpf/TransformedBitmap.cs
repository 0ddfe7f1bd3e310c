/*
 * Models WPF's TransformedBitmap as a BitmapSource described by the bitmap it reads from and a
 * Transform. Both are serializable and routed through the base GetProperty and SetProperty calls.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class TransformedBitmap: BitmapSource
	{
		#region Constructors (1)

		public TransformedBitmap() : base() { }

		#endregion Constructors

		#region Properties (2)

		public static AutomationProperty SourceProperty = new AutomationProperty("Source", typeof(BitmapSource));
		[DataMember]
		public BitmapSource Source
		{
			get { return (BitmapSource)GetProperty(SourceProperty); }
			set { SetProperty(SourceProperty, value); }
		}

		/// <summary>
		/// Declared with the Transform type, not the Transform3D that Camera uses, so the two
		/// properties named Transform hold different wrapper types.
		/// </summary>
		public static AutomationProperty TransformProperty = new AutomationProperty("Transform", typeof(Transform));
		[DataMember]
		public Transform Transform
		{
			get { return (Transform)GetProperty(TransformProperty); }
			set { SetProperty(TransformProperty, value); }
		}

		#endregion Properties

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.Imaging.TransformedBitmap, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
