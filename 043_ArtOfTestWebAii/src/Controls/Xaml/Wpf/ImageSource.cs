/*
 * Abstract base for the image wrappers. It reports WPF's ImageSource type name and replaces
 * object's default ToString with a call through InvokeMethod and a shared method descriptor.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public abstract class ImageSource: AutomationObject<ImageSource>
	{
		#region Constructors (1)

		public ImageSource() : base() { }

		#endregion Constructors

		#region Methods (2)

		// Public Methods (2) 

		public override string ToString()
		{
		    // The result is cast to string, so a null result is returned as null and a non-string
		    // result throws InvalidCastException.
		    return (string)InvokeMethod(ToStringMethod);
		}

		public override string GetRealType()
		{
			return "System.Windows.Media.ImageSource, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods

		public static AutomationMethod ToStringMethod = new AutomationMethod("ToString", typeof(string));
	}
}
