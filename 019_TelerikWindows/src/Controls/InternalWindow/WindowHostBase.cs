using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Controls.Navigation;

namespace Telerik.Windows.Controls.Navigation
{
    /// <summary>
    /// Shows a window: in a native window on the desktop, or in a popup in a browser or designer.
    /// </summary>
    internal interface IWindowHost
    {
        bool ShouldActivateOnFocus { get; }

        void Setup(WindowBase window);

        void Open(bool isModal);

        void Close();

        void BringToFront();
    }
}

namespace Telerik.Windows.Controls.InternalWindow
{
    /// <summary>
    /// The common part of the window hosts: the open hosts in z-order (last is in front) and activation.
    /// </summary>
    internal abstract class WindowHostBase : IWindowHost
    {
        protected static readonly List<IWindowHost> Hosts = new List<IWindowHost>();

        public WindowBase WindowBase { get; private set; }

        public IWindowDragAware DragableWindow
        {
            get { return this.WindowBase; }
        }

        public virtual bool ShouldActivateOnFocus
        {
            get { return true; }
        }

        public static int GetZIndex(IWindowHost host)
        {
            return host != null ? Hosts.IndexOf(host) : -1;
        }

        public void Setup(WindowBase window)
        {
            this.WindowBase = window;
        }

        public virtual void Open(bool isModal)
        {
            Hosts.Insert(this.FindIndexToAdd(), this);
        }

        /// <summary>
        /// Puts the host in front of the other hosts of its kind (topmost or not), activates its window and deactivates the others.
        /// </summary>
        public virtual void BringToFront()
        {
            if (Hosts.Remove(this))
            {
                Hosts.Insert(this.FindIndexToAdd(), this);
            }

            foreach (WindowHostBase other in Hosts.ToArray())
            {
                if (other != this && other.WindowBase.IsActiveWindow && other.WindowBase.Dispatcher.CheckAccess())
                {
                    other.WindowBase.NotifyDeactivated();
                }
            }

            this.WindowBase.NotifyActivated();
        }

        /// <summary>
        /// Ends the window's time on screen; the window hears of it once.
        /// </summary>
        public virtual void Close()
        {
            if (Hosts.Remove(this))
            {
                this.WindowBase.OnHostClosed();
            }
        }

        protected abstract Rect GetNormalSizeAndPosition();

        protected virtual int FindIndexToAdd()
        {
            return Hosts.Count;
        }
    }

    /// <summary>
    /// Hosts the window in a popup, where no native window can be opened (browser, designer).
    /// A modal window is shown the same way: a popup cannot block the caller.
    /// </summary>
    internal class SinglePopupWindowHost : WindowHostBase
    {
        private Popup popup;

        public override void Open(bool isModal)
        {
            if (this.popup == null)
            {
                this.popup = new Popup { AllowsTransparency = true, Placement = PlacementMode.Absolute };
            }

            this.popup.HorizontalOffset = double.IsNaN(this.WindowBase.Left) ? 0 : this.WindowBase.Left;
            this.popup.VerticalOffset = double.IsNaN(this.WindowBase.Top) ? 0 : this.WindowBase.Top;
            this.popup.Child = this.WindowBase;
            base.Open(isModal);
            this.popup.IsOpen = true;
            this.WindowBase.OnHostOpened();
        }

        public override void Close()
        {
            if (this.popup != null)
            {
                this.popup.IsOpen = false;
                this.popup.Child = null;
            }

            base.Close();
        }

        protected override Rect GetNormalSizeAndPosition()
        {
            return new Rect(this.WindowBase.Left, this.WindowBase.Top, this.WindowBase.ActualWidth, this.WindowBase.ActualHeight);
        }
    }

    /// <summary>
    /// The host window's background: transparent when the window draws its own (transparent) chrome, else the opaque background.
    /// </summary>
    internal class WindowBackgroundConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool allowTransparency = values.Length > 0 && values[0] is bool && (bool)values[0];
            if (allowTransparency)
            {
                return Brushes.Transparent;
            }

            return values.Length > 1 && values[1] is Brush ? values[1] : SystemColors.WindowBrush;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// The host window's title: the window's own Title when set, else its header as text.
    /// </summary>
    internal class WindowTileConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string title = values.Length > 0 ? values[0] as string : null;
            if (!string.IsNullOrEmpty(title))
            {
                return title;
            }

            object header = values.Length > 1 ? values[1] : null;
            return header != null && header != DependencyProperty.UnsetValue ? header.ToString() : string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    internal static class Utility
    {
        /// <summary>
        /// Whether the loaded presentation framework is older than version 4.
        /// </summary>
        public static bool IsPresentationFrameworkVersionLessThan4
        {
            get { return typeof(Window).Assembly.GetName().Version.Major < 4; }
        }
    }
}
