/*
 * Derives from the local BitmapSource and adds only the assembly-qualified name of WPF's interop
 * InteropBitmap type.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class InteropBitmap: BitmapSource
	{
		#region Constructors (1)

		public InteropBitmap() : base() { }

		#endregion Constructors

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Interop.InteropBitmap, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
