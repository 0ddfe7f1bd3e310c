using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a wrapper around Telerik Axis3D.
    /// </summary>
    public abstract class Axis3D : FrameworkElement
    {
        // Axis3D dependency properties.
        private static AutomationProperty titleProperty = new AutomationProperty("Title", typeof(String));
        /// <summary>
        /// These descriptors are shared by all axis wrappers. The name string must match the
        /// control's property name exactly, and the type sets how the read value is converted.
        /// </summary>
        private static AutomationProperty plotModeProperty = new AutomationProperty("PlotMode", typeof(String));
        private static AutomationProperty smartLabelModeProperty = new AutomationProperty("SmartLabelMode", typeof(String));
        /// <summary>
        /// The name is spelled "MajorTickLenght" on purpose to match the property being read.
        /// Correcting the spelling here would stop it resolving.
        /// </summary>
        private static AutomationProperty majorTickLenghtProperty = new AutomationProperty("MajorTickLenght", typeof(Int32));
        /// <summary>
        /// LabelInterval is read as an Int32, so the cast in the getter assumes that converted
        /// type.
        /// </summary>
        private static AutomationProperty labelIntervalProperty = new AutomationProperty("LabelInterval", typeof(Int32));
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public Axis3D()
            : base()
        {
        }
        
        /// <summary>
        /// Gets the Axis's title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get { return (String)GetProperty(titleProperty); }
            // The setter writes the value through the automation property to the live control,
            // rather than storing it on the wrapper.
            set { SetProperty(titleProperty, value); }
        }

        /// <summary>
        /// Gets the Axis's plot mode.
        /// </summary>
        /// <value>The plot mode.</value>
        public string PlotMode
        {
            get { return (String)GetProperty(plotModeProperty); }
            set { SetProperty(plotModeProperty, value); }
        }
        
        /// <summary>
        /// Gets the Axis's smart label mode.
        /// </summary>
        /// <value>The smart label mode.</value>
        public string SmartLabelMode
        {
            get { return (String)GetProperty(smartLabelModeProperty); }
            set { SetProperty(smartLabelModeProperty, value); }
        }

        /// <summary>
        /// Gets the Axis's major tick lenght.
        /// </summary>
        /// <value>The major tick lenght.</value>
        public int MajorTickLenght
        {
            // The direct int cast requires the converted value to be a boxed Int32. A null or
            // other type throws.
            get { return (int)GetProperty(majorTickLenghtProperty); }
            set { SetProperty(majorTickLenghtProperty, value); }
        }

        /// <summary>
        /// Gets the Axis's label interval.
        /// </summary>
        /// <value>The label interval.</value>
        public int LabelInterval
        {
            // The same Int32 cast rule applies here, so a missing value throws instead of giving
            // zero.
            get { return (int)GetProperty(labelIntervalProperty); }
            set { SetProperty(labelIntervalProperty, value); }
        }

        /// <summary>
        /// Gets all Axis3D labels in the Axis.
        /// </summary>
        /// <value>The labels.</value>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Not important.")]        
        public IList<FrameworkElement> Labels
        {
            get
            {
                // Labels are found by the LightTextBlock XAML tag, so only that element type
                // counts as an axis label.
                return Find.AllByExpression(new XamlFindExpression("XamlTag=LightTextBlock"));
            }
        }
    }
}
