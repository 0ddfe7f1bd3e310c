/*
 * Models WPF's Media3D Viewport3DVisual as a Visual subclass that exposes a Camera and a Rect
 * viewport. Each is serializable and routed through the base GetProperty and SetProperty calls.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class Viewport3DVisual: Visual
	{
		#region Constructors (1)

		public Viewport3DVisual() : base() { }

		#endregion Constructors

		#region Properties (2)

		/// <summary>
		/// Typed as the abstract Camera, so a value passed in is a concrete subclass such as
		/// MatrixCamera, or null. Reads come back cast to Camera.
		/// </summary>
		public static AutomationProperty CameraProperty = new AutomationProperty("Camera", typeof(Camera));
		[DataMember]
		public Camera Camera
		{
			get { return (Camera)GetProperty(CameraProperty); }
			set { SetProperty(CameraProperty, value); }
		}

		public static AutomationProperty ViewportProperty = new AutomationProperty("Viewport", typeof(Rect));
		[DataMember]
		public Rect Viewport
		{
			get { return (Rect)GetProperty(ViewportProperty); }
			set { SetProperty(ViewportProperty, value); }
		}

		#endregion Properties

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.Media3D.Viewport3DVisual, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
