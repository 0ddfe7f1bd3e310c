/*
 * Models WPF's interop D3DImage as an ImageSource subclass with a single serializable flag,
 * IsFrontBufferAvailable.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class D3DImage: ImageSource
	{

		#region Constructors (1)

		public D3DImage() : base() { }

		#endregion Constructors
		#region Properties (1)

		public static AutomationProperty IsFrontBufferAvailableProperty = new AutomationProperty("IsFrontBufferAvailable", typeof(bool));
		[DataMember]
		public bool IsFrontBufferAvailable
		{
			// This unboxes to bool, so a null from GetProperty throws NullReferenceException and a
			// value of another type throws InvalidCastException, rather than yielding false.
			get { return (bool)GetProperty(IsFrontBufferAvailableProperty); }
			set { SetProperty(IsFrontBufferAvailableProperty, value); }
		}

		#endregion Properties

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Interop.D3DImage, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
