using System.Windows.Automation.Peers;

using Telerik.Windows.Controls.RibbonView.Primitives;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Defines an automation peer that exposes <see cref="WindowTitle"/> to the automation layer.
    /// </summary>
    public class WindowTitleAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WindowTitleAutomationPeer"/> class. 
        /// </summary>
        /// <param name="owner">The owner<see cref="WindowTitle"/>.</param>
        public WindowTitleAutomationPeer(WindowTitle owner)
            : base(owner)
        {
        }

        private WindowTitle TitleOwner
        {
            get
            {
                return this.Owner as WindowTitle;
            }
        }

        /// <summary>
        /// Gets the class name.
        /// </summary>
        /// <returns>A string containing the class name.</returns>
        protected override string GetClassNameCore()
        {
            return typeof(WindowTitle).Name;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <returns>A string containing the name.</returns>
        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }
            // The caption shown (Title and ApplicationName, as ToString joins them) is used when
            // no explicit automation name exists, then the element's Name; otherwise the result
            // is empty.
            if (this.TitleOwner != null && !string.IsNullOrEmpty(this.TitleOwner.ToString()))
            {
                return this.TitleOwner.ToString();
            }

            if (this.TitleOwner != null && !string.IsNullOrEmpty(this.TitleOwner.Name))
            {
                return this.TitleOwner.Name;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the automation control type.
        /// </summary>
        /// <returns>The automation control type.</returns>
        protected override System.Windows.Automation.Peers.AutomationControlType GetAutomationControlTypeCore()
        {
            // Reported as a title bar so clients treat it as the window caption.
            return System.Windows.Automation.Peers.AutomationControlType.TitleBar;
        }
    }
}
