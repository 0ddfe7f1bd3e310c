/*
 * Models WPF's PixelFormat with a single serializable virtual BitsPerPixel value.
 * ColorConvertedBitmap and FormatConvertedBitmap use this type for their DestinationFormat.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class PixelFormat: AutomationObject<PixelFormat>
	{
		#region Constructors (1)

		public PixelFormat() : base() { }

		#endregion Constructors

		#region Properties (1)

		public static AutomationProperty BitsPerPixelProperty = new AutomationProperty("BitsPerPixel", typeof(int));
		[DataMember]
		public virtual int BitsPerPixel
		{
			// This unboxes to int, so the stored value must be a boxed Int32. A null throws
			// NullReferenceException and other numeric types throw InvalidCastException.
			get { return (int)GetProperty(BitsPerPixelProperty); }
			set { SetProperty(BitsPerPixelProperty, value); }
		}

		#endregion Properties

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.PixelFormat, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
