/*
 * Defines verification descriptors for chart series elements, each pairing a lowercase key string
 * and a ChartSeries wrapper type with a string- or double-typed base descriptor. Each class
 * answers a property name by casting ControlElement to its wrapper and reading one member, and
 * throws InvalidOperationException for any name its switch does not list. Each also implements
 * IQuickTasks by returning a new array of quick-task objects named after the properties it reads.
 * The label-text classes also override ExtractData to put the current LabelText into a
 * DescriptorValueStore under PropertyName. Serialized data carries the RadChart-prefixed
 * DataContract names, not the class names, so those names must stay fixed.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
#region Silverlight

using ArtOfTest.WebAii.Silverlight;

#endregion



using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Xaml.Common;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml.Charting.Series;


namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
	/// <summary>
	/// Verifies the ChartType string of a spline series. Its DataContract name differs from the
	/// class name, so renaming the class leaves serialized data readable, but changing the Name
	/// argument would not.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadChartSplineSeriesTypeVerification")]
	public class SplineSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		#region ***Constructors***

		/// <summary>
		/// Gives the base only the key and the wrapper type. Element, value and property name are
		/// left to whatever the base class does without them.
		/// </summary>
		public SplineSeriesTypeVerification() :base("spline", typeof(ChartSeriesSpline))	{}

		/// <summary>
		/// The description is always "Series type" here, whatever propertyName is passed. The key
		/// and wrapper type must name the same series kind, or the cast in GetValueByProperty reads
		/// the wrong wrapper.
		/// </summary>
		public SplineSeriesTypeVerification( FrameworkElement element, object value, string propertyName)
			: base("spline", element, value, typeof(ChartSeriesSpline), propertyName, "Series type"){}

		#endregion
		
		
		#region ***Methods***
		
		/// <summary>
		/// Protected override with no caller in this class, so it runs only through the base
		/// descriptor's own logic. Only "ChartType" is answered.
		/// </summary>
		protected override object GetValueByProperty(String name) 
		{
			// The cast is done before the switch, so it happens even for names that end in the
			// default branch.
			ChartSeriesSpline contextEl = ControlElement.CastAs<ChartSeriesSpline>();

			// A C# string switch compares case-sensitively, so "charttype" falls to the default
			// branch and throws.
			switch(name)
			{
				case ("ChartType"):
                    return contextEl.ChartType;

				// A null name matches no case and lands here too. The concatenation then yields
				// "Property: []." in the message.
				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		/// <summary>
		/// Returns a new one-element array on every call, so callers can keep or change it without
		/// affecting later calls.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new SplineSeriesTypeQuickTask() };
		}

		#endregion	
	}

	/// <summary>
	/// Same pattern as the spline type check, bound to the "splinerange" key and
	/// ChartSeriesSplineRange.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadChartSplineRangeSeriesTypeVerification")]
	public class SplineRangeSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		#region ***Constructors***

		public SplineRangeSeriesTypeVerification() :base("splinerange", typeof(ChartSeriesSplineRange))	{}

		/// <summary>
		/// As with the other type checks, the description is fixed to "Series type" and only the
		/// key and wrapper differ.
		/// </summary>
		public SplineRangeSeriesTypeVerification( FrameworkElement element, object value, string propertyName)
			: base("splinerange", element, value, typeof(ChartSeriesSplineRange), propertyName, "Series type"){}

		#endregion
		
		
		#region ***Methods***
		
		/// <summary>
		/// Casts to ChartSeriesSplineRange. Any name other than "ChartType" throws.
		/// </summary>
		protected override object GetValueByProperty(String name) 
		{
			ChartSeriesSplineRange contextEl = ControlElement.CastAs<ChartSeriesSplineRange>();

			switch(name)
			{
				case ("ChartType"):
                    return contextEl.ChartType;

				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		/// <summary>
		/// One quick task, matching the single property this class reads.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new SplineRangeSeriesTypeQuickTask() };
		}

		#endregion	
	}


	/// <summary>
	/// ChartType check for the "stackedarea100" key, reading through ChartSeriesStackedArea100.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadChartStackedArea100SeriesTypeVerification")]
	public class StackedArea100SeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		#region ***Constructors***

		/// <summary>
		/// Same key string as the other stacked-area-100 classes below. Each class repeats it
		/// rather than sharing a constant, so a change must be made in every copy.
		/// </summary>
		public StackedArea100SeriesTypeVerification() :base("stackedarea100", typeof(ChartSeriesStackedArea100))	{}

		public StackedArea100SeriesTypeVerification( FrameworkElement element, object value, string propertyName)
			: base("stackedarea100", element, value, typeof(ChartSeriesStackedArea100), propertyName, "Series type"){}
	
		#endregion
		
		
		#region ***Methods***
		
		/// <summary>
		/// Only "ChartType" is handled. The value comes straight from the wrapper without
		/// conversion.
		/// </summary>
		protected override object GetValueByProperty(String name) 
		{
			ChartSeriesStackedArea100 contextEl = ControlElement.CastAs<ChartSeriesStackedArea100>();

			switch(name)
			{
				case ("ChartType"):
                    return contextEl.ChartType;

				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		/// <summary>
		/// The returned array holds a single StackedArea100SeriesTypeQuickTask.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new StackedArea100SeriesTypeQuickTask() };
		}

		#endregion	
	}

	/// <summary>
	/// ChartType check for the "stackedarea" key, which differs from "stackedarea100" only by the
	/// suffix.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadChartStackedAreaSeriesTypeVerification")]
	public class StackedAreaSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
	{
		#region ***Constructors***

		/// <summary>
		/// Key and wrapper type here must stay paired with those used by the other stacked-area
		/// classes in this file.
		/// </summary>
		public StackedAreaSeriesTypeVerification() :base("stackedarea", typeof(ChartSeriesStackedArea))	{}

		public StackedAreaSeriesTypeVerification( FrameworkElement element, object value, string propertyName)
			: base("stackedarea", element, value, typeof(ChartSeriesStackedArea), propertyName, "Series type"){}
	
		#endregion
		
		
		#region ***Methods***
		
		/// <summary>
		/// Reads ChartType through ChartSeriesStackedArea and throws on any other name.
		/// </summary>
		protected override object GetValueByProperty(String name) 
		{
			ChartSeriesStackedArea contextEl = ControlElement.CastAs<ChartSeriesStackedArea>();

			switch(name)
			{
				case ("ChartType"):
                    return contextEl.ChartType;

				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		/// <summary>
		/// New array per call, holding one StackedAreaSeriesTypeQuickTask.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new StackedAreaSeriesTypeQuickTask() };
		}

		#endregion	
	}


	/// <summary>
	/// Double-typed descriptor that serves two properties, BarHeight and BarWidth, of a
	/// stacked-bar-100 series. Which one is checked depends on the property name given to the base.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadChartStackedBar100SeriesDimensionsVerification")]
	public class StackedBar100SeriesDimensionsVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
	{
		#region ***Constructors***

        /// <summary>
        /// Parameterless form: no description is passed, unlike the four-argument constructor.
        /// </summary>
        public StackedBar100SeriesDimensionsVerification() :base("stackedbar100", typeof(ChartSeriesStackedBar100))	{}
   
		/// <summary>
		/// Unlike the string type checks, the caller supplies propertyDescription, because one
		/// class covers both dimensions. For example, propertyName "BarWidth" reads the bar width
		/// below.
		/// </summary>
		public StackedBar100SeriesDimensionsVerification( FrameworkElement element, object value, String propertyName, String propertyDescription)
			: base("stackedbar100", element, value, typeof(ChartSeriesStackedBar100), propertyName, propertyDescription){}
	
		#endregion
		
		#region ***Methods***
		
		/// <summary>
		/// Two names are handled. For example, "BarHeight" returns contextEl.BarHeight; "Height"
		/// matches neither case and throws.
		/// </summary>
		protected override object GetValueByProperty(String name) 
		{
			ChartSeriesStackedBar100 contextEl = ControlElement.CastAs<ChartSeriesStackedBar100>();

			switch(name)
			{
				case ("BarHeight"):
                    return contextEl.BarHeight;

                case ("BarWidth"):
                    return contextEl.BarWidth;

				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

        /// <summary>
        /// Two quick tasks, height then width, in the same order as the switch cases. Adding a
        /// dimension means adding both a case and a task.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] {   new StackedBar100SeriesBarHeightQuickTask(),
																    new StackedBar100SeriesBarWidthQuickTask()};
		}

		#endregion	
	}

    /// <summary>
    /// String descriptor for the LabelText of a spline series. It shares the "spline" key with
    /// SplineSeriesTypeVerification but has its own contract name.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartSplineSeriesLabelTextVerification")]
    public class SplineSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region ***Constructors***

        public SplineSeriesLabelTextVerification() : base("spline", typeof(ChartSeriesSpline)) { }

        /// <summary>
        /// The description is fixed to "Spline series label text".
        /// </summary>
        public SplineSeriesLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("spline", element, value, typeof(ChartSeriesSpline), propertyName, "Spline series label text") { }

        #endregion

        #region ***Base Verification Methods***

        /// <summary>
        /// Stores the current LabelText under this descriptor's PropertyName, so the stored key
        /// follows whatever name was given at construction. It reads through As, while
        /// GetValueByProperty uses CastAs.
        /// </summary>
        public override void ExtractData(IApplication hostApp, DescriptorValueStore dataStore)
        {
            // dataStore.Add receives the key and value in one step. Whether a repeated key is
            // allowed is decided by DescriptorValueStore, not here.
            dataStore.Add(this.PropertyName, this.ControlElement.As<ChartSeriesSpline>().LabelText);
        }

        #endregion

        #region ***Methods***

        /// <summary>
        /// Here the element is cast to ChartSeriesSpline, as in ExtractData.
        /// </summary>
        protected override object GetValueByProperty(String name)
        {
            ChartSeriesSpline contextEl = ControlElement.CastAs<ChartSeriesSpline>();

            switch (name)
            {
                case ("LabelText"):
                    return contextEl.LabelText;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SplineSeriesLabelTextQuickTask() };
        }

        #endregion
    }

    /// <summary>
    /// LabelText check for stacked-area-100 series, following the same extract-and-read pattern as
    /// the spline label class.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartStackedArea100SeriesLabelTextVerification")]
    public class StackedArea100SeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region ***Constructors***

        public StackedArea100SeriesLabelTextVerification() : base("stackedarea100", typeof(ChartSeriesStackedArea100)) { }

        public StackedArea100SeriesLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("stackedarea100", element, value, typeof(ChartSeriesStackedArea100), propertyName, "Stacked area 100 series label text") { }
        #endregion

        #region ***Base Verification Methods***

        /// <summary>
        /// Reads LabelText through As&lt;ChartSeriesStackedArea100&gt; and stores it under
        /// PropertyName.
        /// </summary>
        public override void ExtractData(IApplication hostApp, DescriptorValueStore dataStore)
        {
            dataStore.Add(this.PropertyName, this.ControlElement.As<ChartSeriesStackedArea100>().LabelText);
        }

        #endregion

        #region ***Methods***

        /// <summary>
        /// Reads through ChartSeriesStackedArea100. Only "LabelText" is handled.
        /// </summary>
        protected override object GetValueByProperty(String name)
        {
            ChartSeriesStackedArea100 contextEl = ControlElement.CastAs<ChartSeriesStackedArea100>();

            switch (name)
            {
                case ("LabelText"):
                    return contextEl.LabelText;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new StackedArea100SeriesLabelTextQuickTask() };
        }

        #endregion
    }

    /// <summary>
    /// LabelText check for the "stackedarea" key.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartStackedAreaSeriesLabelTextVerification")]
    public class StackedAreaSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region ***Constructors***

        public StackedAreaSeriesLabelTextVerification() : base("stackedarea", typeof(ChartSeriesStackedArea)) { }

        public StackedAreaSeriesLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("stackedarea", element, value, typeof(ChartSeriesStackedArea), propertyName, "Stacked area series label text") { }

        #endregion

        #region ***Base Verification Methods***

        /// <summary>
        /// Same extraction as the other label classes, using the ChartSeriesStackedArea wrapper.
        /// </summary>
        public override void ExtractData(IApplication hostApp, DescriptorValueStore dataStore)
        {
            dataStore.Add(this.PropertyName, this.ControlElement.As<ChartSeriesStackedArea>().LabelText);
        }

        #endregion

        #region ***Methods***

        /// <summary>
        /// Reads through ChartSeriesStackedArea. Only "LabelText" is handled.
        /// </summary>
        protected override object GetValueByProperty(String name)
        {
            ChartSeriesStackedArea contextEl = ControlElement.CastAs<ChartSeriesStackedArea>();

            switch (name)
            {
                case ("LabelText"):
                    return contextEl.LabelText;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new StackedAreaSeriesLabelTextQuickTask() };
        }

        #endregion
    }

    /// <summary>
    /// LabelText check for stacked-bar-100 series. It shares its key and wrapper with the
    /// dimensions and color classes.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartStackedBar100SeriesLabelTextVerification")]
    public class StackedBar100SeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region ***Constructors***

        public StackedBar100SeriesLabelTextVerification() : base("stackedbar100", typeof(ChartSeriesStackedBar100)) { }

        public StackedBar100SeriesLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("stackedbar100", element, value, typeof(ChartSeriesStackedBar100), propertyName, "Stacked bar 100 series label text") { }

        #endregion

        #region ***Base Verification Methods***

        /// <summary>
        /// Stores LabelText read through As&lt;ChartSeriesStackedBar100&gt; under PropertyName.
        /// </summary>
        public override void ExtractData(IApplication hostApp, DescriptorValueStore dataStore)
        {
            dataStore.Add(this.PropertyName, this.ControlElement.As<ChartSeriesStackedBar100>().LabelText);
        }

        #endregion

        #region ***Methods***

        /// <summary>
        /// Reads through ChartSeriesStackedBar100. Only "LabelText" is handled.
        /// </summary>
        protected override object GetValueByProperty(String name)
        {
            ChartSeriesStackedBar100 contextEl = ControlElement.CastAs<ChartSeriesStackedBar100>();

            switch (name)
            {
                case ("LabelText"):
                    return contextEl.LabelText;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        /// <summary>
        /// One quick task, matching the single LabelText case.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new StackedBar100SeriesLabelTextQuickTask() };
        }

        #endregion
    }


	/// <summary>
	/// Double descriptor covering the four start and end coordinates of a spline series. The
	/// property name chooses the coordinate.
	/// </summary>
	[Serializable]
	[DataContract(Name = "RadChartSplineSeriesStartEndPointPropertyVerification")]
    public class SplineSeriesStartEndPointPropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
	{
		#region ***Constructors***

		public SplineSeriesStartEndPointPropertyVerification() :base("spline", typeof(ChartSeriesSpline))	{}

		/// <summary>
		/// The caller supplies the description, since the text differs across the four coordinates.
		/// </summary>
		public SplineSeriesStartEndPointPropertyVerification( FrameworkElement element, object value, string propertyName, string propertyDescription)
			: base("spline", element, value, typeof(ChartSeriesSpline), propertyName, propertyDescription){}

		#endregion
		
		
		#region ***Methods***
		
		/// <summary>
		/// Maps each of the four coordinate names to its wrapper member. For example, "EndPointY"
		/// returns contextEl.EndPointY, and any other name throws.
		/// </summary>
		protected override object GetValueByProperty(String name) 
		{
			ChartSeriesSpline contextEl = ControlElement.CastAs<ChartSeriesSpline>();

			switch(name)
			{
				case ("StartPointX"):
                    return contextEl.StartPointX;

				case ("StartPointY"):
					return contextEl.StartPointY;

				case ("EndPointX"):
					return contextEl.EndPointX;

				case ("EndPointY"):
					return contextEl.EndPointY;

				default:
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
		}

		/// <summary>
		/// Four quick tasks, listed in the same start-X, start-Y, end-X, end-Y order as the switch
		/// cases.
		/// </summary>
		public IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new SplineSeriesStartPointXPropertyQuickTask(), 
																	  new SplineSeriesStartPointYPropertyQuickTask(),
																	  new SplineSeriesEndPointXPropertyQuickTask(),
                                                                      new SplineSeriesEndPointYPropertyQuickTask()};
		}

		#endregion	
	}

    /// <summary>
    /// Same four-coordinate check as the spline class, bound to the "stackedarea" key and
    /// ChartSeriesStackedArea.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartStackedAreaSeriesStartEndPointPropertyVerification")]
    public class StackedAreaSeriesStartEndPointPropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        #region ***Constructors***

        public StackedAreaSeriesStartEndPointPropertyVerification() : base("stackedarea", typeof(ChartSeriesStackedArea)) { }

        public StackedAreaSeriesStartEndPointPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("stackedarea", element, value, typeof(ChartSeriesStackedArea), propertyName, propertyDescription) { }

        #endregion


        #region ***Methods***

        /// <summary>
        /// Handles StartPointX, StartPointY, EndPointX and EndPointY, and throws on anything else.
        /// </summary>
        protected override object GetValueByProperty(String name)
        {
            ChartSeriesStackedArea contextEl = ControlElement.CastAs<ChartSeriesStackedArea>();

            switch (name)
            {
                case ("StartPointX"):
                    return contextEl.StartPointX;

                case ("StartPointY"):
                    return contextEl.StartPointY;

                case ("EndPointX"):
                    return contextEl.EndPointX;

                case ("EndPointY"):
                    return contextEl.EndPointY;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        /// <summary>
        /// One quick task per coordinate, in switch order.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new StackedAreaSeriesStartPointXPropertyQuickTask(), 
																	  new StackedAreaSeriesStartPointYPropertyQuickTask(),
																	  new StackedAreaSeriesEndPointXPropertyQuickTask(),
																      new StackedAreaSeriesEndPointYPropertyQuickTask()};
        }

        #endregion	
    }

    /// <summary>
    /// Four-coordinate check for stacked-area-100 series.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartStackedArea100SeriesStartEndPointPropertyVerification")]
    public class StackedArea100SeriesStartEndPointPropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        #region ***Constructors***

        public StackedArea100SeriesStartEndPointPropertyVerification() : base("stackedarea100", typeof(ChartSeriesStackedArea100)) { }

        public StackedArea100SeriesStartEndPointPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("stackedarea100", element, value, typeof(ChartSeriesStackedArea100), propertyName, propertyDescription) { }
        #endregion


        #region ***Methods***

        /// <summary>
        /// Same four names as the other start/end classes, read through ChartSeriesStackedArea100.
        /// </summary>
        protected override object GetValueByProperty(String name)
        {
            ChartSeriesStackedArea100 contextEl = ControlElement.CastAs<ChartSeriesStackedArea100>();

            switch (name)
            {
                case ("StartPointX"):
                    return contextEl.StartPointX;

                case ("StartPointY"):
                    return contextEl.StartPointY;

                case ("EndPointX"):
                    return contextEl.EndPointX;

                case ("EndPointY"):
                    return contextEl.EndPointY;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        /// <summary>
        /// Quick tasks follow the same coordinate order as the other start/end classes.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new StackedArea100SeriesStartPointXPropertyQuickTask(), 
																	  new StackedArea100SeriesStartPointYPropertyQuickTask(),
																	  new StackedArea100SeriesEndPointXPropertyQuickTask(),
																      new StackedArea100SeriesEndPointYPropertyQuickTask()};
        }

        #endregion	
    }


    /// <summary>
    /// String descriptor for the stacked-area series color. The property name it answers carries
    /// the series kind in it.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartStackedAreaSeriesColorVerification")]
    public class StackedAreaSeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region ***Constructors***

        public StackedAreaSeriesColorVerification() : base("stackedarea", typeof(ChartSeriesStackedArea)) { }

        /// <summary>
        /// The description is fixed to "Stacked area series color".
        /// </summary>
        public StackedAreaSeriesColorVerification(FrameworkElement element, object value, string propertyName)
            : base("stackedarea", element, value, typeof(ChartSeriesStackedArea), propertyName, "Stacked area series color") { }
        #endregion


        #region ***Methods***

        /// <summary>
        /// Only "StackedAreaSeriesColorValue" is accepted. Passing the stacked-area-100 name here
        /// throws, even though the two names look alike.
        /// </summary>
        protected override object GetValueByProperty(String name)
        {
            ChartSeriesStackedArea contextEl = ControlElement.CastAs<ChartSeriesStackedArea>();

            switch (name)
            {
                case ("StackedAreaSeriesColorValue"):
                    return contextEl.StackedAreaSeriesColorValue;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        /// <summary>
        /// A single color quick task.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new StackedAreaSeriesColorQuickTask() };
        }

        #endregion	
    }

    /// <summary>
    /// Color check for stacked-area-100 series, reading its own differently named color member.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartStackedArea100SeriesColorVerification")]
    public class StackedArea100SeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region ***Constructors***

        public StackedArea100SeriesColorVerification() : base("stackedarea100", typeof(ChartSeriesStackedArea100)) { }

        public StackedArea100SeriesColorVerification(FrameworkElement element, object value, string propertyName)
            : base("stackedarea100", element, value, typeof(ChartSeriesStackedArea100), propertyName, "Stacked area 100 series color") { }
        #endregion


        #region ***Methods***

        protected override object GetValueByProperty(String name)
        {
            ChartSeriesStackedArea100 contextEl = ControlElement.CastAs<ChartSeriesStackedArea100>();

            switch (name)
            {
                // The case label and the member share the exact name
                // "StackedArea100SeriesColorValue", so renaming one means renaming the other.
                case ("StackedArea100SeriesColorValue"):
                    return contextEl.StackedArea100SeriesColorValue;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        /// <summary>
        /// Returns one StackedArea100SeriesColorQuickTask in a new array.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new StackedArea100SeriesColorQuickTask() };
        }

        #endregion	
    }

    /// <summary>
    /// Color check for stacked-bar-100 series, the last of the three color descriptors.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartStackedBar100SeriesColorVerification")]
    public class StackedBar100SeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region ***Constructors***

        public StackedBar100SeriesColorVerification() : base("stackedbar100", typeof(ChartSeriesStackedBar100)) { }

        public StackedBar100SeriesColorVerification(FrameworkElement element, object value, string propertyName)
            : base("stackedbar100", element, value, typeof(ChartSeriesStackedBar100), propertyName, "Stacked bar 100 series color") { }
        #endregion


        #region ***Methods***

        protected override object GetValueByProperty(String name)
        {
            ChartSeriesStackedBar100 contextEl = ControlElement.CastAs<ChartSeriesStackedBar100>();

            switch (name)
            {
                // Answers only "StackedBar100SeriesColorValue". Any other name, including the area
                // color names, falls through to the exception.
                case ("StackedBar100SeriesColorValue"):
                    return contextEl.StackedBar100SeriesColorValue;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        /// <summary>
        /// One quick task, paired with the single color property read above.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new StackedBar100SeriesColorQuickTask() };
        }

        #endregion	
    }
}
