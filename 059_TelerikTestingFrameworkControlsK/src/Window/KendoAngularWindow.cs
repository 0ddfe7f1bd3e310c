using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Window
{
    #region Control Class

    /// <summary>
    /// Wraps a kendo-window element. State comes from CSS classes on the host, and actions click
    /// the title-bar buttons found by their Kendo action attributes.
    /// </summary>
    public class KendoAngularWindow : KendoAngularContainerControlBase
    {
        public KendoAngularWindow()
            : base()
        {
        }

        public KendoAngularWindow(Element element)
            : base(element)
        {
        }

        /// <summary>
        /// Returns the title of the window.
        /// </summary>
        public string Title
        {
            get
            {
                // Reads the first k-window-title element; the script fails when the window has no
                // title element.
                return GetValue<string>("getElementsByClassName('k-window-title')[0].textContent");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Window is maximized.
        /// </summary>
        public bool IsWindowMaximized
        {
            get
            {
                return GetValue<bool>("className.indexOf('k-window-maximized') != -1");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Window is minimized.
        /// </summary>
        public bool IsWindowMinimized
        {
            get
            {
                return GetValue<bool>("className.indexOf('k-window-minimized') != -1");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Window is focused.
        /// </summary>
        public bool IsWindowFocused
        {
            get
            {
                // Focus is read from the k-state-focused class on the host, not from the
                // document's active element.
                return GetValue<bool>("className.indexOf('k-state-focused') != -1");
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // The result of ValidateControl is not used here; the window keeps no child
            // references, so there is nothing to skip.
            ValidateControl();
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        public void Close()
        {
            // A DOM click runs in the page, so no mouse movement is involved; the call fails when
            // the window shows no close action.
            this.CallMethod("querySelector('[kendowindowcloseaction]').click()");
        }

        /// <summary>
        /// Maximizes the window.
        /// </summary>
        public void Maximize()
        {
            this.CallMethod("querySelector('[kendowindowmaximizeaction]').click()");
        }

        /// <summary>
        /// Minimizes the window.
        /// </summary>
        public void Minimize()
        {
            this.CallMethod("querySelector('[kendowindowminimizeaction]').click()");
        }

        /// <summary>
        /// Restores the window.
        /// </summary>
        public void Restore()
        {
            this.CallMethod("querySelector('[kendowindowrestoreaction]').click()");
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression("tagname=kendo-window");
        }
    }

    #endregion
}
