using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="EmptyContentAutomationPeer"/> types to UI Automation. 
    /// </summary>
    public class EmptyContentAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmptyContentAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public EmptyContentAutomationPeer(ContentPresenter owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the name of the class for this automation peer.
        /// </summary>
        /// <returns>A string containing name of the class.</returns>
        protected override string GetClassNameCore()
        {
            // Uses the owner's runtime type name, so a ContentPresenter subclass reports its own
            // name rather than "ContentPresenter".
            return this.Owner.GetType().Name;
        }

        /// <summary>
        /// Gets the localized control type that is returned by the LocalizedControlType property.
        /// </summary>
        /// <returns>
        /// A string that contains the localized customized control type for the element associated with this AutomationPeer.
        /// </returns>
        protected override string GetLocalizedControlTypeCore()
        {
            // Fixed English text. It does not change with the UI culture.
            return "empty content";
        }

        /// <summary>
        /// Gets the control type for the element that is associated with this automation peer.
        /// </summary>
        /// <returns>The <see cref="AutomationControlType.Custom"/> enumeration value.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Custom type, so clients tell this element apart by its localized type and class name
            // rather than by a standard control type.
            return AutomationControlType.Custom;
        }
    }
}
