/*
 * Offers a quick task for a RadDockCommand element. Initialize reads the command's AutoPostBack
 * flag into a field, and GetTask wraps that value and the element in a command AutoPostBack
 * verification step. DisplayMessage reports the same captured value, so Initialize must run before
 * either is used.
 */
namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class CommandAutoPostBackQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields
        private bool autoPostBack;
        #endregion

        #region Properties

        protected override string DisplayMessage
        {
            get { return string.Format("AutoPostBack {0} on.", this.autoPostBack ? "is" : "is not"); }
        }

        #endregion

        #region Methods
        public override AutomationDescriptor GetTask()
        {
            return new CommandAutoPostBackVerificationDescriptor(this.ControlElement, this.autoPostBack);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            // The target is treated as a dock command, not as a RadDock like the other dock quick
            // tasks.
            RadDockCommand dockCommand = this.ControlElement.As<RadDockCommand>();
            this.autoPostBack = dockCommand.AutoPostBack;

            return true;
        }

        #endregion
    }
}
