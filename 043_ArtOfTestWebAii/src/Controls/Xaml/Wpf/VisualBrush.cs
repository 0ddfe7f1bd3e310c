/*
 * Models WPF's VisualBrush as a TileBrush subclass that holds a Visual and an AutoLayoutContent
 * flag. Both are serializable and routed through the base GetProperty and SetProperty calls.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class VisualBrush: TileBrush
	{
		#region Constructors (1)

		public VisualBrush() : base() { }

		#endregion Constructors

		#region Properties (2)

		/// <summary>
		/// The abstract Visual type admits ContainerVisual, Viewport3DVisual or another subclass.
		/// </summary>
		public static AutomationProperty VisualProperty = new AutomationProperty("Visual", typeof(Visual));
		[DataMember]
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.Visual Visual
		{
			get { return (ArtOfTest.WebAii.Controls.Xaml.Wpf.Visual)GetProperty(VisualProperty); }
			set { SetProperty(VisualProperty, value); }
		}

		public static AutomationProperty AutoLayoutContentProperty = new AutomationProperty("AutoLayoutContent", typeof(bool));
		[DataMember]
		public bool AutoLayoutContent
		{
			// This unboxes to bool, so a null result throws NullReferenceException rather than
			// reading as false.
			get { return (bool)GetProperty(AutoLayoutContentProperty); }
			set { SetProperty(AutoLayoutContentProperty, value); }
		}

		#endregion Properties

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.VisualBrush, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
