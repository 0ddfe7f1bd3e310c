/*
 * Offers a quick check of a window's left position. Initialize reads the window's Left value once,
 * and both DisplayMessage and GetTask reuse that captured value, so Initialize must come first.
 * The LeftVerificationDescriptor that GetTask builds expects the position seen at that moment.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using System.Globalization;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadWindow
{
    /// <summary>
    /// Quick Task Class for Left.
    /// </summary>
    public class LeftQuickTask
    : RadControlQuickTask
    {
        #region Private

        private int left;

        #endregion

        #region Protected

        /// <summary>
        /// Displayed message.
        /// </summary>
        protected override string DisplayMessage
        {
            // With Left 120, the message reads " Left is '120'.", including the leading space.
            get { return string.Format(CultureInfo.CurrentCulture, " Left is '{0}'.", this.left.ToString()); }
        }

        /// <summary>
        /// The task.
        /// </summary>
        /// <returns>The verification descriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new LeftVerificationDescriptor(ControlElement, left);
        }
        #endregion

        #region Public

        /// <summary>
        /// Initialize.
        /// </summary>
        /// <param name="currentElement">The window element.</param>
        /// <returns>Always true.</returns>
        public override bool Initialize(Element currentElement)
        {
            // Unlike the combo box item task, this passes no control key to base.Initialize.
            base.Initialize(currentElement);
            RadWindowHtmlControl window = currentElement.As<RadWindowHtmlControl>();
            // The value is captured here, so moving the window afterwards does not change the
            // expected value.
            left = window.Left;
            return true;
        }
        #endregion
    }
}
