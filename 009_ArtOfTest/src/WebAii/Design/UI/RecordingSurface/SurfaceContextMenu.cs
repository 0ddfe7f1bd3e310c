/*
 * Implements the element context menu for the recording surface as a WinForms ContextMenuStrip,
 * and turns menu clicks into events for the owner. The private constructor builds the static items
 * with BuildContextMenu and hooks the Opening and Closing handlers and a BackgroundWorker.
 * ShowMenu stores the element under the cursor. Opening then starts the worker, which matches a
 * translator for that element and sorts its quick tasks into Verify and Wait lists. On completion
 * the menu inserts those submenus. Clicking a quick task records a verification descriptor through
 * the TranslationManager, then clears state with CleanUp and raises GiveOwnerFocus.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Forms;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution.Recording;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using Microsoft.Win32;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.UI.General;
using System.Windows.Media.Animation;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Design.UI.DomExplorer;
using ArtOfTest.WebAii.Design.UI.UiCommon;
using ArtOfTest.WebAii.Design.UI.Radar;
using ArtOfTest.WebAii.Design.Facade;
using ArtOfTest.WebAii.Design.Properties;
using System.ComponentModel.Design;
using System.Windows.Automation;

#pragma warning disable 1591

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    partial class SurfaceContextMenu : ContextMenuStrip
    {
        

        /// <summary>
        /// The sender is the clicked menu item, not the menu, so subscribers can tell which mouse
        /// action was chosen. The payload is the specificPoint flag given to OnDesktopActionClick.
        /// </summary>
        public event EventHandler<GenericEventArgs<bool>> DesktopActionClick;
        public event EventHandler<EventArgs> VerificationClick;
        public event EventHandler<GenericEventArgs<Element>> LocateInDomClick;
        /// <summary>
        /// Raised with the clicked event item (OnBlur, OnChange and so on) as sender, so
        /// subscribers read the chosen event from the sender.
        /// </summary>
        public event EventHandler<EventArgs> InvokeEventClick;
        /// <summary>
        /// The payload is "ElementToElement" or "ElementToWindow", set by the two drag-drop click
        /// handlers.
        /// </summary>
        public event EventHandler<GenericEventArgs<string>> DragDropActionClick;
        public event EventHandler<GenericEventArgs<AddToProjElementData>> AddElementToProjectElementsClick;
        public event EventHandler<GenericEventArgs<Element>> HighlightNewElement;
        /// <summary>
        /// The payload is "top" or "bottom", depending on which Scroll Into View sub-item was
        /// clicked.
        /// </summary>
        public event EventHandler<GenericEventArgs<string>> ScrollIntoViewClick;
        /// <summary>
        /// Raised after a quick task has been recorded and after Hide is clicked, once CleanUp has
        /// run.
        /// </summary>
        public event EventHandler<EventArgs> GiveOwnerFocus;

        private ToolStripMenuItem desktopActionsToolStripMenuItem;
        private ToolStripMenuItem leftClickToolStripMenuItem;
        private ToolStripMenuItem specificPointToolStripMenuItem;
        private ToolStripMenuItem leftDoubleClickToolStripMenuItem;
        private ToolStripMenuItem leftMouseDownToolStripMenuItem;
        private ToolStripMenuItem leftMouseUpToolStripMenuItem;
        private ToolStripMenuItem rightClickToolStripMenuItem;
        private ToolStripMenuItem rightMouseDownToolStripMenuItem;
        private ToolStripMenuItem rightMouseUpToolStripMenuItem;
        private ToolStripMenuItem dragStartDragStopToolStripMenuItem;
        private ToolStripMenuItem dragDropElementToElementMenuItem;
        private ToolStripMenuItem dragDropElementToWindowMenuItem;
        private ToolStripMenuItem mouseHoverOverToolStripMenuItem;
        private ToolStripMenuItem wheelToolStripMenuItem;
        private ToolStripMenuItem wheelUpToolStripMenuItem;
        private ToolStripMenuItem wheelDownToolStripMenuItem;
        private ToolStripMenuItem keyPressToolStripMenuItem;
        private ToolStripMenuItem keyDownToolStripMenuItem;
        private ToolStripMenuItem keyUpToolStripMenuItem;
        private ToolStripMenuItem browserActionsToolStripMenuItem;
        private ToolStripMenuItem specificPointToolStripMenuItem1;
        private ToolStripMenuItem specificPointToolStripMenuItem2;
        private ToolStripMenuItem specificPointToolStripMenuItem3;
        private ToolStripMenuItem specificPointToolStripMenuItem4;
        private ToolStripMenuItem specificPointToolStripMenuItem5;
        private ToolStripMenuItem specificPointToolStripMenuItem6;
        private ToolStripMenuItem specificPointToolStripMenuItem7;
        private ToolStripMenuItem clickToolStripMenuItem;
        private ToolStripMenuItem setTextToolStripMenuItem;
        private ToolStripMenuItem checkToolStripMenuItem;
        private ToolStripMenuItem setDropDownToolStripMenuItem;
        private ToolStripMenuItem scrollIntoViewToolStripMenuItem;
        private ToolStripMenuItem invokeEventToolStripMenuItem;
        private ToolStripMenuItem onBlurToolStripMenuItem;
        private ToolStripMenuItem onChangeToolStripMenuItem;
        private ToolStripMenuItem onClickToolStripMenuItem;
        private ToolStripMenuItem onDblClickToolStripMenuItem;
        private ToolStripMenuItem onFocusToolStripMenuItem;
        private ToolStripMenuItem onKeyDownToolStripMenuItem;
        private ToolStripMenuItem onKeyPressToolStripMenuItem;
        private ToolStripMenuItem onKeyUpToolStripMenuItem;
        private ToolStripMenuItem onLoadToolStripMenuItem;
        private ToolStripMenuItem onMouseDownToolStripMenuItem;
        private ToolStripMenuItem onMouseupToolStripMenuItem;
        private ToolStripMenuItem onMouseOutToolStripMenuItem;
        private ToolStripMenuItem onMouseOverToolStripMenuItem;
        private ToolStripMenuItem onMouseUpToolStripMenuItem1;
        private ToolStripMenuItem onResetToolStripMenuItem;
        private ToolStripMenuItem onSubmitToolStripMenuItem;
        private ToolStripMenuItem invokeScriptToolStripMenuItem;
        private ToolStripMenuItem elementTopAtWindowTopToolStripMenuItem;
        private ToolStripMenuItem elementBottomAtWindowBottomToolStripMenuItem;
        private ToolStripMenuItem onSubmitToolStripMenuItem1;
        private ToolStripMenuItem onUnloadToolStripMenuItem;
        private ToolStripMenuItem verificationToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem locateInDomExplorerToolStripMenuItem;
        private ToolStripMenuItem addElementToProjectElementsMenuItem;
        private ToolStripMenuItem closeMenuToolStripMenuItem;

        /// <summary>
        /// These quick-task items are not in Items when the menu is built. Opening inserts
        /// separator and the header at indexes 3 and 4. Worker completion then inserts Verify and
        /// Wait for after them, or removes all four when no tasks were found.
        /// </summary>
        private ToolStripMenuItem _quickVerifications;
        private ToolStripMenuItem _quickSyncs;
        private ToolStripMenuItem _quickTasksHeaderLabel;
        ToolStripSeparator separator;

        

        TranslationManager _translationManager;
        /// <summary>
        /// Set by ShowMenu and read by the worker and the click handlers. CleanUp sets it back to
        /// null, so the next ShowMenu must supply the element again.
        /// </summary>
        ArtOfTest.WebAii.ObjectModel.Element _currentElement;

        public ArtOfTest.WebAii.ObjectModel.Element CurrentElement
        {
            get
            {
                return this._currentElement;
            }
        }

        /// <summary>
        /// Chains to the private constructor first, so the menu items already exist when the Add to
        /// Project Elements item is hidden. The three lists are created here, before any Opening
        /// can clear them.
        /// </summary>
        public SurfaceContextMenu(IRecordingManager recordingManager)
            : this()
        {
            this._recordingManager = recordingManager;
            _translationManager = recordingManager.TranslationManager;
            _currentSyncs = new List<QuickTaskMenuItem>();
            _currentVerifications = new List<QuickTaskMenuItem>();
            _cleanupList = new List<QuickTaskMenuItem>();

            // A SketchPad host never offers Add to Project Elements.
            if (recordingManager.Host.GetHostType() == HostType.SketchPadHost)
            {
                this.addElementToProjectElementsMenuItem.Visible = false;
            }
            
        }

        /// <summary>
        /// The texts "Verify" and "Wait for" replace the "Quick Verifications" and "Quick Waits"
        /// texts set in BuildContextMenu.
        /// </summary>
        private SurfaceContextMenu():base()
        {
            this.BuildContextMenu();
            this._quickTasksbgBuilder  = new BackgroundWorker();
            this._quickTasksbgBuilder.DoWork += new DoWorkEventHandler(_quickTasksbgBuilder_DoWork);
            this._quickTasksbgBuilder.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_quickTasksbgBuilder_RunWorkerCompleted);
            _quickTasksHeaderLabel.Font = new Font("Tahoma", 7, System.Drawing.FontStyle.Bold);
            _quickVerifications.Text = "Verify";
            _quickSyncs.Text = "Wait for";
            this.Opening +=new CancelEventHandler(SurfaceContextMenu_Opening);
            this.Closing += new ToolStripDropDownClosingEventHandler(SurfaceContextMenu_Closing);
        }

        /// <summary>
        /// Every QuickTaskMenuItem that GetQuickTaskMenuItemFromTypes creates is added here, so
        /// CleanUp can detach QuickTask_Click from each one. Opening empties the list.
        /// </summary>
        List<QuickTaskMenuItem> _cleanupList;
        IRecordingManager _recordingManager;

        /// <summary>
        /// Removing a new EventHandler with the same target and method removes the existing
        /// subscription. After this call the element and translator match are null until the next
        /// ShowMenu and worker run.
        /// </summary>
        void CleanUp()
        {
            foreach (QuickTaskMenuItem item in _cleanupList)
            {
                item.Click -= new EventHandler(QuickTask_Click);
            }
            _currentElement = null;
            _currentTranslatorMatch = null;
        }

        /// <summary>
        /// Assigned on the worker thread in DoWork and read by Closing and by the Add to Project
        /// Elements handler. It is null when no translator matched or after CleanUp.
        /// </summary>
        TranslatorMatch _currentTranslatorMatch = null;

        void addElementToProjectElementsMenuItem_Click(object sender, EventArgs e)
        {
            AddToProjElementData data = new AddToProjElementData();
            data.Element = _currentElement;
            // With no translator match, the control type is passed as null.
            data.ControlType = _currentTranslatorMatch == null ? null : _currentTranslatorMatch.Translator.ControlType;
            OnAddElementToProjectClick(data);
        }

        /// <summary>
        /// The descriptor's role comes from the item's AssignedRole, which DoWork set to
        /// Verification or Wait. A WaitAndVerification task therefore records differently from the
        /// Verify and Wait for submenus. The command is a Verification category with the browser
        /// and desktop types NotSet, carrying the current element and the designer browser's page
        /// URI.
        /// </summary>
        void QuickTask_Click(object sender, EventArgs e)
        {
            QuickTaskMenuItem item = (QuickTaskMenuItem)sender;
            if (item != null)
            {
                VerificationDescriptor descriptor = item.Task.GetTask() as VerificationDescriptor;
                descriptor.SetRole(item.AssignedRole);
                _translationManager.InvokeRecordDescriptors(
                    new CapturedCommand(new CommandType(CommandCategoryType.Verification, BrowserCommandType.NotSet, DesktopCommandType.NotSet),
                        _currentElement, null, null, null, _recordingManager.Recorder.DesignerBrowser.PageUri, null, null),
                    new AutomationDescriptor[] { descriptor });
            }
            CleanUp();
            OnGiveOwnerFocus();
        }

        void MouseAction_Click(object sender, EventArgs e)
        {
            OnDesktopActionClick(sender, false);
        }

        /// <summary>
        /// Forwards the clicked item as sender, so the receiver can tell which of the seven
        /// Specific Point items was picked. The flag is true.
        /// </summary>
        void MouseActionSpecificPoint_Click(object sender, EventArgs e)
        {
            OnDesktopActionClick(sender, true);
        }

        void InvokeEvent_Click(object sender, EventArgs e)
        {
            OnInvokeEventClick(sender);
        }

        void InvokeScript_Click(object sender, EventArgs e)
        {
        }

        void LocateElement_Click(object sender, EventArgs e)
        {
            OnLocateInDomClick();
        }

        void Verification_Click(object sender, EventArgs e)
        {
            OnVerificationClick();
        }

        /// <summary>
        /// These strings are what DragDropActionClick subscribers compare against.
        /// </summary>
        void dragDropElementToWindowMenuItem_Click(object sender, EventArgs e)
        {
            OnDragDropActionClick("ElementToWindow");
        }

        void dragDropElementToElementMenuItem_Click(object sender, EventArgs e)
        {
            OnDragDropActionClick("ElementToElement");
        }

        /// <summary>
        /// Wired to Element Top at Window Top; Scroll_ClickB sends "bottom" for the other item.
        /// </summary>
        void Scroll_Click(object sender, EventArgs e)
        {
            OnScrollIntoViewClick("top");
        }

        void Scroll_ClickB(object sender, EventArgs e)
        {
            OnScrollIntoViewClick("bottom");
        }

        /// <summary>
        /// Bound to the Hide item. It clears the current element and match, then hands focus back
        /// to the owner.
        /// </summary>
        void CloseMenu_Click(object sender, EventArgs e)
        {
            CleanUp();
            OnGiveOwnerFocus();
        }

        /// <summary>
        /// Each On* raiser checks for subscribers first, so with none attached the click has no
        /// effect.
        /// </summary>
        protected void OnGiveOwnerFocus()
        {
            if (GiveOwnerFocus != null)
            {
                GiveOwnerFocus(this, new EventArgs());
            }
        }

        protected void OnScrollIntoViewClick(string type)
        {
            if (ScrollIntoViewClick != null)
            {
                ScrollIntoViewClick(this, new GenericEventArgs<string>(type));
            }
        }

        protected void OnLocateInDomClick()
        {
            if (LocateInDomClick != null)
            {
                LocateInDomClick(this, new GenericEventArgs<Element>(_currentElement));
            }
        }

        /// <summary>
        /// Unlike most raisers here, it passes on the original sender instead of this.
        /// </summary>
        protected void OnDesktopActionClick(object sender, bool specificPoint)
        {
            if (DesktopActionClick != null)
            {
                DesktopActionClick(sender, new GenericEventArgs<bool>(specificPoint));
            }
        }

        protected void OnVerificationClick()
        {
            if (VerificationClick != null)
            {
                VerificationClick(this, new EventArgs());
            }
        }

        /// <summary>
        /// As with desktop actions, the menu item is forwarded as sender, because the event args
        /// carry no data.
        /// </summary>
        protected void OnInvokeEventClick(object sender)
        {
            if (InvokeEventClick != null)
            {
                InvokeEventClick(sender, new EventArgs());
            }
        }

        protected void OnHighlightNewElement(Element element)
        {
            if (HighlightNewElement != null)
            {
                HighlightNewElement(this, new GenericEventArgs<Element>(element));
            }
        }

        protected void OnDragDropActionClick(string type)
        {
            if (DragDropActionClick != null)
            {
                DragDropActionClick(this, new GenericEventArgs<string>(type));
            }
        }

        /// <summary>
        /// The data holds the current element and the translator's control type, or null if there
        /// was no match.
        /// </summary>
        protected void OnAddElementToProjectClick(AddToProjElementData data)
        {
            if (AddElementToProjectElementsClick != null)
            {
                AddElementToProjectElementsClick(this, new GenericEventArgs<AddToProjElementData>(data));
            }
        }

    }
}

#pragma warning restore 1591
