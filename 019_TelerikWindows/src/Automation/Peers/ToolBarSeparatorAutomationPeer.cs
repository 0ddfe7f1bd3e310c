namespace Telerik.Windows.Automation.Peers
{
    using System;
    using System.Windows.Automation.Peers;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Defines Automation Peer for RadToolBarSeparator.
    /// </summary>
    public class ToolBarSeparatorAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolBarSeparatorAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The RadToolBarSeparator instance that owns this AutomationPeer.</param>
        public ToolBarSeparatorAutomationPeer(RadToolBarSeparator owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the class name.
        /// </summary>
        /// <returns>
        /// The class name.
        /// </returns>
        protected override string GetClassNameCore()
        {
            return typeof(RadToolBarSeparator).Name;
        }

        /// <summary>
        /// Gets an Help Text.
        /// </summary>
        /// <returns>
        /// The Help Text.
        /// </returns>
        protected override string GetHelpTextCore()
        {
            // Help text repeats the type name, so it matches the class name.
            return typeof(RadToolBarSeparator).Name;
        }

        /// <summary>
        /// Gets a Name for this.
        /// </summary>
        /// <returns>
        /// The String Name.
        /// </returns>
        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            // A null name from the base becomes an empty string, so this method never returns
            // null.
            if (string.IsNullOrEmpty(name))
            {
                name = string.Empty;
            }

            return name;
        }

        /// <summary>
        /// Gets the AutomationControlType.
        /// </summary>
        /// <returns>
        /// <see cref="AutomationControlType"/>.
        /// </returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Reported as Separator so accessibility tools identify it as a divider rather than a
            // generic element.
            return AutomationControlType.Separator;
        }
    }
}
