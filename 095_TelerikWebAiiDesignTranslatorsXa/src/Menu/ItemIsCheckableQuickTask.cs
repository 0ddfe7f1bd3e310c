/*
 * Captures whether a RadMenu item is checkable, together with its text, and builds a
 * MenuItemIsOrIsNotVerification expecting that state. The item text only labels the description.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;


namespace Telerik.WebAii.Design.Translators.Xaml.Menu
{
    public class ItemIsCheckableQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Private Members

        /// <summary>
        /// Item text used in the description; null until Initialize sets it.
        /// </summary>
        private string itemText;
        #endregion

        #region Protected Properties

        protected override string PropertyDescription
        {
            get { return "checkable"; }
        }

        protected override string DescriptionStart
        {
            get
            {
                // Quotes the item text; for example, "Open" gives "'Open'". A null text formats as
                // empty, giving "''".
                return string.Format("'{0}'", itemText);
            }
        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Gets the task that was quick tasked.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // "IsCheckable" is the property name the menu item verification reads;
            // DescriptionStart must already hold the item text.
            return new MenuItemIsOrIsNotVerification(this.ControlElement, this.Value, "IsCheckable", DescriptionStart, this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement actualElement = (FrameworkElement)currentElement;

            // Casts through the IRadMenuItem interface, so any menu item wrapper implementing it
            // is accepted.
            IRadMenuItem radItem = actualElement.CastAs<IRadMenuItem>();
            bool isCheckableValue = radItem.IsCheckable;
            // Stored so that GetTask can label the verification with the item's text.
            this.itemText = radItem.ItemText;

            base.Initialize("radmenuitem", actualElement, isCheckableValue);

            return true;
        }

        #endregion

    }
}
