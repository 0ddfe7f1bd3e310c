/*
 * Runs a recording wizard that captures a drag-and-drop step. The host's current element is the
 * drag source, and the user picks a drop target (an element or the window) and exact points on
 * each side; the result is recorded as a drag-drop descriptor. Initialize must run before Start,
 * because it stores the menu host and creates the panel and the element effect. Prompts, the
 * effect and the selection meter are loaded onto the surface one after another, and their
 * completion events call TransitionUI, which picks the next step from the type of _currentApp.
 */
using System;
using ArtOfTest.Common.Surface;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using BitmapSource = System.Windows.Media.Imaging.BitmapSource;
using BitmapImage = System.Windows.Media.Imaging.BitmapImage;
using System.Windows.Controls.Primitives;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii;
using ArtOfTest.Common.Win32;
using System.Windows.Media.Effects;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using System.ComponentModel;
using System.Windows.Input;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
using System.Windows.Automation;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.UI.MenuApplications
{
    using ActionPointUnitType = ArtOfTest.Common.ActionPointUnitType;

    internal class DragDropApp : IWizzardApp, IMenuApplication
    {
        IMenu _menuHost = null;
        DragDropMain _main = null;

        /// <summary>
        /// _dragTarget starts as the host's current element; _dropTarget is set only when the
        /// element effect finishes while the drag side is not being changed.
        /// </summary>
        HighlightInfo _dropTarget = null;
        HighlightInfo _dragTarget = null;

        SelectElementEffect _elementEffect = null;

        DropTargetPrompt _dropTargetPrompt = null;
        SelectionMeter _selectionMeter = null;
        SelectElementPrompt _selectElementPrompt = null;
        SelectPointPrompt _selectPointPrompt = null;

        IStandaloneApp _currentApp;
        BitmapSource _currentDropImage;

        /// <summary>
        /// Action points relative to each target; the meter's Accept overwrites whichever one it
        /// was editing.
        /// </summary>
        ActionPoint _currentDragAP;
        ActionPoint _currentDropAP;

        DropTarget _currentDropTarget;

        /// <summary>
        /// Set only by the select-new-drag button. It routes the next element pick and the next
        /// meter to the drag side, and TransitionUI clears it once that meter is built.
        /// </summary>
        bool _changingDrag;

        /// <summary>
        /// Prompts are created once and reused across runs; each of their events leads back to
        /// TransitionUI or exits the menu.
        /// </summary>
        public DragDropApp()
        {
            _dropTargetPrompt = new DropTargetPrompt();
            _dropTargetPrompt.DropTargetChanged += new EventHandler<GenericEventArgs<DropTarget>>(_dropTargetPrompt_DropTargetChanged);

            _selectPointPrompt = new SelectPointPrompt();
            _selectPointPrompt.OK += new EventHandler(_selectPointPrompt_OK);
            _selectPointPrompt.Cancel += new EventHandler(_selectPointPrompt_Cancel);

            _selectElementPrompt = new SelectElementPrompt();
            _selectElementPrompt.OK += new EventHandler(_selectElementPrompt_OK);
            _selectElementPrompt.Cancel += new EventHandler(_selectElementPrompt_Cancel);
        }

        /// <summary>
        /// The default drag point is the centre of the current element in pixels from its top-left
        /// corner, truncated: a 101 by 40 rectangle gives (50, 20). This method uses _menuHost and
        /// _main, so Initialize has to have run first.
        /// </summary>
        public IWizzardScreen Start()
        {
            Clear();
            _dragTarget = _menuHost.CurrentElement;
            _currentDragAP = new ActionPoint((int)(_dragTarget.Rectangle.Width / 2f),
                (int)(_dragTarget.Rectangle.Height / 2f), OffsetReference.TopLeftCorner, ActionPointUnitType.Pixel);

            RunWizzard();
            _main.dragElement.Source = _menuHost.CurrentElementBitmap;
            _main.dragElementTT.Source = _menuHost.CurrentElementBitmap;
            return _main;
        }

        public bool SupportsFreezeMode
        {
            get { return false; }
        }

        void RunWizzard()
        {
            // The prompt is initialized with a snapshot of the owner window taken at this moment.
            _dropTargetPrompt.Initialize(_menuHost.Surface.GetBitmapImage(_menuHost.Surface.OwnerWindow.GetBitmap()));
            _currentApp = _dropTargetPrompt;
            _menuHost.Surface.LoadStandaloneApp(_dropTargetPrompt);
        }

        /// <summary>
        /// Moves the wizard one step forward based on the current app. An element drop goes
        /// DropTargetPrompt, SelectElementPrompt, element effect, SelectPointPrompt,
        /// SelectionMeter. A window drop jumps from DropTargetPrompt straight to SelectPointPrompt,
        /// then to the meter. Once the meter is accepted, it is closed and the current app is
        /// cleared.
        /// </summary>
        void TransitionUI()
        {
            if (_currentApp is DropTargetPrompt)
            {
                if (_currentDropTarget == DropTarget.Window)
                {
                    _currentApp.Close();
                    _selectPointPrompt.Initialize(_menuHost.Surface.GetBitmapImage(_menuHost.Surface.OwnerWindow.GetBitmap()));
                    _currentApp = _selectPointPrompt;
                    // For a window drop, the preview image is the whole window snapshot rather
                    // than a cropped element.
                    _currentDropImage = _menuHost.Surface.GetBitmapImage(_menuHost.Surface.OwnerWindow.GetBitmap());
                    _main.dropElement.Source = _currentDropImage;
                    _main.dropElementTT.Source = _currentDropImage;
                    // Opacity above 1 draws fully opaque, so the chosen option shows while the
                    // other fades to almost nothing.
                    _main.btnWindow.Opacity = 100;
                    _main.btnElement.Opacity = 0.000001;
                    _menuHost.Surface.LoadStandaloneApp(_selectPointPrompt);
                }
                else
                {
                    _currentApp.Close();
                    _selectElementPrompt.Initialize(_menuHost.Surface.GetBitmapImage(_menuHost.Surface.OwnerWindow.GetBitmap()));
                    _currentApp = _selectElementPrompt;
                    _main.btnElement.Opacity = 100;
                    _main.btnWindow.Opacity = 0.000001;
                    _menuHost.Surface.LoadStandaloneApp(_selectElementPrompt);
                }

                return;
            }
            else if (_currentApp is SelectElementEffect)
            {
                // start the select point prompt, we are changing a drop point.
                _selectPointPrompt.Initialize(_menuHost.Surface.GetBitmapImage(_menuHost.Surface.OwnerWindow.GetBitmap()));
                _currentApp = _selectPointPrompt;
                _menuHost.Surface.LoadStandaloneApp(_selectPointPrompt);
                return;
            }
            else if (_currentApp is SelectElementPrompt)
            {
                _currentApp.Close();
                _currentApp = _elementEffect;
                _menuHost.LoadEffect(_elementEffect, _menuHost.CurrentElement);
            }

            if (_currentApp is SelectPointPrompt)
            {
                // The previous meter's handlers are removed so that it cannot call back into this
                // wizard.
                if (_selectionMeter != null)
                {
                    _selectionMeter.Accept -= new EventHandler(_selectionMeter_Accept);
                    _selectionMeter.CloseMeter -= new EventHandler(_selectionMeter_CloseMeter);
                    _selectionMeter = null;
                }

                // A window drop uses the window-only meter constructor with the drop point. Every
                // other case passes a target element and a flag for the drag side, choosing the
                // drag point and drag target when _changingDrag is set.
                if (_currentDropTarget == DropTarget.Window && !_changingDrag)
                {
                    _selectionMeter = new SelectionMeter(_currentDropAP,
                       _menuHost.Surface.OwnerWindow, false);
                }
                else
                {
                    _selectionMeter = new SelectionMeter(_changingDrag ? _currentDragAP : _currentDropAP,
                        _menuHost.Surface.OwnerWindow, _changingDrag ? _dragTarget : _dropTarget, _changingDrag);
                }

                // Cleared here so the next picked element and the next meter go back to the drop
                // side.
                _changingDrag = false;

                _selectionMeter.Accept += new EventHandler(_selectionMeter_Accept);
                _selectionMeter.CloseMeter += new EventHandler(_selectionMeter_CloseMeter);

                _currentApp.Close();
                _currentApp = _selectionMeter;
                _menuHost.Surface.LoadStandaloneApp(_selectionMeter);
            }
            else if (_currentApp is SelectionMeter)
            {
                _currentApp.Close();
                _currentApp = null;
            }
        }

        void _dropTargetPrompt_DropTargetChanged(object sender, GenericEventArgs<DropTarget> e)
        {
            _currentDropTarget = e.Value;
            TransitionUI();
        }

        /// <summary>
        /// Both cancel handlers close whatever app is current, not just the sender, and then leave
        /// the menu.
        /// </summary>
        void _selectPointPrompt_Cancel(object sender, EventArgs e)
        {
            _currentApp.Close();
            _menuHost.Exit();
        }

        void _selectPointPrompt_OK(object sender, EventArgs e)
        {
            TransitionUI();
        }

        void _selectElementPrompt_Cancel(object sender, EventArgs e)
        {
            _currentApp.Close();
            _menuHost.Exit();
        }

        void _selectElementPrompt_OK(object sender, EventArgs e)
        {
            TransitionUI();
        }

        void _selectionMeter_CloseMeter(object sender, EventArgs e)
        {
            _selectionMeter.Close();
            _menuHost.Exit();
        }

        /// <summary>
        /// IsDragTarget reflects the flag given to the meter's constructor, so the accepted point
        /// goes back to the side that was being edited.
        /// </summary>
        void _selectionMeter_Accept(object sender, EventArgs e)
        {
            if (_selectionMeter.IsDragTarget)
            {
                _currentDragAP = _selectionMeter.CurrentActionPoint;
            }
            else
            {
                _currentDropAP = _selectionMeter.CurrentActionPoint;
            }

            TransitionUI();
        }

        /// <summary>
        /// Resets both points before each run so values from an earlier drag-drop are not carried
        /// over.
        /// </summary>
        void Clear()
        {
            _currentDropAP = new ActionPoint();
            _currentDragAP = new ActionPoint();
        }

        #region IMenuApplication Members

        /// <summary>
        /// Wires the panel buttons and the element effect, and stores the host that every other
        /// member relies on.
        /// </summary>
        public void Initialize(IMenu menuHost)
        {
            _main = new DragDropMain();
            _main.btnElement.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(btnElement_MouseLeftButtonUp);
            _main.btnWindow.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(btnWindow_MouseLeftButtonUp);
            _main.btnSelectNewDrag.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(btnSelectNewDrag_MouseLeftButtonUp);
            _main.btnSelectNewDrop.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(btnSelectNewDrop_MouseLeftButtonUp);
            _main.btnAddToProject.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(btnAddToProject_MouseLeftButtonUp);
            _menuHost = menuHost;
            _elementEffect = new SelectElementEffect();
            _elementEffect.Finished += new EventHandler<HighlightInfoArgs>(_elementEffect_Finished);
        }

        void btnAddToProject_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The window geometry and the drop point's target and offset reference are captured
            // for every descriptor, even when dropping on an element.
            DragDropWindowData window = new DragDropWindowData(_menuHost.Surface.OwnerWindow.Rectangle, _currentDropAP.Target, _currentDropAP.OffsetReference);

            // Only an element drop target is initialized against the recording surface. For a
            // window drop, _dropTarget is never read below, because each check tests for Window
            // first.
            if (_currentDropTarget == DropTarget.Element)
            {
                _dropTarget.Initialize(_menuHost.Manager.RecordingSurface);
            }

            // Both sides must share a technology. HTML builds a DragDropActionDescriptor with
            // Element casts, Silverlight builds a SimpleDragDropActionDescriptor with
            // FrameworkElement casts, and a window drop passes null as the drop element. A
            // mismatch, or a drag source of any other technology, shows an error and records
            // nothing.
            if (_dragTarget.Element.TechnologyType == TechnologyType.Html)
            {
                if (_currentDropTarget == DropTarget.Window || _dropTarget.Element.TechnologyType == TechnologyType.Html)
                {
                    DragDropActionDescriptor desc = new DragDropActionDescriptor(
                                        _dragTarget.Element as Element,
                                        _currentDragAP,
                                        _currentDropTarget == DropTarget.Window ? null : _dropTarget.Element as Element,
                                        _currentDropAP,
                                        window,
                                        DesktopCommandType.DragDrop,
                                        true);

                    _menuHost.Manager.TranslationManager.InvokeRecordDescriptors(new AutomationDescriptor[] { desc });
                }
                else
                {
                    MessageBoxes.ShowErrorDialog("Cannot drag an HTML element to a Silverlight element or vice versa.", System.Windows.Forms.MessageBoxButtons.OK);
                }
            }
            else if (_dragTarget.Element.TechnologyType.IsSilverlight())
            {
                if (_currentDropTarget == DropTarget.Window || _dropTarget.Element.TechnologyType.IsSilverlight())
                {
                    SimpleDragDropActionDescriptor desc = new SimpleDragDropActionDescriptor(
                    _dragTarget.Element as ArtOfTest.WebAii.Silverlight.FrameworkElement,
                    _currentDragAP,
                    _currentDropTarget == DropTarget.Window ? null : _dropTarget.Element as ArtOfTest.WebAii.Silverlight.FrameworkElement,
                    _currentDropAP,
                    window,
                    _currentDropTarget,
                    true);

                    _menuHost.Manager.TranslationManager.InvokeRecordDescriptors(new AutomationDescriptor[] { desc });
                }
                else
                {
                    MessageBoxes.ShowErrorDialog("Cannot drag an HTML element to a Silverlight element or vice versa.", System.Windows.Forms.MessageBoxButtons.OK);
                }
            }
            else
            {
                MessageBoxes.ShowErrorDialog("Cannot drag an HTML element to a Silverlight element or vice versa.", System.Windows.Forms.MessageBoxButtons.OK);
            }

            // The menu exits whether or not a descriptor was recorded.
            _menuHost.Exit();
        }

        /// <summary>
        /// Reuses the element-drop handler with null arguments, so choosing a new drop also
        /// switches the drop target to Element.
        /// </summary>
        void btnSelectNewDrop_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            btnElement_MouseLeftButtonUp(this, null);
        }

        /// <summary>
        /// The flag makes the effect's Finished handler replace the drag target and image.
        /// TransitionUI's effect branch then leads to the point prompt and a drag-side meter.
        /// </summary>
        void btnSelectNewDrag_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _currentApp = _elementEffect;
            _changingDrag = true;
            _menuHost.LoadEffect(_elementEffect, _menuHost.CurrentElement);
        }

        /// <summary>
        /// Same steps as the window branch of TransitionUI, started directly from the panel.
        /// </summary>
        void btnWindow_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _currentDropTarget = DropTarget.Window;
            _selectPointPrompt.Initialize(_menuHost.Surface.GetBitmapImage(_menuHost.Surface.OwnerWindow.GetBitmap()));
            _currentApp = _selectPointPrompt;
            _currentDropImage = _menuHost.Surface.GetBitmapImage(_menuHost.Surface.OwnerWindow.GetBitmap());
            _main.dropElement.Source = _currentDropImage;
            _main.dropElementTT.Source = _currentDropImage;
            _main.btnWindow.Opacity = 100;
            _main.btnElement.Opacity = 0.000001;
            _menuHost.Surface.LoadStandaloneApp(_selectPointPrompt);
        }

        /// <summary>
        /// Making the effect the current app means its Finished handler lands in TransitionUI's
        /// effect branch.
        /// </summary>
        void btnElement_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _currentApp = _elementEffect;
            _main.btnWindow.Opacity = 0.000001;
            _main.btnElement.Opacity = 100;
            _currentDropTarget = DropTarget.Element;
            _menuHost.LoadEffect(_elementEffect, _menuHost.CurrentElement);
        }

        void dropElementbtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _menuHost.LoadEffect(_elementEffect, _menuHost.CurrentElement);
        }

        /// <summary>
        /// The picked rectangle is truncated to whole pixels to crop a fresh window snapshot: X
        /// 10.7 and width 50.9 become 10 and 50.
        /// </summary>
        void _elementEffect_Finished(object sender, HighlightInfoArgs e)
        {
            if (_changingDrag)
            {
                _dragTarget = e.Info;
                _main.dragElement.Source = View3DFlyoutApp.Crop(_menuHost.Surface.GetBitmapImage(_menuHost.Surface.OwnerWindow.GetBitmap()),
                        new Int32Rect((int)e.Info.Rectangle.X, (int)e.Info.Rectangle.Y, (int)e.Info.Rectangle.Width, (int)e.Info.Rectangle.Height));
                _main.dragElementTT.Source = _main.dragElement.Source;
            }
            else
            {
                _dropTarget = e.Info;
                _currentDropImage = View3DFlyoutApp.Crop(_menuHost.Surface.GetBitmapImage(_menuHost.Surface.OwnerWindow.GetBitmap()),
                        new Int32Rect((int)e.Info.Rectangle.X, (int)e.Info.Rectangle.Y, (int)e.Info.Rectangle.Width, (int)e.Info.Rectangle.Height));
                _main.dropElement.Source = _currentDropImage;
                _main.dropElementTT.Source = _currentDropImage;
            }
            TransitionUI();
        }

        void button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _menuHost.LoadEffect(_elementEffect, _menuHost.CurrentElement);
        }

        /// <summary>
        /// Each get builds a new BitmapImage from an assembly-relative resource URI.
        /// </summary>
        public BitmapSource ApplicationIcon
        {
            get
            {
                return new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;Component/UI/MenuApplications/DragDropApp/images/button_dragdrop.png", UriKind.Relative));
            }
        }

        public BitmapSource ApplicationIconRollover
        {
            get
            {
                return new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;Component/UI/MenuApplications/DragDropApp/images/button_dragdrop_on.png", UriKind.Relative));
            }
        }

        public string DisplayName
        {
            get { return "Drag & Drop"; }
        }

        public IMenu Menu
        {
            get { return _menuHost; }
        }

        /// <summary>
        /// Offered for every technology; the check that both sides match happens only when the step
        /// is added to the project.
        /// </summary>
        public TechnologyType Technology
        {
            get { return TechnologyType.Any; }
        }

        public bool TechnologySpecific
        {
            get { return false; }
        }

        #endregion
    }
}
