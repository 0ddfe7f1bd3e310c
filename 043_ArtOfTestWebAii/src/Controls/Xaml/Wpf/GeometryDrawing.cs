/*
 * Models WPF's GeometryDrawing as a Drawing built from a Brush, a Pen and a Geometry. Each is a
 * serializable property backed by a static descriptor and the base GetProperty and SetProperty
 * calls.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class GeometryDrawing: Drawing
	{
		#region Constructors (1)

		public GeometryDrawing() : base() { }

		#endregion Constructors

		#region Properties (3)

		public static AutomationProperty BrushProperty = new AutomationProperty("Brush", typeof(Brush));
		[DataMember]
		public Brush Brush
		{
			get { return (Brush)GetProperty(BrushProperty); }
			set { SetProperty(BrushProperty, value); }
		}

		/// <summary>
		/// Pen is the local wrapper, whose thickness, caps and join are separate automation
		/// properties of their own.
		/// </summary>
		public static AutomationProperty PenProperty = new AutomationProperty("Pen", typeof(Pen));
		[DataMember]
		public Pen Pen
		{
			get { return (Pen)GetProperty(PenProperty); }
			set { SetProperty(PenProperty, value); }
		}

		public static AutomationProperty GeometryProperty = new AutomationProperty("Geometry", typeof(Geometry));
		[DataMember]
		public Geometry Geometry
		{
			get { return (Geometry)GetProperty(GeometryProperty); }
			set { SetProperty(GeometryProperty, value); }
		}

		#endregion Properties

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.GeometryDrawing, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
