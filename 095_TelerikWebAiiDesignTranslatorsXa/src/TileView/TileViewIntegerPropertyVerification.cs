/*
 * Checks integer properties of a RadTileView: the number of tile items, the maximum columns and
 * the maximum rows. Each description maps to a property name, and GetValueByProperty reads that
 * property from the control cast to IRadTileView. "item count" is the default description.
 * GetQuickTasks returns three quick tasks, one for each property.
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
    /// The template orders description, comparison and value. The DataContract name keeps
    /// serialized steps bound to this class if it is renamed.
    /// </summary>
    [Sentence("TileView Number", "{PropertyDescription}{Comparison}{Value}")]
    [global::System.Serializable]
    [DataContract(Name = "RadTileViewIntegerPropertyVerification")] 
    public class TileViewIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TileViewIntegerPropertyVerification() 
            :base("radtileview", typeof(IRadTileView))
        {
        } 

        /// <summary>
        /// Returns an new instance of this descriptor using the specified
        /// control element.
        /// </summary>
        public TileViewIntegerPropertyVerification( ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription) 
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
            // A new array is created per call, ordered item count, maximum columns, then maximum
            // rows.
            IQuickTask[] quickTasksCoupled = new IQuickTask[] { new ItemCountQuickTask(), 
                                                                new MaxColumnsQuickTask(),
                                                                new MaxRowsQuickTask() };
           
            return quickTasksCoupled;
        }          

        #region VerificationDescriptor Overrides         

        protected override void InitializeDescriptionPropertyReference()
        {
            // The value is a dotted path, but it is matched as one literal string by the case
            // label in GetValueByProperty, not resolved as a path.
            DescriptionPropertyReference["item count"] = "TileViewItemElements.Count";
            // Each of these three values must appear unchanged as a case label below.
            DescriptionPropertyReference["maximum columns"] = "MaxColumns";
            // A description missing from this mapping cannot be turned into a property name, so it
            // never reaches the switch.
            DescriptionPropertyReference["maximum rows"] = "MaxRows";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {          
            // The default key must match one of the three keys registered above.
            DefaultSentenceLoadParameters["PropertyDescription"] = "item count";
        }

        protected override object GetValueByProperty(string name)
        {
            // The cast is redone on each read so the result reflects the current element.
            IRadTileView controlInstance = ControlElement.CastAs<IRadTileView>();
            switch (name)
            {
                case "TileViewItemElements.Count":
                    {
                        // For example, a tile view with six items returns 6, boxed as object.
                        return controlInstance.TileViewItemElements.Count;
                    }
                 case "MaxColumns":
                    {
                        // The configured maximum column count is returned as reported by the
                        // control.
                        return controlInstance.MaxColumns;
                    }
                 case "MaxRows":
                    {
                        // The configured maximum row count is returned in the same way.
                        return controlInstance.MaxRows;
                    }
            }

            // Any name other than the three handled labels throws. For example, "Columns" produces
            // "Property: [Columns]."
            throw new InvalidOperationException("Unhandled property verification scenario! " +
                "Property: [" + name + "].");
        }                   

        #endregion
    }
}
