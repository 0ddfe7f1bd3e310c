/*
 * Describes WPF's CroppedBitmap by the bitmap it reads from and an Int32Rect region. Both are
 * serializable properties read and written through the base GetProperty and SetProperty calls
 * under static descriptors.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class CroppedBitmap: BitmapSource
	{
		#region Constructors (1)

		public CroppedBitmap() : base() { }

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
		/// The region is the local Int32Rect wrapper, which is itself an automation object. Its X,
		/// Y, Width and Height are therefore read through their own descriptors rather than held as
		/// plain fields.
		/// </summary>
		public static AutomationProperty SourceRectProperty = new AutomationProperty("SourceRect", typeof(Int32Rect));
		[DataMember]
		public Int32Rect SourceRect
		{
			get { return (Int32Rect)GetProperty(SourceRectProperty); }
			set { SetProperty(SourceRectProperty, value); }
		}

		#endregion Properties

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.Imaging.CroppedBitmap, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
