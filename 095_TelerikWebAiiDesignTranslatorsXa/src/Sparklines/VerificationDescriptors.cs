/*
 * Defines eighteen property verification descriptors for sparkline controls and their parts: area,
 * column and linear sparklines, diamond indicators and indicator items. Each reads one property,
 * or a Height and Width pair, from a live control element by property name. Each class passes its
 * base constructor a lowercase tag and the control's Type, and overrides GetValueByProperty to
 * cast ControlElement to that type and switch on the name. It also offers matching quick tasks
 * through IQuickTasks. None of the classes declares fields, so whatever a descriptor holds is what
 * it passed to its base constructor.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    #region AreaSparklineDimensionsVerification
    /// <summary>
    /// Property verification descriptor for RadareaSparkline's Width and Height.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadAreaSparklineDimensionsVerification")]
    public class AreaSparklineDimensionsVerification
        : RadControlStringPropertyVerificationDescriptor
        ,IQuickTasks
    {
		/// <summary>
		/// Builds an empty descriptor with no element, value or property name, passing only the
		/// "radareasparkline" tag and the RadAreaSparkline type. The DataContract name above,
		/// "RadAreaSparklineDimensionsVerification", differs from the class name, and it is that
		/// name that DataContract serialization writes and matches.
		/// </summary>
		public AreaSparklineDimensionsVerification()
			: base("radareasparkline", typeof(RadAreaSparkline))
		{
		}

        /// <summary>
        /// Unlike most descriptors in this file, the description is a parameter. One class covers
        /// both Height and Width, so the caller supplies text that fits whichever of the two
        /// propertyName selects.
        /// </summary>
        public AreaSparklineDimensionsVerification(FrameworkElement element,
            object value, string propertyName, string propertyDescription)
            : base("radareasparkline", element, value, typeof(RadAreaSparkline), propertyName, propertyDescription)
        {
        }

        /// <summary>
        /// Turns a property name into the current value on the area sparkline. Matching is exact
        /// and case-sensitive, so "Height" returns the height but "height" falls through to the
        /// default branch and throws.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // The cast is repeated on every call rather than stored, because the class has no
            // field to keep it in.
            RadAreaSparkline radAreaSparkline = this.ControlElement.CastAs<RadAreaSparkline>();

            switch (name)
            {
                case "Height":
                    return radAreaSparkline.Height;
                case "Width":
                    return radAreaSparkline.Width;
                default:
                    {
                        // A null name also lands here, since a C# switch on a null string matches
                        // no case. Concatenating null gives an empty string, so the message ends
                        // "Property: []."
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // Creates new task instances on every call, Height first and then Width, which mirrors
            // the two names the switch accepts.
            return new IQuickTask[] { new AreaSparklineHeightQuickTask(), new AreaSparklineWidthQuickTask() };
        }
    }
    #endregion

    #region AreaSparklineTypeVerification
    /// <summary>
    /// Property verification descriptor for RadAreaSparkline's SparklineType.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AreaSparklineTypeVerification")]
    public class AreaSparklineTypeVerification
        : RadControlStringPropertyVerificationDescriptor
        ,IQuickTasks
    {
        /// <summary>
        /// The DataContract name for this class is "AreaSparklineTypeVerification", without the
        /// "Rad" prefix most other contracts in this file carry. Both constructors still pass the
        /// same area sparkline tag.
        /// </summary>
        public AreaSparklineTypeVerification()
			: base("radareasparkline", typeof(RadAreaSparkline))
		{
		}

        /// <summary>
        /// The description is fixed to "Sparkline type". "SparklineType" is the only propertyName
        /// that GetValueByProperty answers, so any other name makes each later value read throw.
        /// </summary>
        public AreaSparklineTypeVerification(FrameworkElement element,
            object value, string propertyName)
            : base("radareasparkline", element, value, typeof(RadAreaSparkline), propertyName, "Sparkline type")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadAreaSparkline radAreaSparkline = this.ControlElement.CastAs<RadAreaSparkline>();

            switch (name)
            {
                case "SparklineType":
                    // The value is returned as object, so if SparklineType is a value type it is
                    // boxed here.
                    return radAreaSparkline.SparklineType;
                default:
                    {
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // A single quick task, because this descriptor covers a single property.
            return new IQuickTask[] { new AreaSparklineTypeQuickTask() };
        }
    }
    #endregion

    #region AreaSparklineAxisStrokeVerification
    /// <summary>
    /// Property verification descriptor for RadareaSparkline's AxisStrokeColorValue.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadAreaSparklineAxisStrokeColorVerification")]
    public class AreaSparklineAxisStrokeVerification
        : RadControlStringPropertyVerificationDescriptor
        ,IQuickTasks
    {
		/// <summary>
		/// The contract name "RadAreaSparklineAxisStrokeColorVerification" adds "Color" to what the
		/// class name says. Renaming either one changes nothing in the other.
		/// </summary>
		public AreaSparklineAxisStrokeVerification()
			: base("radareasparkline", typeof(RadAreaSparkline))
		{
		}

        /// <summary>
        /// The fixed description "Axis stroke color" is repeated word for word by the column and
        /// linear axis stroke descriptors further down.
        /// </summary>
        public AreaSparklineAxisStrokeVerification(FrameworkElement element,
            object value, string propertyName)
            : base("radareasparkline", element, value, typeof(RadAreaSparkline), propertyName, "Axis stroke color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadAreaSparkline radAreaSparkline = this.ControlElement.CastAs<RadAreaSparkline>();

            switch (name)
            {
                // The key is the member's own name, "AxisStrokeColorValue", and it is compared as
                // one exact literal.
                case "AxisStrokeColorValue":
                    return radAreaSparkline.AxisStrokeColorValue;
                default:
                    {
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // Returns a new array on each call, so a caller that changes it does not affect later
            // calls.
            return new IQuickTask[] { new AreaSparklineAxisStrokeColorQuickTask() };
        }
    }
    #endregion

    #region AreaSparklineDiamondIndicatorsCountVerification
    /// <summary>
    /// Property verification descriptor for RadAreaSparkline's DiamondIndicators.Count.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadAreaSparklineDiamondIndicatorsCountVerification")]
    public class AreaSparklineDiamondIndicatorsCountVerification
        : RadControlStringPropertyVerificationDescriptor
        ,IQuickTasks
    {
		/// <summary>
		/// The tag and type match the other area sparkline descriptors; only the property read and
		/// the quick task differ.
		/// </summary>
		public AreaSparklineDiamondIndicatorsCountVerification()
			: base("radareasparkline", typeof(RadAreaSparkline))
		{
		}

        public AreaSparklineDiamondIndicatorsCountVerification(FrameworkElement element,
            object value, string propertyName)
            : base("radareasparkline", element, value, typeof(RadAreaSparkline), propertyName, "Diamond indicators count")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadAreaSparkline radAreaSparkline = this.ControlElement.CastAs<RadAreaSparkline>();

            switch (name)
            {
                // "DiamondIndicators.Count" is matched as a single literal string and not parsed
                // as a path. The value comes from DiamondIndicatorsList.Count, so a sparkline with
                // 3 diamonds returns the int 3, boxed as object.
                case "DiamondIndicators.Count":
                    return radAreaSparkline.DiamondIndicatorsList.Count;
                default:
                    {
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // One task matching the single count property above.
            return new IQuickTask[] { new AreaSparklineDiamondIndicatorsCountQuickTask() };
        }
    }
    #endregion

    #region AreaSparklineIndicatorItemsCountVerification
    /// <summary>
    /// Property verification descriptor for RadAreaSparkline's IndicatorItems.Count.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadAreaSparklineIndicatorItemsCountVerification")]
    public class AreaSparklineIndicatorItemsCountVerification
        : RadControlStringPropertyVerificationDescriptor
        ,IQuickTasks
    {
		public AreaSparklineIndicatorItemsCountVerification()
			: base("radareasparkline", typeof(RadAreaSparkline))
		{
		}

        /// <summary>
        /// The description "Indicator items count" is fixed, so propertyName should be
        /// "IndicatorItems.Count" for reads to succeed.
        /// </summary>
        public AreaSparklineIndicatorItemsCountVerification(FrameworkElement element,
            object value, string propertyName)
            : base("radareasparkline", element, value, typeof(RadAreaSparkline), propertyName, "Indicator items count")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadAreaSparkline radAreaSparkline = this.ControlElement.CastAs<RadAreaSparkline>();

            switch (name)
            {
                // The key says "IndicatorItems" but the value is read from IndicatorItemList.
                // Changing the key string affects only lookups, not which list is counted.
                case "IndicatorItems.Count":
                    return radAreaSparkline.IndicatorItemList.Count;
                default:
                    {
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // Supplies the count quick task that pairs with this descriptor.
            return new IQuickTask[] { new AreaSparklineIndicatorItemsCountQuickTask() };
        }
    }
    #endregion

    #region NegativeAreaFillVerification
    /// <summary>
    /// Property verification descriptor for RadAreaSparkline's NegativeAreaFill.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadAreaSparklineNegativeAreaFillColorVerification")]
    public class NegativeAreaFillVerification
        : RadControlStringPropertyVerificationDescriptor
        ,IQuickTasks
    {
		/// <summary>
		/// The contract name "RadAreaSparklineNegativeAreaFillColorVerification" differs from the
		/// class name NegativeAreaFillVerification, which has no "RadAreaSparkline" prefix.
		/// </summary>
		public NegativeAreaFillVerification()
			: base("radareasparkline", typeof(RadAreaSparkline))
		{
		}

        /// <summary>
        /// Fixed description "Negative area fill color"; the same area sparkline tag and type are
        /// used as in the other area descriptors.
        /// </summary>
        public NegativeAreaFillVerification(FrameworkElement element,
            object value, string propertyName)
            : base("radareasparkline", element, value, typeof(RadAreaSparkline), propertyName, "Negative area fill color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadAreaSparkline radAreaSparkline = this.ControlElement.CastAs<RadAreaSparkline>();

            switch (name)
            {
                // The accepted key is "NegativeAreaFillColorValue", not "NegativeAreaFill". A
                // caller passing the shorter name reaches the default branch.
                case "NegativeAreaFillColorValue":
                    return radAreaSparkline.NegativeAreaFillColorValue;
                default:
                    {
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // One fill-color quick task for the one property.
            return new IQuickTask[] { new NegativeAreaFillColorQuickTask() };
        }
    }
    #endregion

    #region NegativeAreaStrokeVerification
    /// <summary>
    /// Property verification descriptor for RadAreaSparkline's NegativeAreaStroke.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadAreaSparklineNegativeAreaStrokeColorVerification")]
    public class NegativeAreaStrokeVerification
        : RadControlStringPropertyVerificationDescriptor
        , IQuickTasks
    {
        /// <summary>
        /// Empty descriptor for the negative area stroke. Its DataContract name likewise carries
        /// the "RadAreaSparkline" prefix and a "Color" suffix that the class name lacks.
        /// </summary>
        public NegativeAreaStrokeVerification()
            : base("radareasparkline", typeof(RadAreaSparkline))
        {
        }

        public NegativeAreaStrokeVerification(FrameworkElement element,
            object value, string propertyName)
            : base("radareasparkline", element, value, typeof(RadAreaSparkline), propertyName, "Negative area stroke color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadAreaSparkline radAreaSparkline = this.ControlElement.CastAs<RadAreaSparkline>();

            switch (name)
            {
                // Only "NegativeAreaStrokeColorValue" is recognized. The fill and stroke
                // descriptors each accept just their own key, so passing a fill name here throws.
                case "NegativeAreaStrokeColorValue":
                    return radAreaSparkline.NegativeAreaStrokeColorValue;
                default:
                    {
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // Returns the stroke-color quick task, not the fill one.
            return new IQuickTask[] { new NegativeAreaStrokeColorQuickTask() };
        }
    }
    #endregion

    #region PositiveAreaFillVerification
    /// <summary>
    /// Property verification descriptor for RadAreaSparkline's PositiveAreaFill.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadAreaSparklinePositiveAreaFillColorVerification")]
    public class PositiveAreaFillVerification
        : RadControlStringPropertyVerificationDescriptor
        ,IQuickTasks
    {
		public PositiveAreaFillVerification()
			: base("radareasparkline", typeof(RadAreaSparkline))
		{
		}

        /// <summary>
        /// Fixed description "Positive area fill color". propertyName must be
        /// "PositiveAreaFillColorValue" for GetValueByProperty to return a value.
        /// </summary>
        public PositiveAreaFillVerification(FrameworkElement element,
            object value, string propertyName)
            : base("radareasparkline", element, value, typeof(RadAreaSparkline), propertyName, "Positive area fill color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadAreaSparkline radAreaSparkline = this.ControlElement.CastAs<RadAreaSparkline>();

            switch (name)
            {
                // Reads the positive fill color value straight from the control, with no
                // conversion in this method.
                case "PositiveAreaFillColorValue":
                    return radAreaSparkline.PositiveAreaFillColorValue;
                default:
                    {
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PositiveAreaFillColorQuickTask() };
        }
    }
    #endregion

    #region PositiveAreaStrokeVerification
    /// <summary>
    /// Property verification descriptor for RadAreaSparkline's PositiveAreaStroke.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadAreaSparklinePositiveAreaStrokeColorVerification")]
    public class PositiveAreaStrokeVerification
        : RadControlStringPropertyVerificationDescriptor
        ,IQuickTasks
    {
		/// <summary>
		/// Last of the area sparkline descriptors; same tag and type, covering the positive stroke
		/// color.
		/// </summary>
		public PositiveAreaStrokeVerification()
			: base("radareasparkline", typeof(RadAreaSparkline))
		{
		}

        public PositiveAreaStrokeVerification(FrameworkElement element,
            object value, string propertyName)
            : base("radareasparkline", element, value, typeof(RadAreaSparkline), propertyName, "Positive area stroke color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadAreaSparkline radAreaSparkline = this.ControlElement.CastAs<RadAreaSparkline>();

            switch (name)
            {
                // Exact key "PositiveAreaStrokeColorValue"; any other name, including null, throws
                // InvalidOperationException.
                case "PositiveAreaStrokeColorValue":
                    return radAreaSparkline.PositiveAreaStrokeColorValue;
                default:
                    {
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // One positive stroke quick task.
            return new IQuickTask[] { new PositiveAreaStrokeColorQuickTask() };
        }
    }
    #endregion


    #region ColumnSparklineAxisStrokeVerification
    /// <summary>
    /// Property verification descriptor for RadColumnSparkline's AxisStrokeColorValue.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadColumnSparklineAxisStrokeColorVerification")]
    public class ColumnSparklineAxisStrokeVerification
        : RadControlStringPropertyVerificationDescriptor
        , IQuickTasks
    {
        /// <summary>
        /// Column sparkline descriptors switch the tag to "radcolumnsparkline" and the type to
        /// RadColumnSparkline. Both constructors must agree on these, or the empty and populated
        /// forms would describe different controls.
        /// </summary>
        public ColumnSparklineAxisStrokeVerification()
            : base("radcolumnsparkline", typeof(RadColumnSparkline))
        {
        }

        public ColumnSparklineAxisStrokeVerification(FrameworkElement element,
            object value, string propertyName)
            : base("radcolumnsparkline", element, value, typeof(RadColumnSparkline), propertyName, "Axis stroke color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            // CastAs targets RadColumnSparkline here. Reusing the area sparkline type would read a
            // different control class.
            RadColumnSparkline radColumnSparkline = this.ControlElement.CastAs<RadColumnSparkline>();

            switch (name)
            {
                // Same key text as the area and linear axis stroke descriptors, but it is resolved
                // against the column control.
                case "AxisStrokeColorValue":
                    return radColumnSparkline.AxisStrokeColorValue;
                default:
                    {
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // The column-specific axis stroke quick task.
            return new IQuickTask[] { new ColumnSparklineAxisStrokeColorQuickTask() };
        }
    }
    #endregion

    #region ColumnSparklineColumnsCountVerification
    /// <summary>
    /// Property verification descriptor for RadColumnSparkline's Columns.Count.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadColumnSparklineColumnsCountVerification")]
    public class ColumnSparklineColumnsCountVerification
        : RadControlStringPropertyVerificationDescriptor
        , IQuickTasks
    {
        /// <summary>
        /// Descriptor for how many columns the column sparkline holds.
        /// </summary>
        public ColumnSparklineColumnsCountVerification()
            : base("radcolumnsparkline", typeof(RadColumnSparkline))
        {
        }

        public ColumnSparklineColumnsCountVerification(FrameworkElement element,
            object value, string propertyName)
            : base("radcolumnsparkline", element, value, typeof(RadColumnSparkline), propertyName, "Columns count")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadColumnSparkline radColumnSparkline = this.ControlElement.CastAs<RadColumnSparkline>();

            switch (name)
            {
                // "Columns.Count" is a literal key. The int comes from ColumnList.Count, so five
                // columns gives 5.
                case "Columns.Count":
                    return radColumnSparkline.ColumnList.Count;
                default:
                    {
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // One count quick task.
            return new IQuickTask[] { new ColumnSparklineColumnsCountQuickTask() };
        }
    }
    #endregion

    #region ColumnSparklineDimensionsVerification
    /// <summary>
    /// Property verification descriptor for RadcolumnSparkline's Width and Height.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadColumnSparklineDimensionsVerification")]
    public class ColumnSparklineDimensionsVerification
        : RadControlStringPropertyVerificationDescriptor
        , IQuickTasks
    {
        public ColumnSparklineDimensionsVerification()
            : base("radcolumnsparkline", typeof(RadColumnSparkline))
        {
        }

        /// <summary>
        /// As in the area dimensions descriptor, the caller supplies a description fitting the
        /// chosen Height or Width.
        /// </summary>
        public ColumnSparklineDimensionsVerification(FrameworkElement element,
            object value, string propertyName, string propertyDescription)
            : base("radcolumnsparkline", element, value, typeof(RadColumnSparkline), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadColumnSparkline radColumnSparkline = this.ControlElement.CastAs<RadColumnSparkline>();

            switch (name)
            {
                case "Height":
                    // Unlike the other dimension descriptors, this reads Height through a
                    // FrameworkElement cast rather than directly on RadColumnSparkline. Removing
                    // the cast would let a Height member declared on RadColumnSparkline be chosen
                    // instead, if one exists.
                    return ((FrameworkElement)radColumnSparkline).Height;
                case "Width":
                    // Width is read through the same FrameworkElement cast as Height, so both
                    // values come from the same member set.
                    return ((FrameworkElement)radColumnSparkline).Width;
                default:
                    {
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // Height task before Width task, the same order as the area and indicator dimension
            // descriptors.
            return new IQuickTask[] { new ColumnSparklineHeightQuickTask(), new ColumnSparklineWidthQuickTask() };
        }
    }
    #endregion

    #region ColumnSparklineTypeVerification
    /// <summary>
    /// Property verification descriptor for RadColumnSparkline's SparklineType.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ColumnSparklineTypeVerification")]
    public class ColumnSparklineTypeVerification
        : RadControlStringPropertyVerificationDescriptor
        , IQuickTasks
    {
        /// <summary>
        /// The contract name "ColumnSparklineTypeVerification" has no "Rad" prefix, matching the
        /// area type descriptor's pattern.
        /// </summary>
        public ColumnSparklineTypeVerification()
            : base("radcolumnsparkline", typeof(RadColumnSparkline))
        {
        }

        public ColumnSparklineTypeVerification(FrameworkElement element,
            object value, string propertyName)
            : base("radcolumnsparkline", element, value, typeof(RadColumnSparkline), propertyName, "Sparkline type")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadColumnSparkline radColumnSparkline = this.ControlElement.CastAs<RadColumnSparkline>();

            switch (name)
            {
                case "SparklineType":
                    // The same "SparklineType" key as the area type descriptor, read here from the
                    // column control.
                    return radColumnSparkline.SparklineType;
                default:
                    {
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ColumnSparklineTypeQuickTask() };
        }
    }
    #endregion

    #region DiamondIndicatorDimensionsVerification
    /// <summary>
    /// Property verification descriptor for SparklineDiamond's Width and Height.
    /// </summary>
    [Serializable]
    [DataContract(Name = "DiamondIndicatorDimensionsVerification")]
    public class DiamondIndicatorDimensionsVerification
        : RadControlStringPropertyVerificationDescriptor
        , IQuickTasks
    {
        /// <summary>
        /// This descriptor targets a part of a sparkline rather than a whole one. It uses the
        /// "diamond" tag and the RadSparklineDiamond type.
        /// </summary>
        public DiamondIndicatorDimensionsVerification()
            : base("diamond", typeof(RadSparklineDiamond))
        {
        }

        /// <summary>
        /// Description comes from the caller, because this one class serves both diamond Height and
        /// Width.
        /// </summary>
        public DiamondIndicatorDimensionsVerification(FrameworkElement element,
            object value, string propertyName, string propertyDescription)
            : base("diamond", element, value, typeof(RadSparklineDiamond), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            // ControlElement is cast to RadSparklineDiamond, so the element given to the populated
            // constructor has to be a diamond indicator.
            RadSparklineDiamond radSparklineDiamond = this.ControlElement.CastAs<RadSparklineDiamond>();

            switch (name)
            {
                case "Height":
                    return radSparklineDiamond.Height;
                case "Width":
                    return radSparklineDiamond.Width;
                default:
                    {
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // Diamond Height and Width tasks, in that order.
            return new IQuickTask[] { new DiamondIndicatorHeightQuickTask(), new DiamondIndicatorWidthQuickTask() };
        }
    }
    #endregion

    #region IndicatorItemColorVerification
    /// <summary>
    /// Property verification descriptor for RadSparklinIndexItem's SparklineIndicatorItemColorValue.
    /// </summary>
    [Serializable]
    [DataContract(Name = "IndicatorItemColorVerification")]
    public class IndicatorItemColorVerification
        : RadControlStringPropertyVerificationDescriptor
        , IQuickTasks
    {
        /// <summary>
        /// Indicator item descriptors use the "indicatoritem" tag with RadSparklineIndicatorItem.
        /// </summary>
        public IndicatorItemColorVerification()
            : base("indicatoritem", typeof(RadSparklineIndicatorItem))
        {
        }

        /// <summary>
        /// Fixed description "Indicator item color"; propertyName must be
        /// "SparklineIndicatorItemColorValue".
        /// </summary>
        public IndicatorItemColorVerification(FrameworkElement element,
            object value, string propertyName)
            : base("indicatoritem", element, value, typeof(RadSparklineIndicatorItem), propertyName, "Indicator item color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadSparklineIndicatorItem radSparklineIndicatorItem = this.ControlElement.CastAs<RadSparklineIndicatorItem>();

            switch (name)
            {
                // The key contains "IndicatorItem", but the member read is
                // SparklineIndicatorColorValue, without "Item". Renaming the key leaves the member
                // read unchanged.
                case "SparklineIndicatorItemColorValue":
                    return radSparklineIndicatorItem.SparklineIndicatorColorValue;
                default:
                    {
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // Single color quick task for the indicator item.
            return new IQuickTask[] { new IndicatorItemColorQuickTask() };
        }
    }
    #endregion
    
    #region IndicatorItemDimensionsVerification
    /// <summary>
    /// Property verification descriptor for RadSparklinIndexItem's Width and Height.
    /// </summary>
    [Serializable]
    [DataContract(Name = "IndicatorItemDimensionsVerification")]
    public class IndicatorItemDimensionsVerification
        : RadControlStringPropertyVerificationDescriptor
        , IQuickTasks
    {
        public IndicatorItemDimensionsVerification()
            : base("indicatoritem", typeof(RadSparklineIndicatorItem))
        {
        }

        /// <summary>
        /// Caller-supplied description covering either Height or Width of an indicator item.
        /// </summary>
        public IndicatorItemDimensionsVerification(FrameworkElement element,
            object value, string propertyName, string propertyDescription)
            : base("indicatoritem", element, value, typeof(RadSparklineIndicatorItem), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadSparklineIndicatorItem radSparklineDiamondIndicatorItem = this.ControlElement.CastAs<RadSparklineIndicatorItem>();

            switch (name)
            {
                // Height and Width are read directly on the cast item, with no FrameworkElement
                // cast as used in the column dimensions descriptor.
                case "Height":
                    return radSparklineDiamondIndicatorItem.Height;
                case "Width":
                    return radSparklineDiamondIndicatorItem.Width;
                default:
                    {
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // Indicator item Height task, then Width task.
            return new IQuickTask[] { new IndicatorItemHeightQuickTask(), new IndicatorItemWidthQuickTask() };
        }
    }
    #endregion


    #region LinearSparklineAxisStrokeVerification
    /// <summary>
    /// Property verification descriptor for RadlinearSparkline's AxisStrokeColorValue.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadLinearSparklineAxisStrokeColorVerification")]
    public class LinearSparklineAxisStrokeVerification
        : RadControlStringPropertyVerificationDescriptor
        , IQuickTasks
    {
        /// <summary>
        /// Linear sparkline descriptors use the "radlinearsparkline" tag and the RadLinearSparkline
        /// type.
        /// </summary>
        public LinearSparklineAxisStrokeVerification()
            : base("radlinearsparkline", typeof(RadLinearSparkline))
        {
        }

        /// <summary>
        /// Same fixed "Axis stroke color" description as the area and column versions, so the text
        /// alone does not tell which sparkline kind a descriptor targets.
        /// </summary>
        public LinearSparklineAxisStrokeVerification(FrameworkElement element,
            object value, string propertyName)
            : base("radlinearsparkline", element, value, typeof(RadLinearSparkline), propertyName, "Axis stroke color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadLinearSparkline radLinearSparkline = this.ControlElement.CastAs<RadLinearSparkline>();

            switch (name)
            {
                // Exact key "AxisStrokeColorValue", read from the linear control.
                case "AxisStrokeColorValue":
                    return radLinearSparkline.AxisStrokeColorValue;
                default:
                    {
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // The linear-specific axis stroke quick task.
            return new IQuickTask[] { new LinearSparklineAxisStrokeColorQuickTask() };
        }
    }
    #endregion

    #region LinearSparklineDiamondIndicatorsCountVerification
    /// <summary>
    /// Property verification descriptor for RadLinearSparkline's DiamondIndicators.Count.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadLinearSparklineDiamondIndicatorsCountVerification")]
    public class LinearSparklineDiamondIndicatorsCountVerification
        : RadControlStringPropertyVerificationDescriptor
        , IQuickTasks
    {
        /// <summary>
        /// Final descriptor: counts diamond indicators on a linear sparkline, mirroring the area
        /// version.
        /// </summary>
        public LinearSparklineDiamondIndicatorsCountVerification()
            : base("radlinearsparkline", typeof(RadLinearSparkline))
        {
        }

        public LinearSparklineDiamondIndicatorsCountVerification(FrameworkElement element,
            object value, string propertyName)
            : base("radlinearsparkline", element, value, typeof(RadLinearSparkline), propertyName, "Diamond indicators count")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadLinearSparkline radLinearSparkline = this.ControlElement.CastAs<RadLinearSparkline>();

            switch (name)
            {
                case "DiamondIndicators.Count":
                    // Key "DiamondIndicators.Count" maps to DiamondIndicatorsList.Count on the
                    // linear control. For example, two diamonds returns 2 boxed as object.
                    return radLinearSparkline.DiamondIndicatorsList.Count;
                default:
                    {
                        throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                         + name + "].");
                    }
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // One count quick task for the linear sparkline.
            return new IQuickTask[] { new LinearSparklineDiamondIndicatorsCountQuickTask() };
        }
    }
    #endregion
}
