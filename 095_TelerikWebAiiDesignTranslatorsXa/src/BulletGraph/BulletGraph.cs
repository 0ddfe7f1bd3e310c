/*
 * Defines the verification descriptors for the parts of a bullet graph: the measure presenters,
 * the label ticks, the range and scale containers, the comparative measure and the horizontal and
 * vertical graphs themselves. Each class passes a lowercase tag name and a
 * Telerik.WebAii.Controls.Xaml wrapper type to RadControlStringPropertyVerificationDescriptor. It
 * then overrides GetValueByProperty to turn a fixed string key into the matching live value read
 * from ControlElement. GetQuickTasks, from IQuickTasks, lists the quick tasks offered for that
 * part. A key the switch does not know raises InvalidOperationException, so the property name a
 * descriptor is built with must match one of its cases exactly.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    /// <summary>
    /// Checks how many bar items the featured measure presenter holds. Data contract serialization
    /// writes the DataContract name, so renaming it stops previously saved descriptors of this kind
    /// from being read back.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphFeaturedBarItemsCountVerification")]
    public class FeaturedBarItemsCountVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        /// <summary>
        /// The parameterless form passes only the tag name and the wrapper type to the base,
        /// leaving element, expected value and property name unset.
        /// </summary>
        public FeaturedBarItemsCountVerification()
            : base("featuredmeasurepresenter", typeof(Telerik.WebAii.Controls.Xaml.FeaturedMeasurePresenter))
        {
        }

        /// <summary>
        /// The description is fixed as "Bar items count", so every instance built this way shows
        /// the same text whatever property name it is given.
        /// </summary>
        public FeaturedBarItemsCountVerification(FrameworkElement element, object value, string propertyName)
            : base("featuredmeasurepresenter", element, value, typeof(Telerik.WebAii.Controls.Xaml.FeaturedMeasurePresenter), propertyName, "Bar items count")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            // CastAs views the same ControlElement through the FeaturedMeasurePresenter wrapper,
            // which exposes BarItems.
            Telerik.WebAii.Controls.Xaml.FeaturedMeasurePresenter radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.FeaturedMeasurePresenter>();

            switch (name)
            {
                // Keys are matched as whole, case-sensitive strings: "BarItems.Count" matches,
                // while "barItems.count" or "Count" falls through to the default.
                case "BarItems.Count":
                    // The int count is boxed into the object result.
                    return radcontrol.BarItems.Count;

                default:
                    // An unknown key ends the read with an exception that names it; for example,
                    // "Width" gives a message ending "Property: [Width]."
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        /// <summary>
        /// A new one-element array is built on each call, so a caller that changes it does not
        /// affect later calls.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new FeaturedBarItemsCountQuickTask()
            };
        }
    }

    /// <summary>
    /// Checks the color of a horizontal label tick, with the fixed description "Horizontal label
    /// color".
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphHorizontalLabelColorVerification")]
    public class HorizontalLabelColorVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        /// <summary>
        /// Uses the tag name "horizontallabeltick", which the three other horizontal label tick
        /// descriptors in this file also use.
        /// </summary>
        public HorizontalLabelColorVerification()
            : base("horizontallabeltick", typeof(Telerik.WebAii.Controls.Xaml.HorizontalLabelTick))
        {
        }

        public HorizontalLabelColorVerification(FrameworkElement element, object value, string propertyName)
            : base("horizontallabeltick", element, value, typeof(Telerik.WebAii.Controls.Xaml.HorizontalLabelTick), propertyName, "Horizontal label color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            // The HorizontalLabelTick wrapper is needed because LabelColorValue is a wrapper
            // member, not a FrameworkElement one.
            Telerik.WebAii.Controls.Xaml.HorizontalLabelTick radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.HorizontalLabelTick>();

            switch (name)
            {
                // The key is the wrapper's member name, as the quick task passes it.
                case "LabelColorValue":
                    return radcontrol.LabelColorValue;

                default:
                    // Any key other than "LabelColorValue", including the vertical class's
                    // "VerticalLabelColorValue", throws here.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        /// <summary>
        /// The single quick task is HorizontalLabelColorQuickTask.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new HorizontalLabelColorQuickTask()
            };
        }
    }

    /// <summary>
    /// Checks the text of a horizontal label tick through the same wrapper and tag as the color
    /// check, but with its own contract name and quick task.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphHorizontalLabelTextVerification")]
    public class HorizontalLabelTextVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public HorizontalLabelTextVerification()
            : base("horizontallabeltick", typeof(Telerik.WebAii.Controls.Xaml.HorizontalLabelTick))
        {
        }

        public HorizontalLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("horizontallabeltick", element, value, typeof(Telerik.WebAii.Controls.Xaml.HorizontalLabelTick), propertyName, "Horizontal label text")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            Telerik.WebAii.Controls.Xaml.HorizontalLabelTick radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.HorizontalLabelTick>();

            switch (name)
            {
                // Here the key "LabelText" is the same as the wrapper member it reads.
                case "LabelText":
                    return radcontrol.LabelText;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        /// <summary>
        /// Returns one HorizontalLabelTextQuickTask in a new array.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new HorizontalLabelTextQuickTask()
            };
        }
    }

    /// <summary>
    /// Checks the height or width of a horizontal label tick. Unlike most contract names in this
    /// file, this one has no BulletGraph prefix, and it must stay as written for saved data to
    /// match.
    /// </summary>
    [Serializable]
    [DataContract(Name = "HorizontalLabelTickDimensionsVerification")]
    public class HorizontalLabelTickDimensionsVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public HorizontalLabelTickDimensionsVerification()
            : base("horizontallabeltick", typeof(Telerik.WebAii.Controls.Xaml.HorizontalLabelTick))
        {
        }

        /// <summary>
        /// The caller supplies the description because one class serves both the Height and the
        /// Width check, so the text has to say which dimension is meant.
        /// </summary>
        public HorizontalLabelTickDimensionsVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("horizontallabeltick", element, value, typeof(Telerik.WebAii.Controls.Xaml.HorizontalLabelTick), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            Telerik.WebAii.Controls.Xaml.HorizontalLabelTick radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.HorizontalLabelTick>();

            switch (name)
            {
                // "Height" returns the wrapper's TickHeight, not the element's layout Height. The
                // keys are the generic dimension names, while the members read are tick-specific.
                case "Height":
                    return radcontrol.TickHeight;

                case "Width":
                    // "Width" maps to TickWidth in the same way.
                    return radcontrol.TickWidth;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            // Returns two tasks, height first and then width, matching the order of the switch
            // cases.
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new HorizontalLabelTickHeightQuickTask(),
                new HorizontalLabelTickWidthQuickTask()
            };
        }
    }

    /// <summary>
    /// Checks the tick color, as opposed to the label color, of a horizontal label tick.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphHorizontalTickColorVerification")]
    public class HorizontalTickColorVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public HorizontalTickColorVerification()
            : base("horizontallabeltick", typeof(Telerik.WebAii.Controls.Xaml.HorizontalLabelTick))
        {
        }

        /// <summary>
        /// The description is fixed as "Horizontal tick color".
        /// </summary>
        public HorizontalTickColorVerification(FrameworkElement element, object value, string propertyName)
            : base("horizontallabeltick", element, value, typeof(Telerik.WebAii.Controls.Xaml.HorizontalLabelTick), propertyName, "Horizontal tick color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            Telerik.WebAii.Controls.Xaml.HorizontalLabelTick radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.HorizontalLabelTick>();

            switch (name)
            {
                // The key "TickColorValue" is the same as the wrapper member it reads.
                case "TickColorValue":
                    return radcontrol.TickColorValue;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        /// <summary>
        /// Returns one HorizontalTickColorQuickTask in a new array.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new HorizontalTickColorQuickTask()
            };
        }
    }

    /// <summary>
    /// Counts bar items under the tag name "projectedmeasurepresenter", while reading through the
    /// FeaturedMeasurePresenter wrapper type. Only the tag, the contract name and the quick task
    /// differ from FeaturedBarItemsCountVerification.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphProjectedBarItemsCountVerification")]
    public class ProjectedBarItemsCountVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public ProjectedBarItemsCountVerification()
            : base("projectedmeasurepresenter", typeof(Telerik.WebAii.Controls.Xaml.FeaturedMeasurePresenter))
        {
        }

        /// <summary>
        /// Shares the description "Bar items count" with the featured variant, so the displayed
        /// text does not tell the two apart.
        /// </summary>
        public ProjectedBarItemsCountVerification(FrameworkElement element, object value, string propertyName)
            : base("projectedmeasurepresenter", element, value, typeof(Telerik.WebAii.Controls.Xaml.FeaturedMeasurePresenter), propertyName, "Bar items count")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            Telerik.WebAii.Controls.Xaml.FeaturedMeasurePresenter radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.FeaturedMeasurePresenter>();

            switch (name)
            {
                case "BarItems.Count":
                    // Returns BarItems.Count, boxed as object.
                    return radcontrol.BarItems.Count;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        /// <summary>
        /// The single quick task is ProjectedBarItemsCountQuickTask.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new ProjectedBarItemsCountQuickTask()
            };
        }
    }

    /// <summary>
    /// Checks the height or width of the qualitative range container.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphQualitativeRangeContainerDimensionsVerification")]
    public class QualitativeRangeContainerDimensionsVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public QualitativeRangeContainerDimensionsVerification()
            : base("qualitativerangecontainer", typeof(Telerik.WebAii.Controls.Xaml.QualitativeRangeContainer))
        {
        }

        /// <summary>
        /// The caller gives the description, because one class covers both dimensions.
        /// </summary>
        public QualitativeRangeContainerDimensionsVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("qualitativerangecontainer", element, value, typeof(Telerik.WebAii.Controls.Xaml.QualitativeRangeContainer), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            Telerik.WebAii.Controls.Xaml.QualitativeRangeContainer radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.QualitativeRangeContainer>();

            switch (name)
            {
                case "Height":
                    // The cast to FrameworkElement makes the compiler bind Height to
                    // FrameworkElement's member rather than to any member of the same name
                    // declared on the wrapper type.
                    return ((FrameworkElement)radcontrol).Height;

                case "Width":
                    // Width is read through the same FrameworkElement cast.
                    return ((FrameworkElement)radcontrol).Width;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        /// <summary>
        /// Returns two tasks, height then width.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new QualitativeRangeContainerHeightQuickTask(),
                new QualitativeRangeContainerWidthQuickTask()
            };
        }
    }

    /// <summary>
    /// Counts the horizontal label ticks held by the quantitative scale container.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphHorizontalLabelTicksCountVerification")]
    public class HorizontalLabelTicksCountVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public HorizontalLabelTicksCountVerification()
            : base("quantitativescalecontainer", typeof(Telerik.WebAii.Controls.Xaml.QuantitativeScaleContainer))
        {
        }

        /// <summary>
        /// Shares the "quantitativescalecontainer" tag with the scale dimension and vertical tick
        /// count descriptors.
        /// </summary>
        public HorizontalLabelTicksCountVerification(FrameworkElement element, object value, string propertyName)
            : base("quantitativescalecontainer", element, value, typeof(Telerik.WebAii.Controls.Xaml.QuantitativeScaleContainer), propertyName, "Horizontal label ticks count")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            Telerik.WebAii.Controls.Xaml.QuantitativeScaleContainer radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.QuantitativeScaleContainer>();

            switch (name)
            {
                // The key "HorizontalLabelTicks.Count" does not match the member read, which is
                // HorizontalLabelTickList.Count, so callers must use the key exactly as written.
                case "HorizontalLabelTicks.Count":
                    return radcontrol.HorizontalLabelTickList.Count;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        /// <summary>
        /// Returns one HorizontalLabelTicksCountQuickTask in a new array.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new HorizontalLabelTicksCountQuickTask()
            };
        }
    }

    /// <summary>
    /// Checks the height or width of the quantitative scale container.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphQuantitativeScaleContainerDimensionsVerification")]
    public class QuantitativeScaleContainerDimensionsVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public QuantitativeScaleContainerDimensionsVerification()
            : base("quantitativescalecontainer", typeof(Telerik.WebAii.Controls.Xaml.QuantitativeScaleContainer))
        {
        }

        /// <summary>
        /// The description comes from the caller, because the same class serves both dimensions.
        /// </summary>
        public QuantitativeScaleContainerDimensionsVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("quantitativescalecontainer", element, value, typeof(Telerik.WebAii.Controls.Xaml.QuantitativeScaleContainer), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            Telerik.WebAii.Controls.Xaml.QuantitativeScaleContainer radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.QuantitativeScaleContainer>();

            switch (name)
            {
                case "Height":
                    // Reads the layout Height through the FrameworkElement cast, as the
                    // qualitative container check does.
                    return ((FrameworkElement)radcontrol).Height;

                case "Width":
                    return ((FrameworkElement)radcontrol).Width;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        /// <summary>
        /// Height comes first, then width.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new QuantitativeScaleContainerHeightQuickTask(),
                new QuantitativeScaleContainerWidthQuickTask()
            };
        }
    }

    /// <summary>
    /// Counts the vertical label ticks on the quantitative scale container, mirroring the
    /// horizontal count.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphVerticalLabelTicksCountVerification")]
    public class VerticalLabelTicksCountVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public VerticalLabelTicksCountVerification()
            : base("quantitativescalecontainer", typeof(Telerik.WebAii.Controls.Xaml.QuantitativeScaleContainer))
        {
        }

        public VerticalLabelTicksCountVerification(FrameworkElement element, object value, string propertyName)
            : base("quantitativescalecontainer", element, value, typeof(Telerik.WebAii.Controls.Xaml.QuantitativeScaleContainer), propertyName, "Vertical label ticks count")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            Telerik.WebAii.Controls.Xaml.QuantitativeScaleContainer radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.QuantitativeScaleContainer>();

            switch (name)
            {
                // The key "VerticalLabelTicks.Count" maps to VerticalLabelTickList.Count. Passing
                // the horizontal key here throws.
                case "VerticalLabelTicks.Count":
                    return radcontrol.VerticalLabelTickList.Count;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        /// <summary>
        /// Returns one VerticalLabelTicksCountQuickTask in a new array.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new VerticalLabelTicksCountQuickTask()
            };
        }
    }

    /// <summary>
    /// Checks the BulletGraphType of the horizontal graph. Its contract name starts with "Rad",
    /// unlike the BulletGraph-prefixed names around it.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadHorizontalBulletGraphTypeVerification")]
    public class HorizontalBulletGraphTypeVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public HorizontalBulletGraphTypeVerification()
            : base("radhorizontalbulletgraph", typeof(Telerik.WebAii.Controls.Xaml.RadHorizontalBulletGraph))
        {
        }

        /// <summary>
        /// The description "BulletGraph type" is the same as the vertical graph's, so only the tag
        /// name shows the orientation.
        /// </summary>
        public HorizontalBulletGraphTypeVerification(FrameworkElement element, object value, string propertyName)
            : base("radhorizontalbulletgraph", element, value, typeof(Telerik.WebAii.Controls.Xaml.RadHorizontalBulletGraph), propertyName, "BulletGraph type")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            Telerik.WebAii.Controls.Xaml.RadHorizontalBulletGraph radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.RadHorizontalBulletGraph>();

            switch (name)
            {
                case "BulletGraphType":
                    // Returns the graph's BulletGraphType, boxed as object.
                    return radcontrol.BulletGraphType;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        /// <summary>
        /// Returns one HorizontalBulletGraphTypeQuickTask in a new array.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new HorizontalBulletGraphTypeQuickTask()
            };
        }
    }

    /// <summary>
    /// Checks the height or width of the horizontal bullet graph itself, under a contract name
    /// without a prefix.
    /// </summary>
    [Serializable]
    [DataContract(Name = "HorizontalBulletGraphDimensionsVerification")]
    public class HorizontalBulletGraphDimensionsVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public HorizontalBulletGraphDimensionsVerification()
            : base("radhorizontalbulletgraph", typeof(Telerik.WebAii.Controls.Xaml.RadHorizontalBulletGraph))
        {
        }

        /// <summary>
        /// Takes the description from the caller, because both dimensions share this class.
        /// </summary>
        public HorizontalBulletGraphDimensionsVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radhorizontalbulletgraph", element, value, typeof(Telerik.WebAii.Controls.Xaml.RadHorizontalBulletGraph), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            Telerik.WebAii.Controls.Xaml.RadHorizontalBulletGraph radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.RadHorizontalBulletGraph>();

            switch (name)
            {
                case "Height":
                    // Reads Height through the FrameworkElement cast, as the container checks do.
                    return ((FrameworkElement)radcontrol).Height;

                case "Width":
                    return ((FrameworkElement)radcontrol).Width;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        /// <summary>
        /// Returns height then width.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new HorizontalBulletGraphHeightQuickTask(),
                new HorizontalBulletGraphWidthQuickTask()
            };
        }
    }

    /// <summary>
    /// Checks the height or width of the vertical bullet graph, under the tag name
    /// "radverticalbulletgraph".
    /// </summary>
    [Serializable]
    [DataContract(Name = "VerticalBulletGraphDimensionsVerification")]
    public class VerticalBulletGraphDimensionsVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public VerticalBulletGraphDimensionsVerification()
            : base("radverticalbulletgraph", typeof(Telerik.WebAii.Controls.Xaml.RadVerticalBulletGraph))
        {
        }

        /// <summary>
        /// The caller supplies the description, because this one class checks both dimensions.
        /// </summary>
        public VerticalBulletGraphDimensionsVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radverticalbulletgraph", element, value, typeof(Telerik.WebAii.Controls.Xaml.RadVerticalBulletGraph), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            Telerik.WebAii.Controls.Xaml.RadVerticalBulletGraph radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.RadVerticalBulletGraph>();

            switch (name)
            {
                case "Height":
                    // Reads Height through the FrameworkElement cast.
                    return ((FrameworkElement)radcontrol).Height;

                case "Width":
                    return ((FrameworkElement)radcontrol).Width;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        /// <summary>
        /// Returns height then width.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new VerticalBulletGraphHeightQuickTask(),
                new VerticalBulletGraphWidthQuickTask()
            };
        }
    }

    /// <summary>
    /// Checks the BulletGraphType of the vertical graph, using the same key as the horizontal type
    /// check.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadVerticalBulletGraphTypeVerification")]
    public class VerticalBulletGraphTypeVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public VerticalBulletGraphTypeVerification()
            : base("radverticalbulletgraph", typeof(Telerik.WebAii.Controls.Xaml.RadVerticalBulletGraph))
        {
        }

        /// <summary>
        /// The fixed description "BulletGraph type" is shared with the horizontal type check.
        /// </summary>
        public VerticalBulletGraphTypeVerification(FrameworkElement element, object value, string propertyName)
            : base("radverticalbulletgraph", element, value, typeof(Telerik.WebAii.Controls.Xaml.RadVerticalBulletGraph), propertyName, "BulletGraph type")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            Telerik.WebAii.Controls.Xaml.RadVerticalBulletGraph radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.RadVerticalBulletGraph>();

            switch (name)
            {
                case "BulletGraphType":
                    // Returns the vertical graph's BulletGraphType, boxed as object.
                    return radcontrol.BulletGraphType;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        /// <summary>
        /// Returns one VerticalBulletGraphTypeQuickTask in a new array.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new VerticalBulletGraphTypeQuickTask()
            };
        }
    }

    /// <summary>
    /// Checks the color of the comparative measure. The fixed description it passes is "Rectangle
    /// item color".
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphComparativeMeasureColorVerification")]
    public class ComparativeMeasureColorVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public ComparativeMeasureColorVerification()
            : base("comparativemeasure", typeof(Telerik.WebAii.Controls.Xaml.ComparativeMeasure))
        {
        }

        public ComparativeMeasureColorVerification(FrameworkElement element, object value, string propertyName)
            : base("comparativemeasure", element, value, typeof(Telerik.WebAii.Controls.Xaml.ComparativeMeasure), propertyName, "Rectangle item color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            // The ComparativeMeasure wrapper exposes ComparativeMeasureColorValue.
            Telerik.WebAii.Controls.Xaml.ComparativeMeasure radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.ComparativeMeasure>();

            switch (name)
            {
                case "ComparativeMeasureColorValue":
                    // Here the key is the same as the member name.
                    return radcontrol.ComparativeMeasureColorValue;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        /// <summary>
        /// The single quick task is ComparativeMeasureColorQuickTask.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new ComparativeMeasureColorQuickTask()
            };
        }
    }

    /// <summary>
    /// Checks the height or width of the comparative measure.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphComparativeMeasureDimensionsVerification")]
    public class ComparativeMeasureDimensionsVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public ComparativeMeasureDimensionsVerification()
            : base("comparativemeasure", typeof(Telerik.WebAii.Controls.Xaml.ComparativeMeasure))
        {
        }

        /// <summary>
        /// The description is passed in by the caller, because the same class covers both
        /// dimensions.
        /// </summary>
        public ComparativeMeasureDimensionsVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("comparativemeasure", element, value, typeof(Telerik.WebAii.Controls.Xaml.ComparativeMeasure), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            Telerik.WebAii.Controls.Xaml.ComparativeMeasure radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.ComparativeMeasure>();

            switch (name)
            {
                case "Height":
                    // Height is read directly from the wrapper with no FrameworkElement cast, so
                    // the compiler binds it to whichever Height member ComparativeMeasure exposes.
                    return radcontrol.Height;

                case "Width":
                    // Width is read directly from the wrapper in the same way.
                    return radcontrol.Width;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        /// <summary>
        /// Returns height then width.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new ComparativeMeasureHeightQuickTask(),
                new ComparativeMeasureWidthQuickTask()
            };
        }
    }

    /// <summary>
    /// Checks the label color of a vertical label tick, under the tag name "verticallabeltick".
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphVerticalLabelColorVerification")]
    public class VerticalLabelColorVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public VerticalLabelColorVerification()
            : base("verticallabeltick", typeof(Telerik.WebAii.Controls.Xaml.VerticalLabelTick))
        {
        }

        /// <summary>
        /// The description is fixed as "Vertical label color".
        /// </summary>
        public VerticalLabelColorVerification(FrameworkElement element, object value, string propertyName)
            : base("verticallabeltick", element, value, typeof(Telerik.WebAii.Controls.Xaml.VerticalLabelTick), propertyName, "Vertical label color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            Telerik.WebAii.Controls.Xaml.VerticalLabelTick radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.VerticalLabelTick>();

            switch (name)
            {
                // The key "VerticalLabelColorValue" differs from the LabelColorValue member it
                // reads and from the horizontal class's key. Callers must pass this exact string,
                // or the default throws.
                case "VerticalLabelColorValue":
                    return radcontrol.LabelColorValue;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        /// <summary>
        /// Returns one VerticalLabelColorQuickTask in a new array.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new VerticalLabelColorQuickTask()
            };
        }
    }

    /// <summary>
    /// Checks the text of a vertical label tick, mirroring the horizontal text check.
    /// </summary>
    [Serializable]
    [DataContract(Name = "BulletGraphVerticalLabelTextVerification")]
    public class VerticalLabelTextVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public VerticalLabelTextVerification()
            : base("verticallabeltick", typeof(Telerik.WebAii.Controls.Xaml.VerticalLabelTick))
        {
        }

        /// <summary>
        /// The description is fixed as "Vertical label text".
        /// </summary>
        public VerticalLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("verticallabeltick", element, value, typeof(Telerik.WebAii.Controls.Xaml.VerticalLabelTick), propertyName, "Vertical label text")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            Telerik.WebAii.Controls.Xaml.VerticalLabelTick radcontrol = ControlElement.CastAs<Telerik.WebAii.Controls.Xaml.VerticalLabelTick>();

            switch (name)
            {
                case "LabelText":
                    // The key "LabelText" is the same one the horizontal text check uses, and it
                    // reads the VerticalLabelTick wrapper's LabelText.
                    return radcontrol.LabelText;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }


        /// <summary>
        /// Returns one VerticalLabelTextQuickTask in a new array.
        /// </summary>
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] {              
                new VerticalLabelTextQuickTask()
            };
        }
    }
}
