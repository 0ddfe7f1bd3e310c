/*
 * Offers a check of the index of the item shown on a RadBook's left page. Initialize reads
 * LeftPageItemElement and declines when it is null. Otherwise it passes the item's Index to the
 * base task with the "radbook" tag. GetTask builds a BookIntegerPropertyVerification with the path
 * "LeftPageItemElement.Index", which throws when it runs with no left page item.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using System;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.Book
{
    /// <summary>
    /// Telerik RadBook left page item task.
    /// </summary>
    public class LeftPageItemIndexQuickTask : RadControlPropertyQuickTask
    {        
        #region Properties

        /// <summary>
        /// PropertyDescription.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "left page item index";
            }
        }

        #endregion

        // Methods
        public override AutomationDescriptor GetTask()
        {
            // The path must match the case label in
            // BookIntegerPropertyVerification.GetValueByProperty.
            return new BookIntegerPropertyVerification(ControlElement, Value, "LeftPageItemElement.Index",
                PropertyDescription);            
        }

        /// <summary>
        /// Initialize.
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {             
            FrameworkElement element = (FrameworkElement)currentElement;
            // The book may show no left page item, so the result is checked before Index is read.
            IRadBookItem targetRadItem = element.CastAs<IRadBook>().LeftPageItemElement;
            if (targetRadItem == null)
            {
                // Declines the task and skips base initialization, so nothing is captured for a
                // missing page.
                return false;
            }
            
            // The value stored is the item's index, e.g. 4 when the fifth item is on the left.
            int currentValue = targetRadItem.Index;
            base.Initialize("radbook", element, currentValue);

            return true;
        }
    }
}
