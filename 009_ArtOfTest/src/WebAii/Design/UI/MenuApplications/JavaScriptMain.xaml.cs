/*
 * A WPF wizard screen lists JavaScript events for the element the menu host is pointing at.
 * Double-clicking an entry turns it into a recorded command. Each double-click handler maps its
 * entry to one ScriptEventType and passes the host's current element to PushCommand. PushCommand
 * wraps that pair in an invoke-event captured command, sends it to the host manager's Translate
 * and then closes the menu. The handlers read _menuHost, so the screen must be built with the
 * constructor that takes a host.
 */
using System.Windows.Input;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Surface;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Translation;

namespace ArtOfTest.WebAii.Design.UI.MenuApplications
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media.Animation;

    internal partial class JavaScriptMain : UserControl, IWizzardScreen 
    {
        /// <summary>
        /// Supplies the current target element, the manager that translates commands, and Exit; it
        /// is assigned only by the constructor that receives it.
        /// </summary>
        private IMenu _menuHost;

        /// <summary>
        /// Only loads the XAML and leaves _menuHost unassigned.
        /// </summary>
        public JavaScriptMain()
        {
            this.InitializeComponent();            
        }

        /// <summary>
        /// Keeps the host so that later double-clicks can reach its current element and manager.
        /// </summary>
        public JavaScriptMain(IMenu menuHost)
        {
            this.InitializeComponent();
            _menuHost = menuHost;
        }

        #region IWizzardScreen Members

        public FrameworkElement Screen
        {
            get 
            {
                return this;
            }
        }

        /// <summary>
        /// A fixed 152 by 220 size is reported to the wizard host whatever the content.
        /// </summary>
        public Size RequestedSize
        {
            get 
            {
                return new Size(152, 220);
            }
        }

        /// <summary>
        /// Returns false and Execute is empty, because the work happens in the double-click
        /// handlers rather than through an execute step.
        /// </summary>
        public bool ShowExecuteButton
        {
            get
            {
                return false;
            }
        }

        public void Execute()
        {            
        }

        #endregion

        #region IApplicationMenuTabScreen Members

        /// <summary>
        /// Both icons return null and the tooltip is empty, so this screen supplies no tab button
        /// art or hint text.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapSource ApplicationIcon
        {
            get { 
                return null;
            }
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIconRollover
        {
            get { 
                return null;
            }
        }

        public string ButtonToolTip
        {
            get {


                return string.Empty;
            
            }
        }

        #endregion

        #region Events mouse handling

        /// <summary>
        /// Each handler below differs only in the event it pushes, and each reads the host's
        /// CurrentElement at the moment of the double-click.
        /// </summary>
        private void OnUnload_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnUnload, _menuHost.CurrentElement.Element);            
        }

        private void OnSubmit_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnSubmit, _menuHost.CurrentElement.Element);            
        }

        private void OnSelect_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnSelect, _menuHost.CurrentElement.Element);            
        }

        private void OnReset_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnReset, _menuHost.CurrentElement.Element);            
        }

        private void OnMouseUp_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnMouseUp, _menuHost.CurrentElement.Element);            
        }

        private void OnMouseOver_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnMouseOver, _menuHost.CurrentElement.Element);            
        }

        private void OnMouseOut_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnMouseOut, _menuHost.CurrentElement.Element);            
        }

        private void OnMouseMove_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnMouseMove, _menuHost.CurrentElement.Element);            
        }

        private void OnMouseDown_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnMouseDown, _menuHost.CurrentElement.Element);            
        }

        private void OnLoad_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnLoad, _menuHost.CurrentElement.Element);            
        }


        private void OnKeyUp_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnKeyUp, _menuHost.CurrentElement.Element);            
        }

        private void OnKeyPress_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnKeyPress, _menuHost.CurrentElement.Element);            
        }

        private void OnKeyDown_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnKeyDown, _menuHost.CurrentElement.Element);            
        }

        private void OnFocus_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnFocus, _menuHost.CurrentElement.Element);            
        }

        /// <summary>
        /// The DblClick entry maps to ScriptEventType.OnDoubleClick, not to a member named after
        /// the entry.
        /// </summary>
        private void OnDblClick_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnDoubleClick, _menuHost.CurrentElement.Element);            
        }

        private void OnClick_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnClick, _menuHost.CurrentElement.Element);            
        }

        private void OnChange_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnChange, _menuHost.CurrentElement.Element);            
        }

        /// <summary>
        /// The Blur entry maps to ScriptEventType.OnFocusLost, so the recorded event type does not
        /// share the entry's name.
        /// </summary>
        private void OnBlur_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            PushCommand(ScriptEventType.OnFocusLost, _menuHost.CurrentElement.Element);            
        }

        /// <summary>
        /// Builds one InvokeEvent command whose only payload is the target and the event type.
        /// </summary>
        private void PushCommand(ScriptEventType eventType, ITargetElement target)
        {
            // The browser command type InvokeEvent tells the translator to fire the script event,
            // not to perform a mouse or key action.
            HtmlCommandType cmdType = new HtmlCommandType(BrowserCommandType.InvokeEvent);
            // Both action points are Empty and the other optional arguments are null, because
            // firing an event needs no coordinates or extra data.
            HtmlCapturedCommand cmd = new HtmlCapturedCommand(cmdType,
                target, ActionPoint.Empty, 
                null, ActionPoint.Empty, null, null, eventType);

            // Translation happens before Exit, so the command reaches the manager while the host
            // is still open.
            _menuHost.Manager.Translate(cmd);
            // Closes the menu after a single command, so each double-click records exactly one
            // event and a second event needs the menu to be opened again.
            _menuHost.Exit();
        }

        #endregion
    }
}
