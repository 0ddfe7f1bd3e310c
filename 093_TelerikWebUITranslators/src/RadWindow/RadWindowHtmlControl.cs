namespace Telerik.Web.UI.Translators.RadWindow
{
    using System;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// Represents a RadWindow HtmlControl (HTML div element)
    /// </summary>
    public class RadWindowHtmlControl : HtmlContainerControl
    {
        private FindParam locator;
        /// <summary>
        /// Switches ClientSideLocator from this window's $find lookup to the global "$telerik"
        /// object. Left and Top turn it on for a single call.
        /// </summary>
        private bool isTelerikUsed;
        private string windowId;

        /// <summary>
        /// Initializes a new instance of the RadWindowHtmlControl class.
        /// </summary>
        public RadWindowHtmlControl()
            : base()
        {
            this.InitializeLocator();
        }

        /// <summary>
        /// Initializes a new instance of the RadWindowHtmlControl class.
        /// </summary>        
        /// <param name="element">The specified element.</param>
        public RadWindowHtmlControl(Element element)
            :base(element)
        {
            this.InitializeLocator();
        }

        /// <summary>
        /// Gets the locator for the control.
        /// </summary>
        public override FindParam Locator
        {
            get { return this.locator; }
        }

        /// <summary>
        /// Gets the client side locator for the control. This will be a custom js 
        /// extension that will be used to return the control instance.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                if (!this.isTelerikUsed)
                {
                    // windowId is set only in AssignElement. It is the element ID with the
                    // "RadWindowWrapper_" prefix removed.
                    return string.Format("$find('{0}')", this.windowId);
                }
                else
                {
                    return "$telerik";
                }
            }
        }        

        /// <summary>
        /// Gets the window identificator.
        /// </summary>
        public string WindowId
        {
            get { return this.windowId; }
        }

        /// <summary>
        /// Gets a value indicating whether the Window is in focus and its state is Active.
        /// </summary>
        public bool IsActive
        {
            get 
            {
                var functionName = "isActive()";
                return this.CallMethod<bool>(functionName);
            } 
        }

        /// <summary>
        /// Gets a value indicating whether the Window has been closed. If true then
        /// the Window is removed from the DOM.
        /// </summary>
        public bool IsClosed
        {
            get 
            {
                var functionName = "isClosed()";
                return this.CallMethod<bool>(functionName);
            } 
        }

        /// <summary>
        /// Gets a value indicating whether the RadWindow is in maximized state.
        /// </summary>
        public bool IsMaximized
        {
            get 
            {
                var functionName = "isMaximized()";
                return this.CallMethod<bool>(functionName);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the RadWindow is in minimized state.
        /// </summary>
        public bool IsMinimized
        {
            get
            {
                var functionName = "isMinimized()";
                return this.CallMethod<bool>(functionName);
            } 
        }

        /// <summary>
        /// Gets a value indicating whether the Window displays a modal dialog and 
        /// everything around it is inactive. The modal state is set by setModal.
        /// </summary>
        public bool IsModal
        {
            get
            {
                var functionName = "isModal()";
                return this.CallMethod<bool>(functionName);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Window is pinned to the browser viewport. 
        /// The pinned state is set by setPinned.
        /// </summary>
        public bool IsPinned
        {
            get 
            {
                var functionName = "isPinned()";
                return this.CallMethod<bool>(functionName, false);
            }
        }
        
        /// <summary>
        /// Gets the text displayed in the window's status text area.
        /// </summary>
        public string Status
        {
            get 
            {
                var functionName = "get_status()";
                return this.CallMethod<string>(functionName);
            }
        }

        /// <summary>
        /// Gets the title of the Window.
        /// </summary>
        public string Title
        {
            get 
            {
                var functionName = "get_title()";
                return this.CallMethod<string>(functionName);
            }
        }

        /// <summary>
        /// Gets or sets the left screen position of the RadWindow.
        /// </summary>
        public int Left
        {
            get
            {
                // getBounds is called on $telerik, with the popup element of this window passed
                // in, rather than on the window itself. The flag is reset after the call, but an
                // exception thrown by CallMethod leaves it set.
                this.isTelerikUsed = true;
                var functionName = string.Format("getBounds($find('{0}').get_popupElement()).x", this.WindowId);
                var result = this.CallMethod<int>(functionName);
                this.isTelerikUsed = false;

                return result;
            }

            set
            {
                // Reading Top first keeps the vertical position, so only the horizontal one moves.
                var functionName = string.Format("moveTo({0},{1})", value, this.Top);
                this.CallMethod<string>(functionName);
            }
        }

        /// <summary>
        /// Gets or sets the top screen position of the RadWindow.
        /// </summary>
        public int Top
        {
            get
            {
                this.isTelerikUsed = true;
                var functionName = string.Format("getBounds($find('{0}').get_popupElement()).y", this.WindowId);
                var result = this.CallMethod<int>(functionName);
                this.isTelerikUsed = false;

                return result;
            }

            set
            {
                // Reading Left first keeps the horizontal position.
                var functionName = string.Format("moveTo({0},{1})", this.Left, value);
                this.CallMethod<string>(functionName);
            }
        }

        /// <summary>
        /// Assigns this RadWindowHtmlControl instance to the specified element.
        /// </summary>
        /// <param name="e">The specified element.</param>
        public override void AssignElement(Element e)
        {
            //--
            // Mandatory. This will assign the element to THIS instance.
            // Do not remove.
            base.AssignElement(e);

            if (this.ValidateControl())
            {
                var id = this.ID;
                // For example an ID of "RadWindowWrapper_Win1" gives the client id "Win1", which
                // $find uses.
                this.windowId = id.Replace("RadWindowWrapper_", string.Empty);
            }
        }

        /// <summary>
        /// Closes the RadWindow.
        /// </summary>
        public void Close()
        {
            var functionName = "close()";
            var result = this.CallMethod<string>(functionName);
        }

        /// <summary>
        /// Maximizes the RadWindow.
        /// </summary>
        public void Maximize()
        {
            var functionName = "maximize()";
            var result = this.CallMethod<string>(functionName);
        }

        /// <summary>
        /// Minimizes the RadWindow.
        /// </summary>
        public void Minimize()
        {
            var functionName = "minimize()";
            var result = this.CallMethod<string>(functionName);
        }

        /// <summary>
        /// Moves the RadWindow to [x, y] position.
        /// </summary>
        /// <param name="left">The left position.</param>
        /// <param name="top">The top position.</param>
        public void MoveTo(int left, int top)
        {
            string functionName = string.Format("moveTo({0},{1})", left, top);
            var result = this.CallMethod<string>(functionName);
        }

        /// <summary>
        /// Reloads the RadWindow content.
        /// </summary>
        public void Reload()
        {
            string functionName = "reload()";
            var result = this.CallMethod<string>(functionName);
        }

        /// <summary>
        /// Restore the RadWindow.
        /// </summary>
        public void Restore()
        {
            string functionName = "restore();";
            var result = this.CallMethod<string>(functionName);
        }

        /// <summary>
        /// Shows the RadWindow.
        /// </summary>
        public void Show()
        {
            string functionName = "show()";
            var result = this.CallMethod<string>(functionName);
        }

        /// <summary>
        /// Swaps the state of pinned status.
        /// </summary>
        public void TogglePin()
        {
            string functionName = "togglePin()";
            var result = this.CallMethod<string>(functionName);
        }

        /// <summary>
        /// Initializes the locator.
        /// </summary>
        private void InitializeLocator()
        {
            // Matches div elements whose class contains "radwindow".
            this.locator = new FindParam(string.Format("class=~{0}", "radwindow"));
            this.locator.TagName = "div";
        }
    }
}
