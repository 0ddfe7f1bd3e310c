/*
 * Models WPF's ColorConvertedBitmap as a BitmapSource subclass with four serializable properties:
 * the source bitmap, two color contexts and a target pixel format. Each accessor passes its own
 * static descriptor to the base GetProperty or SetProperty call and casts the result, and
 * DataContract serialization goes through these same accessors.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class ColorConvertedBitmap: BitmapSource
	{

		#region Constructors (1)

		public ColorConvertedBitmap() : base() { }

		#endregion Constructors
		#region Properties (4)

		public static AutomationProperty SourceProperty = new AutomationProperty("Source", typeof(BitmapSource));
		[DataMember]
		public BitmapSource Source
		{
			get { return (BitmapSource)GetProperty(SourceProperty); }
			set { SetProperty(SourceProperty, value); }
		}

		/// <summary>
		/// The source and destination contexts use separate descriptors of the same ColorContext
		/// type, so setting one never changes the other.
		/// </summary>
		public static AutomationProperty SourceColorContextProperty = new AutomationProperty("SourceColorContext", typeof(ColorContext));
		[DataMember]
		public ColorContext SourceColorContext
		{
			get { return (ColorContext)GetProperty(SourceColorContextProperty); }
			set { SetProperty(SourceColorContextProperty, value); }
		}

		public static AutomationProperty DestinationColorContextProperty = new AutomationProperty("DestinationColorContext", typeof(ColorContext));
		[DataMember]
		public ColorContext DestinationColorContext
		{
			get { return (ColorContext)GetProperty(DestinationColorContextProperty); }
			set { SetProperty(DestinationColorContextProperty, value); }
		}

		public static AutomationProperty DestinationFormatProperty = new AutomationProperty("DestinationFormat", typeof(PixelFormat));
		[DataMember]
		public PixelFormat DestinationFormat
		{
			// The cast throws InvalidCastException if the stored value is not a PixelFormat. A
			// null result passes through as null, since PixelFormat here is a class.
			get { return (PixelFormat)GetProperty(DestinationFormatProperty); }
			set { SetProperty(DestinationFormatProperty, value); }
		}

		#endregion Properties

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.Imaging.ColorConvertedBitmap, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
