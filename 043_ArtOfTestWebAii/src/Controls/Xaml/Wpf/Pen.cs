/*
 * Models WPF's Pen with seven serializable properties: the Brush, thickness, three line caps, the
 * line join and the miter limit. Each accessor passes its static descriptor to the base
 * GetProperty or SetProperty call and casts the result. GeometryDrawing refers to this wrapper
 * through its Pen property.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
	[DataContract]
	public class Pen: AutomationObject<Pen>
	{
		#region Constructors (1)

		public Pen() : base() { }

		#endregion Constructors

		#region Properties (7)

		public static AutomationProperty BrushProperty = new AutomationProperty("Brush", typeof(Brush));
		[DataMember]
		public Brush Brush
		{
			get { return (Brush)GetProperty(BrushProperty); }
			set { SetProperty(BrushProperty, value); }
		}

		public static AutomationProperty ThicknessProperty = new AutomationProperty("Thickness", typeof(double));
		[DataMember]
		public Double Thickness
		{
			// This unboxes to double, so a stored int or float throws InvalidCastException and a
			// null throws NullReferenceException. MiterLimit below behaves the same way.
			get { return (double)GetProperty(ThicknessProperty); }
			set { SetProperty(ThicknessProperty, value); }
		}

		public static AutomationProperty StartLineCapProperty = new AutomationProperty("StartLineCap", typeof(PenLineCap));
		[DataMember]
		public PenLineCap StartLineCap
		{
			get { return (PenLineCap)GetProperty(StartLineCapProperty); }
			set { SetProperty(StartLineCapProperty, value); }
		}

		/// <summary>
		/// StartLineCap, EndLineCap and DashCap share the PenLineCap type but have distinct
		/// descriptors, so each cap is set independently.
		/// </summary>
		public static AutomationProperty EndLineCapProperty = new AutomationProperty("EndLineCap", typeof(PenLineCap));
		[DataMember]
		public PenLineCap EndLineCap
		{
			get { return (PenLineCap)GetProperty(EndLineCapProperty); }
			set { SetProperty(EndLineCapProperty, value); }
		}

		public static AutomationProperty DashCapProperty = new AutomationProperty("DashCap", typeof(PenLineCap));
		[DataMember]
		public PenLineCap DashCap
		{
			get { return (PenLineCap)GetProperty(DashCapProperty); }
			set { SetProperty(DashCapProperty, value); }
		}

		/// <summary>
		/// LineJoin uses the separate PenLineJoin type, so a PenLineCap value cannot be assigned to
		/// it.
		/// </summary>
		public static AutomationProperty LineJoinProperty = new AutomationProperty("LineJoin", typeof(PenLineJoin));
		[DataMember]
		public PenLineJoin LineJoin
		{
			get { return (PenLineJoin)GetProperty(LineJoinProperty); }
			set { SetProperty(LineJoinProperty, value); }
		}

		public static AutomationProperty MiterLimitProperty = new AutomationProperty("MiterLimit", typeof(double));
		[DataMember]
		public Double MiterLimit
		{
			get { return (double)GetProperty(MiterLimitProperty); }
			set { SetProperty(MiterLimitProperty, value); }
		}

		#endregion Properties

		#region Methods (1)

		public override string GetRealType()
		{
			return "System.Windows.Media.Pen, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}

		#endregion Methods
	}
}
