/*
 * Models WPF's MatrixCamera as a Camera subclass that adds view and projection Matrix3D values to
 * the inherited Transform. Each value is serializable and routed through the base GetProperty and
 * SetProperty calls.
 */
using System;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class MatrixCamera: Camera
	{
		#region Constructors (1)

		public MatrixCamera() : base() { }

		#endregion Constructors
		#region Properties (2)

		public static AutomationProperty ViewMatrixProperty = new AutomationProperty("ViewMatrix", typeof(Matrix3D));
		[DataMember]
		public Matrix3D ViewMatrix
		{
			get { return (Matrix3D)GetProperty(ViewMatrixProperty); }
			set { SetProperty(ViewMatrixProperty, value); }
		}

		/// <summary>
		/// This descriptor is separate from ViewMatrixProperty even though both hold Matrix3D
		/// values, so the two matrices never overwrite each other.
		/// </summary>
		public static AutomationProperty ProjectionMatrixProperty = new AutomationProperty("ProjectionMatrix", typeof(Matrix3D));
		[DataMember]
		public Matrix3D ProjectionMatrix
		{
			get { return (Matrix3D)GetProperty(ProjectionMatrixProperty); }
			set { SetProperty(ProjectionMatrixProperty, value); }
		}

		#endregion Properties

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.Media3D.MatrixCamera, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
