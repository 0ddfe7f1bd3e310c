/*
 * Wizard screen that records the mouse action chosen at construction on the menu's current
 * element, either at the element's center or at a point the user picks. A double-click on the
 * center option records straight away. A double-click on the specific-point option opens a
 * SelectionMeter, and its Accept event records at the chosen point. Both paths build a Silverlight
 * descriptor when the element's technology flags include any Silverlight bit, and a
 * DesktopActionDescriptor otherwise, then pass it to the translation manager and exit the menu.
 * The handlers need the constructor that takes a menu, because the parameterless one leaves
 * _menuHost null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Surface;

namespace ArtOfTest.WebAii.Design.UI.MenuApplications
{
    using ActionPointUnitType = ArtOfTest.Common.ActionPointUnitType;

    partial class MouseActionCenterOrSpecificPoint : UserControl, IWizzardScreen
    {
        #region Fields

        IMenu _menuHost;
        DesktopCommandType _selectedAction;
        /// <summary>
        /// Created on each specific-point double-click; the Accept and CloseMeter handlers read it
        /// and then close it.
        /// </summary>
        SelectionMeter _selectionMeter;

        #endregion

        #region Methods

        /// <summary>
        /// Chains to the parameterless constructor, so the XAML loads and the freeze-mode check
        /// runs before the fields are set.
        /// </summary>
        public MouseActionCenterOrSpecificPoint(DesktopCommandType selectedAction, IMenu menu)
            :
            this()
        {
            _menuHost = menu;
            _selectedAction = selectedAction;
        }

        #endregion

        #region Constructors

        public MouseActionCenterOrSpecificPoint()
        {
            InitializeComponent();

            // While the mouse is frozen, the specific-point option is faded to a quarter opacity
            // and disabled, which leaves only the center option usable.
            if (ArtOfTest.WebAii.Win32.Mouse.FreezeMode)
            {
                this.SpecificPoint.Opacity = .25;
                this.SpecificPoint.IsEnabled = false;
            }
        }

        #endregion

        #region EventHandlers

        private void CenterClick_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A zero offset from AbsoluteCenter in pixel units targets the exact middle of the
            // element.
            ActionPoint ap = new ActionPoint(0, 0, OffsetReference.AbsoluteCenter, ActionPointUnitType.Pixel);

            // This is a bitwise overlap test: if any SilverlightAll flag is set on the element's
            // type, the Silverlight descriptor is built, for example for an element whose type has
            // a Silverlight bit set.
            if ((_menuHost.CurrentElement.Element.TechnologyType & TechnologyType.SilverlightAll) != 0)
            {
                var sd = new ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors.SilverlightDesktopActionDescriptor(
                    _menuHost.CurrentElement.Element as ArtOfTest.WebAii.Silverlight.FrameworkElement, (ArtOfTest.Common.Design.DesktopCommandType)_selectedAction, ap);
                _menuHost.Manager.TranslationManager.InvokeRecordDescriptors(sd);
            }
            else
            {
                var dacd = new ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.DesktopActionDescriptor(_menuHost.CurrentElement.Element as ArtOfTest.WebAii.ObjectModel.Element, true, _selectedAction, ap);
                _menuHost.Manager.TranslationManager.InvokeRecordDescriptors(dacd);
            }

            // Exits the menu right after recording, so one double-click yields one recorded step.
            _menuHost.Exit();
        }

        private void SpecificPoint_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The meter opens at the element's center, given as zero offsets in percentage units,
            // over the surface's owner window.
            _selectionMeter = new SelectionMeter(new ActionPoint(0,0,OffsetReference.AbsoluteCenter, ActionPointUnitType.Percentage), _menuHost.Surface.OwnerWindow, _menuHost.CurrentElement, false);
            // Accept records at the chosen point and CloseMeter records nothing; both handlers
            // close the meter and then exit the menu.
            _selectionMeter.Accept += new EventHandler(sm_Accept);
            _selectionMeter.CloseMeter += new EventHandler(sm_CloseMeter);
            _menuHost.Surface.LoadStandaloneApp(_selectionMeter);
        }

        /// <summary>
        /// Cancel path: the meter is closed and the menu exits without recording anything.
        /// </summary>
        void sm_CloseMeter(object sender, EventArgs e)
        {
            _selectionMeter.Close();
            _menuHost.Exit();
        }

        void sm_Accept(object sender, EventArgs e)
        {
            // The point the user settled on in the meter takes the place of the fixed center used
            // by CenterClick.
            ActionPoint ap = _selectionMeter.CurrentActionPoint;

            if ((_menuHost.CurrentElement.Element.TechnologyType & TechnologyType.SilverlightAll) != 0)
            {
                var sd = new ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors.SilverlightDesktopActionDescriptor(
                    _menuHost.CurrentElement.Element as ArtOfTest.WebAii.Silverlight.FrameworkElement, (ArtOfTest.Common.Design.DesktopCommandType)_selectedAction, ap);
                _menuHost.Manager.TranslationManager.InvokeRecordDescriptors(sd);
            }
            else
            {
                var dacd = new ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.DesktopActionDescriptor(
                    _menuHost.CurrentElement.Element as ArtOfTest.WebAii.ObjectModel.Element, true, _selectedAction, ap);
                _menuHost.Manager.TranslationManager.InvokeRecordDescriptors(dacd);
            }

            // The meter is closed before the menu exits, in the same order as in sm_CloseMeter.
            _selectionMeter.Close();
            _menuHost.Exit();
        }

        #endregion

        #region IWizzardScreen Members

        public FrameworkElement Screen
        {
            get { return this; }
        }

        public Size RequestedSize
        {
            // The screen asks the host for a fixed size of 180 by 220.
            get { return new Size(180, 220); }
        }

        /// <summary>
        /// False, because recording happens in the double-click and Accept handlers, which is why
        /// Execute is empty.
        /// </summary>
        public bool ShowExecuteButton
        {
            get { return false; }
        }

        public void Execute()
        {
        }

        /// <summary>
        /// The screen supplies no icons of its own and an empty tooltip.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapSource ApplicationIcon
        {
            get { return null; }
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIconRollover
        {
            get { return null; }
        }

        public string ButtonToolTip
        {
            get { return String.Empty; }
        }

        #endregion
    }
}
