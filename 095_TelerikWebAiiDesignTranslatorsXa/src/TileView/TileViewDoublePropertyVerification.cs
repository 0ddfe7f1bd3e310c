/*
 * Checks two double-valued sizes of a RadTileView: the minimized column width and the minimized
 * row height. Each description shown in the sentence maps through DescriptionPropertyReference to
 * a property name. GetValueByProperty reads the matching property from the control cast to
 * IRadTileView. The sentence starts on "minimized column width", and GetQuickTasks offers one
 * quick task for each of the two properties.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.TileView
{
    using System;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.Exceptions;
    using ArtOfTest.WebAii.ObjectModel;

    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Controls.Xaml;

    /// <summary>
    /// Description, comparison and value appear in this order in the sentence. The DataContract
    /// name, not the class name, identifies serialized steps.
    /// </summary>
    [Sentence("TileView Dimensions", "{PropertyDescription}{Comparison}{Value}")]
    [global::System.Serializable]
    [DataContract(Name = "RadTileViewDoublePropertyVerification")] 
    public class TileViewDoublePropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TileViewDoublePropertyVerification() 
            :base("radtileview", typeof(IRadTileView))
        {
        } 

        /// <summary>
        /// Returns an new instance of this descriptor using the specified
        /// control element.
        /// </summary>
        public TileViewDoublePropertyVerification( ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription) 
            : base("radtileview",  element,  value,  typeof(IRadTileView),   propertyName,   propertyDescription)
        {         
        }

        /// <summary>
        /// If the descriptor provides IQuickTasks interface then the following will be called to get
        /// the new IQuickTask that will be run to produce the final verification AutomationDescriptor.
        /// </summary>
        /// <returns>IQuickTask</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // A new array is built on each call, with the width task first and the height task
            // second.
            IQuickTask[] quickTasksCoupled = new IQuickTask[] { new MinimizedColumnWidthQuickTask(),
                                                                new MinimizedRowHeightQuickTask() };
           
            return quickTasksCoupled;
        }          

        #region VerificationDescriptor Overrides         

        protected override void InitializeDescriptionPropertyReference()
        {
            // Each mapped value must match a case label in GetValueByProperty exactly, because the
            // string switch is ordinal and case-sensitive.
            DescriptionPropertyReference["minimized column width"] = "MinimizedColumnWidth";
            // A second mapping for the row height, following the same rule as the column width.
            DescriptionPropertyReference["minimized row height"] = "MinimizedRowHeight";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {          
            // Picks the first of the two registered keys as the starting description. The value
            // has to be one of those keys.
            DefaultSentenceLoadParameters["PropertyDescription"] = "minimized column width";
        }

        protected override object GetValueByProperty(string name)
        {
            // The element is cast again on every read rather than cached.
            IRadTileView controlInstance = ControlElement.CastAs<IRadTileView>();
            switch (name)
            {
                case "MinimizedColumnWidth":
                    {
                        // The double is returned boxed as object, so callers get the property's
                        // value without rounding.
                        return controlInstance.MinimizedColumnWidth;
                    }
                 case "MinimizedRowHeight":
                    {
                        // Same handling as the width: the property's value is returned boxed.
                        return controlInstance.MinimizedRowHeight;
                    }
            }

            // Any name other than the two labels above, or a null name, ends here with the name
            // shown in brackets.
            throw new InvalidOperationException("Unhandled property verification scenario! " +
                "Property: [" + name + "].");
        }                   

        #endregion
    }
}
