/*
 * Offers a check of a RadUpload's error tooltip text. Initialize reads ErrorTooltipText from the
 * selected element and offers the task only when that text is non-empty, passing it to the base
 * task with the "radupload" tag. GetTask builds an UploadStringPropertyVerification with the path
 * "ErrorTooltipText" from the base task's ControlElement and Value.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.Upload
{
    /// <summary>
    /// Telerik RadUpload Quick Task Implementation
    /// </summary>
    public class ErrorTooltipTextQuickTask : RadControlPropertyQuickTask
    {          
        #region Properties

        /// <summary>
        /// PropertyDescription.
        /// </summary>
        protected override string PropertyDescription
        {
            get 
            {
                return "error tooltip text";
            }
        }

        #endregion        

        // Methods
        public override AutomationDescriptor GetTask()
        {            
            // The path string must be one that UploadStringPropertyVerification recognises for
            // reading the tooltip.
            return new UploadStringPropertyVerification(ControlElement, Value, "ErrorTooltipText",
                PropertyDescription);            
        }

        /// <summary>
        /// Initialize.
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {            
            // Direct cast, so an element that is not a FrameworkElement throws
            // InvalidCastException.
            FrameworkElement element = (FrameworkElement)currentElement;

            // Casts to the RadUpload class itself rather than an interface.
            string currentValue = element.CastAs<RadUpload>().ErrorTooltipText;
            // Null or empty text leaves nothing to verify, so the task is declined and base
            // initialization is skipped.
            if (String.IsNullOrEmpty(currentValue))
            {
                return false;
            }

            // Only reached with real text, e.g. "File too large", which becomes the captured
            // value.
            base.Initialize("radupload", element, currentValue);

            return true;
        }
    }
}
