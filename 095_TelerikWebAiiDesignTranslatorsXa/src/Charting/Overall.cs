/*
 * Verification descriptors for RadChart series elements in XAML applications, one class per series
 * type and property group. Each class pairs a series type with one or two of its properties and
 * offers quick tasks that produce that check. It is built either from a series tag and series type
 * alone, or from a live element, an expected value, a property name and a description. The
 * overridden GetValueByProperty is the hook through which the value for a property name is read
 * from the element, and it throws InvalidOperationException for any name it does not list. The
 * label-text classes also override ExtractData to store the label under PropertyName.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml.Charting;
using Telerik.WebAii.Controls.Xaml.Charting.Series;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    #region LineSeriesColorVerification
    
    /// <summary>
    /// String-valued check of a line series' color, read through LineSeriesColorValue. The
    /// DataContract Name is the contract name serialized data carries, so renaming the class leaves
    /// stored data readable, but editing the Name string does not.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartLineSeriesColorVerification")]
    public class LineSeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Gives the base only the series tag "line" and ChartSeriesLine, with no element or
        /// expected value; the tag matches the one the full constructor passes.
        /// </summary>
        public LineSeriesColorVerification()
            : base("line", typeof(ChartSeriesLine))
        {  }

        /// <summary>
        /// The description is fixed to "Line series color" whatever propertyName is given, so
        /// propertyName must be "LineSeriesColorValue" for GetValueByProperty to succeed later.
        /// </summary>
        public LineSeriesColorVerification(FrameworkElement element, object value, string propertyName)
            : base("line", element, value, typeof(ChartSeriesLine), propertyName, "Line series color")
        {  }
                
        /// <summary>
        /// Casts ControlElement to ChartSeriesLine, then dispatches on name. The cast runs before
        /// the switch, so it happens even when the name turns out to be unhandled.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            ChartSeriesLine series = this.ControlElement.CastAs<ChartSeriesLine>();		
		
			switch (name)
            {
                case "LineSeriesColorValue": return series.LineSeriesColorValue;
                    
                // For name "Width" the message reads "Unhandled property verification scenario!
                // Property: [Width].". A null name also reaches this branch, and concatenating
                // null gives "Property: [].".
                default: throw (new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "]."));
            }
        }
        
        #region IQuickTasks Members

        /// <summary>
        /// Builds a new one-element array on every call, so callers may keep or change it without
        /// affecting later calls.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new LineSeriesColorQuickTask() };
        }

        #endregion
        
    }
    #endregion
    #region HorizontalStackedBarSeriesColorVerification
    
    /// <summary>
    /// String check of a horizontal stacked bar series' color, read from
    /// HorizontalStackedBarSeriesColorValue. It shares the "horizontalstackedbar" tag with the
    /// label, type and dimensions checks below, which differ only in the property they read.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartHorizontalStackedBarSeriesColorVerification")]
    public class HorizontalStackedBarSeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public HorizontalStackedBarSeriesColorVerification()
            : base("horizontalstackedbar", typeof(ChartSeriesHorizontalStackedBar))
        {  }

        /// <summary>
        /// The description is fixed to "Horizontal stacked bar series color". propertyName must
        /// match the one case in GetValueByProperty or that call throws.
        /// </summary>
        public HorizontalStackedBarSeriesColorVerification(FrameworkElement element, object value, string propertyName)
            : base("horizontalstackedbar", element, value, typeof(ChartSeriesHorizontalStackedBar), propertyName, "Horizontal stacked bar series color")
        {  }
                
        /// <summary>
        /// Only "HorizontalStackedBarSeriesColorValue" is accepted. The value comes back as an
        /// object for the string-based base class to handle.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            ChartSeriesHorizontalStackedBar series = this.ControlElement.CastAs<ChartSeriesHorizontalStackedBar>();		
		
			switch (name)
            {
                case "HorizontalStackedBarSeriesColorValue": return series.HorizontalStackedBarSeriesColorValue;
                    
                default: throw (new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "]."));
            }
        }
        
        #region IQuickTasks Members

        /// <summary>
        /// A single quick task, HorizontalStackedBarSeriesColorQuickTask, newly created on each
        /// call.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HorizontalStackedBarSeriesColorQuickTask() };
        }

        #endregion
        
    }
    #endregion
    #region HorizontalStackedBarSeriesLabelTextVerification
    
    /// <summary>
    /// String check of the label text on a horizontal stacked bar series. The label is both stored
    /// by ExtractData and read back by GetValueByProperty.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartHorizontalStackedBarSeriesLabelTextVerification")]
    public class HorizontalStackedBarSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Same tag and series type as the other horizontal stacked bar checks. Only the
        /// DataContract name and the handled property tell them apart.
        /// </summary>
        public HorizontalStackedBarSeriesLabelTextVerification()
            : base("horizontalstackedbar", typeof(ChartSeriesHorizontalStackedBar))
        {  }

        /// <summary>
        /// Fixed description "Horizontal stacked bar series label text". propertyName also becomes
        /// the key ExtractData stores under.
        /// </summary>
        public HorizontalStackedBarSeriesLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("horizontalstackedbar", element, value, typeof(ChartSeriesHorizontalStackedBar), propertyName, "Horizontal stacked bar series label text")
        {  }
        
        /// <summary>
        /// Stores the current label in dataStore, keyed by PropertyName. With PropertyName
        /// "LabelText", the store gets the entry "LabelText" mapped to the element's label.
        /// </summary>
        public override void ExtractData(IApplication hostApp, DescriptorValueStore dataStore)
        {
            // The explicit cast fixes at compile time which LabelText member is bound: the one
            // visible on ChartSeriesHorizontalBar, not one looked up on the stacked type.
            dataStore.Add((this.PropertyName), ((ChartSeriesHorizontalBar)this.ControlElement.As<ChartSeriesHorizontalStackedBar>()).LabelText);
        }
        
        /// <summary>
        /// At verification time the label is read through the same series type used in
        /// ExtractData.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // Assigning to a ChartSeriesHorizontalBar variable binds LabelText the same way as the
            // cast in ExtractData. Changing this variable's type could make the stored and the
            // verified values come from different members.
            ChartSeriesHorizontalBar series = this.ControlElement.CastAs<ChartSeriesHorizontalStackedBar>();		
		
			switch (name)
            {
                case "LabelText": return series.LabelText;
                    
                default: throw (new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "]."));
            }
        }
        
        #region IQuickTasks Members

        /// <summary>
        /// One quick task, HorizontalStackedBarSeriesLabelTextQuickTask.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HorizontalStackedBarSeriesLabelTextQuickTask() };
        }

        #endregion
        
    }
    #endregion
    #region HorizontalStackedBarSeriesTypeVerification
    
    /// <summary>
    /// Checks which chart type a horizontal stacked bar series reports, through the string-based
    /// base class. The UI description is the generic "Series type".
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartHorizontalStackedBarSeriesTypeVerification")]
    public class HorizontalStackedBarSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public HorizontalStackedBarSeriesTypeVerification()
            : base("horizontalstackedbar", typeof(ChartSeriesHorizontalStackedBar))
        {  }

        /// <summary>
        /// Description "Series type" is shared with the other type checks in this namespace. The
        /// DataContract name is what separates them in stored data.
        /// </summary>
        public HorizontalStackedBarSeriesTypeVerification(FrameworkElement element, object value, string propertyName)
            : base("horizontalstackedbar", element, value, typeof(ChartSeriesHorizontalStackedBar), propertyName, "Series type")
        {  }
                
        /// <summary>
        /// Only "ChartType" is handled; any other name throws before a value is read.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            ChartSeriesHorizontalStackedBar series = this.ControlElement.CastAs<ChartSeriesHorizontalStackedBar>();		
		
			switch (name)
            {
                // ChartType is read through the ChartSeriesHorizontalBar view of the series, as
                // the label text is, so the member bound is the one visible on that type.
                case "ChartType": return ((ChartSeriesHorizontalBar)series).ChartType;
                    
                default: throw (new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "]."));
            }
        }
        
        #region IQuickTasks Members

        /// <summary>
        /// One quick task, HorizontalStackedBarSeriesTypeQuickTask.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HorizontalStackedBarSeriesTypeQuickTask() };
        }

        #endregion
        
    }
    #endregion
    #region HorizontalStackedBarSeriesDimensionsVerification
    
    /// <summary>
    /// Numeric check of a horizontal stacked bar's bar height or bar width, based on the
    /// double-valued descriptor. One class serves both properties, chosen by the propertyName given
    /// at construction.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartHorizontalStackedBarSeriesDimensionsVerification")]
    public class HorizontalStackedBarSeriesDimensionsVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Tag and series type only. Nothing here decides whether height or width is checked; that
        /// rests on PropertyName.
        /// </summary>
        public HorizontalStackedBarSeriesDimensionsVerification()
            : base("horizontalstackedbar", typeof(ChartSeriesHorizontalStackedBar))
        {  }

        /// <summary>
        /// Unlike the string checks, the caller supplies propertyDescription, since it has to say
        /// whether height or width is meant.
        /// </summary>
        public HorizontalStackedBarSeriesDimensionsVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("horizontalstackedbar", element, value, typeof(ChartSeriesHorizontalStackedBar), propertyName, propertyDescription)
        {  }
                
        /// <summary>
        /// Picks the dimension by name. "BarHeight" returns series.BarHeight and "BarWidth" returns
        /// series.BarWidth; anything else, including lower-case "barheight", throws, because the
        /// switch compares exactly.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            ChartSeriesHorizontalStackedBar series = this.ControlElement.CastAs<ChartSeriesHorizontalStackedBar>();		
		
			switch (name)
            {
                case "BarHeight": return series.BarHeight;
                case "BarWidth": return series.BarWidth;
                    
                default: throw (new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "]."));
            }
        }
        
        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Returns two quick tasks, height first and width second, so one descriptor class
            // supplies both dimension checks.
            return new IQuickTask[] { new HorizontalStackedBarSeriesBarHeightQuickTask(), new HorizontalStackedBarSeriesBarWidthQuickTask() };
        }

        #endregion
        
    }
    #endregion
    #region HorizontalStackedBar100SeriesColorVerification
    
    /// <summary>
    /// Color check for the 100-percent horizontal stacked bar series. It uses its own tag
    /// "horizontalstackedbar100" and type ChartSeriesHorizontalStackedBar100, distinct from the
    /// plain stacked bar.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartHorizontalStackedBar100SeriesColorVerification")]
    public class HorizontalStackedBar100SeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public HorizontalStackedBar100SeriesColorVerification()
            : base("horizontalstackedbar100", typeof(ChartSeriesHorizontalStackedBar100))
        {  }

        /// <summary>
        /// Fixed description "Horizontal stacked bar 100 series color".
        /// </summary>
        public HorizontalStackedBar100SeriesColorVerification(FrameworkElement element, object value, string propertyName)
            : base("horizontalstackedbar100", element, value, typeof(ChartSeriesHorizontalStackedBar100), propertyName, "Horizontal stacked bar 100 series color")
        {  }
                
        /// <summary>
        /// Accepts only "HorizontalStackedBar100SeriesColorValue", read from the element cast to
        /// ChartSeriesHorizontalStackedBar100.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            ChartSeriesHorizontalStackedBar100 series = this.ControlElement.CastAs<ChartSeriesHorizontalStackedBar100>();		
		
			switch (name)
            {
                case "HorizontalStackedBar100SeriesColorValue": return series.HorizontalStackedBar100SeriesColorValue;
                    
                default: throw (new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "]."));
            }
        }
        
        #region IQuickTasks Members

        /// <summary>
        /// One quick task, HorizontalStackedBar100SeriesColorQuickTask.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HorizontalStackedBar100SeriesColorQuickTask() };
        }

        #endregion
        
    }
    #endregion
    #region HorizontalStackedBar100SeriesLabelTextVerification
    
    /// <summary>
    /// Label-text check for the 100-percent horizontal stacked bar series. Like the plain stacked
    /// bar version, it reads the label through ChartSeriesHorizontalBar both when storing and when
    /// verifying.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartHorizontalStackedBar100SeriesLabelTextVerification")]
    public class HorizontalStackedBar100SeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public HorizontalStackedBar100SeriesLabelTextVerification()
            : base("horizontalstackedbar100", typeof(ChartSeriesHorizontalStackedBar100))
        {  }

        /// <summary>
        /// Fixed description "Horizontal stacked bar 100 series label text".
        /// </summary>
        public HorizontalStackedBar100SeriesLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("horizontalstackedbar100", element, value, typeof(ChartSeriesHorizontalStackedBar100), propertyName, "Horizontal stacked bar 100 series label text")
        {  }
        
        /// <summary>
        /// Adds the label under PropertyName. The cast binds LabelText as seen on
        /// ChartSeriesHorizontalBar, matching the read in GetValueByProperty.
        /// </summary>
        public override void ExtractData(IApplication hostApp, DescriptorValueStore dataStore)
        {
            dataStore.Add((this.PropertyName), ((ChartSeriesHorizontalBar)this.ControlElement.As<ChartSeriesHorizontalStackedBar100>()).LabelText);
        }
        
        /// <summary>
        /// Reads the label through the series type, as ExtractData does; only "LabelText" is
        /// accepted.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // The element is obtained as ChartSeriesHorizontalStackedBar100 and held as
            // ChartSeriesHorizontalBar, so LabelText below binds to the same member ExtractData
            // used.
            ChartSeriesHorizontalBar series = this.ControlElement.CastAs<ChartSeriesHorizontalStackedBar100>();		
		
			switch (name)
            {
                case "LabelText": return series.LabelText;
                    
                default: throw (new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "]."));
            }
        }
        
        #region IQuickTasks Members

        /// <summary>
        /// One quick task, HorizontalStackedBar100SeriesLabelTextQuickTask.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HorizontalStackedBar100SeriesLabelTextQuickTask() };
        }

        #endregion
        
    }
    #endregion
    #region HorizontalStackedBar100SeriesTypeVerification
    
    /// <summary>
    /// Chart-type check for the 100-percent horizontal stacked bar series, shown as "Series type".
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartHorizontalStackedBar100SeriesTypeVerification")]
    public class HorizontalStackedBar100SeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public HorizontalStackedBar100SeriesTypeVerification()
            : base("horizontalstackedbar100", typeof(ChartSeriesHorizontalStackedBar100))
        {  }

        public HorizontalStackedBar100SeriesTypeVerification(FrameworkElement element, object value, string propertyName)
            : base("horizontalstackedbar100", element, value, typeof(ChartSeriesHorizontalStackedBar100), propertyName, "Series type")
        {  }
                
        /// <summary>
        /// Only "ChartType" is accepted.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            ChartSeriesHorizontalStackedBar100 series = this.ControlElement.CastAs<ChartSeriesHorizontalStackedBar100>();		
		
			switch (name)
            {
                // Reads ChartType through the ChartSeriesHorizontalBar view, in the same way as
                // the plain stacked bar type check.
                case "ChartType": return ((ChartSeriesHorizontalBar)series).ChartType;
                    
                default: throw (new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "]."));
            }
        }
        
        #region IQuickTasks Members

        /// <summary>
        /// One quick task, HorizontalStackedBar100SeriesTypeQuickTask.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HorizontalStackedBar100SeriesTypeQuickTask() };
        }

        #endregion
        
    }
    #endregion
    #region HorizontalStackedBar100SeriesDimensionsVerification
    
    /// <summary>
    /// Double-valued check of bar height or width on the 100-percent stacked bar series. The
    /// property name given at construction picks the dimension.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartHorizontalStackedBar100SeriesDimensionsVerification")]
    public class HorizontalStackedBar100SeriesDimensionsVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        public HorizontalStackedBar100SeriesDimensionsVerification()
            : base("horizontalstackedbar100", typeof(ChartSeriesHorizontalStackedBar100))
        {  }

        /// <summary>
        /// The caller-supplied description should name the dimension that propertyName selects.
        /// </summary>
        public HorizontalStackedBar100SeriesDimensionsVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("horizontalstackedbar100", element, value, typeof(ChartSeriesHorizontalStackedBar100), propertyName, propertyDescription)
        {  }
                
        /// <summary>
        /// "BarHeight" and "BarWidth" map to the matching series members; every other name throws
        /// InvalidOperationException.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            ChartSeriesHorizontalStackedBar100 series = this.ControlElement.CastAs<ChartSeriesHorizontalStackedBar100>();		
		
			switch (name)
            {
                case "BarHeight": return series.BarHeight;
                case "BarWidth": return series.BarWidth;
                    
                default: throw (new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "]."));
            }
        }
        
        #region IQuickTasks Members

        /// <summary>
        /// Two quick tasks, height then width.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HorizontalStackedBar100SeriesBarHeightQuickTask(), new HorizontalStackedBar100SeriesBarWidthQuickTask() };
        }

        #endregion
        
    }
    #endregion
    #region HorizontalRangeBarSeriesColorVerification
    
    /// <summary>
    /// Color check for a horizontal range bar series, read from HorizontalRangeBarSeriesColorValue,
    /// with tag "horizontalrangebar".
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartHorizontalRangeBarSeriesColorVerification")]
    public class HorizontalRangeBarSeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public HorizontalRangeBarSeriesColorVerification()
            : base("horizontalrangebar", typeof(ChartSeriesHorizontalRangeBar))
        {  }

        /// <summary>
        /// Fixed description "HorizontalRange bar series color".
        /// </summary>
        public HorizontalRangeBarSeriesColorVerification(FrameworkElement element, object value, string propertyName)
            : base("horizontalrangebar", element, value, typeof(ChartSeriesHorizontalRangeBar), propertyName, "HorizontalRange bar series color")
        {  }
                
        /// <summary>
        /// Only "HorizontalRangeBarSeriesColorValue" is handled.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            ChartSeriesHorizontalRangeBar series = this.ControlElement.CastAs<ChartSeriesHorizontalRangeBar>();		
		
			switch (name)
            {
                case "HorizontalRangeBarSeriesColorValue": return series.HorizontalRangeBarSeriesColorValue;
                    
                default: throw (new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "]."));
            }
        }
        
        #region IQuickTasks Members

        /// <summary>
        /// One quick task, HorizontalRangeBarSeriesColorQuickTask.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HorizontalRangeBarSeriesColorQuickTask() };
        }

        #endregion
        
    }
    #endregion
    #region HorizontalRangeBarSeriesLabelTextVerification
    
    /// <summary>
    /// Label-text check for a horizontal range bar series. Here the label is read directly from
    /// ChartSeriesHorizontalRangeBar, with no ChartSeriesHorizontalBar view.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartHorizontalRangeBarSeriesLabelTextVerification")]
    public class HorizontalRangeBarSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public HorizontalRangeBarSeriesLabelTextVerification()
            : base("horizontalrangebar", typeof(ChartSeriesHorizontalRangeBar))
        {  }

        /// <summary>
        /// Fixed description "HorizontalRange bar series label text".
        /// </summary>
        public HorizontalRangeBarSeriesLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("horizontalrangebar", element, value, typeof(ChartSeriesHorizontalRangeBar), propertyName, "HorizontalRange bar series label text")
        {  }
        
        /// <summary>
        /// Stores LabelText as declared on ChartSeriesHorizontalRangeBar under PropertyName. It has
        /// no cast, matching the direct read in GetValueByProperty.
        /// </summary>
        public override void ExtractData(IApplication hostApp, DescriptorValueStore dataStore)
        {
            dataStore.Add((this.PropertyName), this.ControlElement.As<ChartSeriesHorizontalRangeBar>().LabelText);
        }
        
        /// <summary>
        /// Accepts "LabelText" only, read from the same static type ExtractData used, so the stored
        /// and verified values come from one member.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            ChartSeriesHorizontalRangeBar series = this.ControlElement.CastAs<ChartSeriesHorizontalRangeBar>();		
		
			switch (name)
            {
                case "LabelText": return series.LabelText;
                    
                default: throw (new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "]."));
            }
        }
        
        #region IQuickTasks Members

        /// <summary>
        /// One quick task, HorizontalRangeBarSeriesLabelTextQuickTask.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HorizontalRangeBarSeriesLabelTextQuickTask() };
        }

        #endregion
        
    }
    #endregion
    #region HorizontalRangeBarSeriesTypeVerification
    
    /// <summary>
    /// Chart-type check for a horizontal range bar series, shown as "Series type".
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartHorizontalRangeBarSeriesTypeVerification")]
    public class HorizontalRangeBarSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public HorizontalRangeBarSeriesTypeVerification()
            : base("horizontalrangebar", typeof(ChartSeriesHorizontalRangeBar))
        {  }

        public HorizontalRangeBarSeriesTypeVerification(FrameworkElement element, object value, string propertyName)
            : base("horizontalrangebar", element, value, typeof(ChartSeriesHorizontalRangeBar), propertyName, "Series type")
        {  }
                
        /// <summary>
        /// Only "ChartType" is handled. It is read directly on ChartSeriesHorizontalRangeBar,
        /// without the ChartSeriesHorizontalBar view the stacked bar checks use.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            ChartSeriesHorizontalRangeBar series = this.ControlElement.CastAs<ChartSeriesHorizontalRangeBar>();		
		
			switch (name)
            {
                case "ChartType": return series.ChartType;
                    
                default: throw (new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "]."));
            }
        }
        
        #region IQuickTasks Members

        /// <summary>
        /// One quick task, HorizontalRangeBarSeriesTypeQuickTask.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HorizontalRangeBarSeriesTypeQuickTask() };
        }

        #endregion
        
    }
    #endregion
    #region HorizontalRangeBarSeriesDimensionsVerification
    
    /// <summary>
    /// Double-valued height or width check for a horizontal range bar series.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartHorizontalRangeBarSeriesDimensionsVerification")]
    public class HorizontalRangeBarSeriesDimensionsVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        public HorizontalRangeBarSeriesDimensionsVerification()
            : base("horizontalrangebar", typeof(ChartSeriesHorizontalRangeBar))
        {  }

        /// <summary>
        /// The description comes from the caller, as in the other dimension checks.
        /// </summary>
        public HorizontalRangeBarSeriesDimensionsVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("horizontalrangebar", element, value, typeof(ChartSeriesHorizontalRangeBar), propertyName, propertyDescription)
        {  }
                
        /// <summary>
        /// "BarHeight" and "BarWidth" each return the matching member; other names throw.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            ChartSeriesHorizontalRangeBar series = this.ControlElement.CastAs<ChartSeriesHorizontalRangeBar>();		
		
			switch (name)
            {
                case "BarHeight": return series.BarHeight;
                case "BarWidth": return series.BarWidth;
                    
                default: throw (new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "]."));
            }
        }
        
        #region IQuickTasks Members

        /// <summary>
        /// Two quick tasks, height first, then width.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HorizontalRangeBarSeriesBarHeightQuickTask(), new HorizontalRangeBarSeriesBarWidthQuickTask() };
        }

        #endregion
        
    }
    #endregion
    #region HorizontalBarSeriesLabelTextVerification
    
    /// <summary>
    /// Label-text check for the plain horizontal bar series, tag "horizontalbar" and type
    /// ChartSeriesHorizontalBar.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartHorizontalBarSeriesLabelTextVerification")]
    public class HorizontalBarSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public HorizontalBarSeriesLabelTextVerification()
            : base("horizontalbar", typeof(ChartSeriesHorizontalBar))
        {  }

        /// <summary>
        /// Fixed description "Horizontal bar series label text".
        /// </summary>
        public HorizontalBarSeriesLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("horizontalbar", element, value, typeof(ChartSeriesHorizontalBar), propertyName, "Horizontal bar series label text")
        {  }
        
        /// <summary>
        /// Stores the element's LabelText under PropertyName. No cast is needed, since
        /// ChartSeriesHorizontalBar is already the requested type.
        /// </summary>
        public override void ExtractData(IApplication hostApp, DescriptorValueStore dataStore)
        {
            dataStore.Add((this.PropertyName), this.ControlElement.As<ChartSeriesHorizontalBar>().LabelText);
        }
        
        /// <summary>
        /// Verification reads the label through ChartSeriesHorizontalBar, as ExtractData does, and
        /// throws for any name other than "LabelText".
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            ChartSeriesHorizontalBar series = this.ControlElement.CastAs<ChartSeriesHorizontalBar>();		
		
			switch (name)
            {
                case "LabelText": return series.LabelText;
                    
                default: throw (new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "]."));
            }
        }
        
        #region IQuickTasks Members

        /// <summary>
        /// One quick task, HorizontalBarSeriesLabelTextQuickTask.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HorizontalBarSeriesLabelTextQuickTask() };
        }

        #endregion
        
    }
    #endregion
    #region HorizontalBarSeriesTypeVerification
    
    /// <summary>
    /// Chart-type check for the plain horizontal bar series, shown as "Series type".
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartHorizontalBarSeriesTypeVerification")]
    public class HorizontalBarSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public HorizontalBarSeriesTypeVerification()
            : base("horizontalbar", typeof(ChartSeriesHorizontalBar))
        {  }

        public HorizontalBarSeriesTypeVerification(FrameworkElement element, object value, string propertyName)
            : base("horizontalbar", element, value, typeof(ChartSeriesHorizontalBar), propertyName, "Series type")
        {  }
                
        /// <summary>
        /// Only "ChartType" is accepted, read directly from the element cast to
        /// ChartSeriesHorizontalBar. Any other name throws with that name in brackets in the
        /// message.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            ChartSeriesHorizontalBar series = this.ControlElement.CastAs<ChartSeriesHorizontalBar>();		
		
			switch (name)
            {
                case "ChartType": return series.ChartType;
                    
                default: throw (new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "]."));
            }
        }
        
        #region IQuickTasks Members

        /// <summary>
        /// One quick task, HorizontalBarSeriesTypeQuickTask, created anew on each call.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HorizontalBarSeriesTypeQuickTask() };
        }

        #endregion
        
    }
    #endregion
}
