using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.TileView
{
    /// <summary>
    /// Records a verification for a position of a TileViewItem.
    /// </summary>
    [DataContract(Name = "RadTileViewItePositionPropertyVerification")]
    [Sentence("TileViewItem Position", "{PropertyDescription}{Comparison}{Value}")]
    [Serializable]
    public class TileViewItemPositionPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Creates a new TileViewItemPositionPropertyVerification
        /// </summary>
        public TileViewItemPositionPropertyVerification()
            : base("radtileviewitem", typeof(IRadTileViewItem))
        {
        }

        /// <summary>
        /// Creates a new TileViewItemPositionPropertyVerification with the specified values.
        /// </summary>
        /// <param name="element">The element</param>
        /// <param name="value">The Value</param>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="propertyDescription">The description of the property</param>
        public TileViewItemPositionPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radtileviewitem", element, value, typeof(IRadTileViewItem), propertyName, propertyDescription)
        {
        }

        #region IQuickTasks Implementation

        /// <summary>
        /// Initializes the quick tasks that the verification descriptor provides.
        /// </summary>
        /// <returns>A new instance of the verification descriptor to be run.</returns>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new ItemPositionQuickTask(),
            };
        }

        #endregion
        #region Initializations and overridden methods

        /// <summary>
        /// Initializes the DescriptionPropertyReference dictionary - must contain at least one reference.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // The value "Position" must match the case label in GetValueByProperty.
            DescriptionPropertyReference["item position"] = "Position";
        }

        /// <summary>
        /// Initializes the default load parameters dictionary.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Must match the key registered in InitializeDescriptionPropertyReference.
            DefaultSentenceLoadParameters["PropertyDescription"] = "item position"; ;
        }

        /// <summary>
        /// Get the value of a referenced property - using its reference name provided in the InitializeDescriptionProperty method.
        /// </summary>
        /// <param name="name">The reference name</param>
        /// <returns>The value of the property</returns>
        protected override object GetValueByProperty(string name)
        {
            IRadTileViewItem item = ControlElement.CastAs<IRadTileViewItem>();
            switch (name)
            {
                case "Position":
                    return item.Position;
            }
            // Reached for any reference name other than "Position".
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
        #endregion
    }

    /// <summary>
    /// Quick task for tile view item position verification
    /// </summary>
    public class ItemPositionQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Set only in Initialize, so PropertyDescription is meaningful only after Initialize has
        /// run.
        /// </summary>
        private string itemText;

        /// <summary>
        /// The description of the property
        /// </summary>
        protected override string PropertyDescription
        {
            // Example: an item with header "Inbox" gives "'Inbox' position".
            get { return string.Format("'{0}' position", itemText); }
        }

        /// <summary>
        /// Gets the quick task.
        /// </summary>        
        /// <returns>The quick task descriptor</returns>
        public override AutomationDescriptor GetTask()
        {
            // The property name passed here must be "Position", the one GetValueByProperty
            // understands.
            TileViewItemPositionPropertyVerification task = new TileViewItemPositionPropertyVerification(ControlElement, Value, "Position", PropertyDescription);
            return task;
        }

        /// <summary>
        /// Initializes the quick task
        /// </summary>
        /// <param name="currentElement">The element that the quick task should apply</param>
        /// <returns>A value indicating whether the quick task was initialized successfully or not</returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The direct cast throws if the target element is not a FrameworkElement.
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadTileViewItem item = element.CastAs<IRadTileViewItem>();

            // The position is captured now as the expected value, so the generated verification
            // checks the item stays where it was when the task was offered.
            int itemPosition = item.Position;
            itemText = item.HeaderText;

            Initialize("radtileviewitem", element, itemPosition);
            // Always reports success; a wrong element type surfaces as an exception from the casts
            // above.
            return true;
        }
    }
}
