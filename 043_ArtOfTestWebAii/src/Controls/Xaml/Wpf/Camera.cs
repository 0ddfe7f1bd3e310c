/*
 * Abstract base for camera wrappers such as MatrixCamera. It holds one serializable Transform
 * value and reports the WPF Media3D Camera type name.
 */
using System;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public abstract class Camera: AutomationObject<Camera>
	{
		#region Constructors (1)

		public Camera() : base() { }

		#endregion Constructors

		#region Properties (1)

		/// <summary>
		/// One descriptor is shared by every Camera instance and subclass. Both accessors below
		/// pass it, so reads and writes address the same Transform entry.
		/// </summary>
		public static AutomationProperty TransformProperty = new AutomationProperty("Transform", typeof(Transform3D));
		[DataMember]
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.Transform3D Transform
		{
			get { return (ArtOfTest.WebAii.Controls.Xaml.Wpf.Transform3D)GetProperty(TransformProperty); }
			set { SetProperty(TransformProperty, value); }
		}

		#endregion Properties

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.Media3D.Camera, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
