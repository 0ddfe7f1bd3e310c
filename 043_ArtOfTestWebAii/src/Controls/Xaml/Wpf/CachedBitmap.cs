/*
 * Derives from the local BitmapSource and adds nothing except the assembly-qualified name of the
 * PresentationCore CachedBitmap type it stands for.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class CachedBitmap: BitmapSource
	{
		#region Constructors (1)

		public CachedBitmap() : base() { }

		#endregion Constructors

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.Imaging.CachedBitmap, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
