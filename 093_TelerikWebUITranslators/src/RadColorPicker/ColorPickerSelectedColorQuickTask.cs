using System;
using System.Windows.Forms;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadColorPicker
{
    /// <summary>
    /// Quick task that offers a verification of the colour picker's selected colour, captured when
    /// it is initialized.
    /// </summary>
    public class ColorPickerSelectedColorQuickTask : RadControlQuickTask
    {
        private string selectedColor;

        /// <summary>
        /// Gets the message that will be displayed to represent this quick task.
        /// </summary>
        protected override string DisplayMessage
        {
            get { return String.Format("selected color is '{0}'", selectedColor); }
        }
        
        /// <summary>
        /// This method is used by the QuickTasks engine to detect if current element has this quick action available.
        /// </summary>
        /// <param name="currentElement">The current element for which this method is being invoked to initialize.</param>
        /// <returns>Return a boolean that specifies whether this quick action can work for the current element. If this method returns false, the quick action engine ignores this action.</returns>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadColorPickerHtmlControl radColorPickerCtrl = currentElement.As<RadColorPickerHtmlControl>();
            // Captured once; the verification uses this value even if the selection changes later.
            selectedColor = radColorPickerCtrl.SelectedColor;
            return true;
        }

        /// <summary>
        /// Gets the QuickTaskDescriptor for this QuickTask.
        /// </summary>
        /// <returns>Returns the QuickTaskDescriptor for this QuickTask.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new ColorPickerSelectedColorVerificationDescriptor(ControlElement, selectedColor);
        }
    }
}
