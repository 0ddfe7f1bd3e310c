/*
 * A RadWindow that hides to a system-tray icon instead of closing, and remembers its screen
 * position in the application config file. Minimizing, or any close request while cancelCloseEvent
 * is true, makes Window_StateChanged create a NotifyIcon with a Show/Exit menu, hide the window
 * and drop it from the taskbar. Double-clicking the icon or choosing Show restores the window and
 * disposes the icon. Exit clears the flag so the close proceeds, after which Window_Closed saves
 * Left/Top and disposes any remaining icon.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Configuration;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.Windows.Controls;

namespace Telerik.TestStudio.Scheduling.ClientMachine
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RadWindow
    {
        NotifyIcon notifyIcon;
        System.Windows.Window parent;
        /// <summary>
        /// Starts true so every close request becomes a minimize; only exitMenuItem_Click sets it
        /// false.
        /// </summary>
        bool cancelCloseEvent = true;
        private ContextMenu contextMenu;

        public MainWindow()
        {
            // Any exception from the browser-check override is swallowed, so construction always
            // continues.
            SetChromeValue();
            InitializeComponent();
            // Runs after InitializeComponent, so a stored position overrides whatever the markup
            // set.
            ReadConfig();
            
            PreviewClosed += new EventHandler<WindowPreviewClosedEventArgs>(MainWindow_PreviewClosed);
        }
        private void SetChromeValue()
        {
            try
            {
                InstalledBrowsers.OverrideChromeCheck();
            }
            catch
            { 
            }
        }

        protected override void OnWindowStateChanged(EventArgs args)
        {
            try
            {
                base.OnWindowStateChanged(args);
                // Passes null arguments because Window_StateChanged reads only WindowState.
                Window_StateChanged(this, null);
            }
            catch (Exception e)
            {
                Trace.WriteLine("MainWindow OnWindowStateChanged exception: " + e.Message + " Stack: " + e.StackTrace);
            }
        }

        protected override void OnActivated(EventArgs args)
        {
            try
            {
                base.OnActivated(args);
                // Refreshes the host WPF Window on every activation; the minimize and restore
                // paths dereference this field, so they rely on an activation having happened
                // first. The Header and Icon casts throw if those are other element types, which
                // the catch only traces.
                parent = this.ParentOfType<Window>();
                parent.ShowInTaskbar = true;
                parent.Title = ((System.Windows.Controls.TextBlock)base.Header).Text;
                parent.Icon = ((System.Windows.Controls.Image)Icon).Source;
            }
            catch (Exception e)
            {
                Trace.WriteLine("MainWindow OnActivated exception: " + e.Message + " Stack: " + e.StackTrace);
            }
        }

        private void SetNotificationIcon()
        {
            notifyIcon = new NotifyIcon(CreateContextMenu());
            notifyIcon.BalloonTipText = ((System.Windows.Controls.TextBlock)base.Header).Text;
            notifyIcon.Text = ((System.Windows.Controls.TextBlock)base.Header).Text;
            notifyIcon.Icon = new Icon(Properties.Resources.CMAppIcon, 12, 12);
            notifyIcon.Visible = true;

            // The argument is the balloon timeout in milliseconds.
            notifyIcon.ShowBalloonTip(100);
            notifyIcon.DoubleClick += notifyIcon_DoubleClick;
            notifyIcon.ContextMenu = contextMenu;
            
        }

        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            Show();

            Trace.WriteLine("Maximizing...");
            Trace.WriteLineIf(parent == null, "No parent");
            Trace.WriteLineIf(parent != null, "Parent: " + parent.GetType() + "Name: " + parent.Name);

            parent.ShowInTaskbar = true;
            BringIntoView();
            // Removes the tray icon; the next minimize creates a new one.
            notifyIcon.Dispose();
            WindowState = WindowState.Normal;
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Minimized)
            {
                Trace.WriteLine("Minimizing...");
                SetNotificationIcon();
                Trace.WriteLineIf(parent == null, "No parent");
                Trace.WriteLineIf(parent != null, "Parent: " + parent.GetType() + "Name: " + parent.Name);
                parent.ShowInTaskbar = false;
                // Hiding after turning off ShowInTaskbar leaves the tray icon as the only way
                // back.
                Visibility = Visibility.Hidden;
            }
        }

        private void ReadConfig()
        {
            try
            {
                Trace.WriteLine("Reading MainWindow Config!");
                //Read Window Config
                Configuration configEditor = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // A missing "y" or "x" key throws NullReferenceException and a non-numeric value
                // throws FormatException; either falls to centering. Example: x=100, y=50 gives
                // Left=100, Top=50.
                int top = int.Parse(configEditor.AppSettings.Settings["y"].Value);
                int left = int.Parse(configEditor.AppSettings.Settings["x"].Value);
                Left = left;
                Top = top;
                Trace.WriteLine("Reading MainWindow Config is Successful!");
            }
            catch (Exception e)
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
                Trace.WriteLine("Reading MainWindow Config exception: " + e.Message + "Stack: " + e.StackTrace);
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    Trace.WriteLine("MainWindow Closed Started!");
                    //Write Window Config
                    Configuration configEditor = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                    // Writes into existing keys only; if one is absent the indexer returns null
                    // and the throw skips Save, so nothing is persisted.
                    configEditor.AppSettings.Settings["x"].Value = Left.ToString();
                    configEditor.AppSettings.Settings["y"].Value = Top.ToString();
                    configEditor.Save();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("MainWindow Closed Started exception: " + ex.Message + "Stack: " + ex.StackTrace);
                }
            }
            finally
            {
                // Disposing here ensures the tray icon is removed even when saving the position
                // fails.
                Trace.WriteLine("MainWindow Closed Started finally block reached!");
                if (notifyIcon != null)
                {
                    Trace.WriteLine("MainWindow Closed - Notify icon is not null!");
                    notifyIcon.Dispose();
                }
                Trace.WriteLine("MainWindow Closed - IE Controller Disconnect Started!");
                
                Trace.WriteLine("MainWindow Closed - Process Kill!");
            }
        }

        private void MainWindow_PreviewClosed(object sender, WindowPreviewClosedEventArgs e)
        {
            // While the flag is true the close is cancelled and the window minimizes instead,
            // which routes through OnWindowStateChanged into the tray path.
            e.Cancel = cancelCloseEvent;
            
            if (cancelCloseEvent)
            {
                this.WindowState = System.Windows.WindowState.Minimized;
            }
        }

        private System.ComponentModel.Container CreateContextMenu()
        {
            System.ComponentModel.Container container = new System.ComponentModel.Container();
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            System.Windows.Forms.MenuItem showMenuItem;
            System.Windows.Forms.MenuItem exitMenuItem;

            showMenuItem = new System.Windows.Forms.MenuItem();
            showMenuItem.Text = "Show";
            // Show sits at index 0, the separator at 1 and Exit at 2.
            showMenuItem.Index = 0;
            showMenuItem.Click += new EventHandler(showMenuItem_Click);
            contextMenu.MenuItems.Add(showMenuItem);

            contextMenu.MenuItems.Add("-");

            exitMenuItem = new System.Windows.Forms.MenuItem();
            exitMenuItem.Text = "Exit";
            exitMenuItem.Index = 2;
            exitMenuItem.Click += new EventHandler(exitMenuItem_Click);
            contextMenu.MenuItems.Add(exitMenuItem);

            // The container returned here is what the NotifyIcon constructor receives.
            container.Add(contextMenu);
            return container;
        }

        private void showMenuItem_Click(object sender, System.EventArgs e)
        {
            // Reuses the double-click restore path, so both restore the window and dispose the
            // icon.
            notifyIcon_DoubleClick(notifyIcon, new EventArgs());
        }

        private void exitMenuItem_Click(object sender, System.EventArgs e)
        {
            // Clearing the flag lets MainWindow_PreviewClosed allow the close instead of
            // minimizing.
            cancelCloseEvent = false;
            this.Show();
            this.Close();
        }
    }
}
