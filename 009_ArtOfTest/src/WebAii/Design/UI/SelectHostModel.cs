/*
 * A bindable model for one host that can be attached to: either a browser window (Html) or an
 * application process (Wpf), chosen by TechType. DisplayName and Handle read whichever source
 * matches TechType and fall back to an empty string or 0 for any other type. Only TechType and
 * IsRecorderAttached raise change notifications; BrowserWindow, ApplicationWindow and Process are
 * set silently.
 */
using ArtOfTest.Common.Win32;
using System.Diagnostics;
using System.Windows;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common;
using System.ComponentModel;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Wpf;

namespace ArtOfTest.WebAii.Design.UI
{
    public class SelectHostModel : PropertyChangeNotification
    {
        private TechnologyType techType;
        private ArtOfTest.Common.Win32.Window brwWnd;
        private ProcessViewModel appWnd;
        private bool isRecorderAttached;
        /// <summary>
        /// Selects which source DisplayName and Handle read, so set it together with the matching
        /// BrowserWindow or ApplicationWindow.
        /// </summary>
        public TechnologyType TechType 
        {
            get
            {
                return techType;
            }
            set
            {
                techType = value;
                OnPropertyChanged("TechnologyType");
            }
        }

        /// <summary>
        /// Read only when TechType is Html. Assigning it raises no change notification.
        /// </summary>
        public ArtOfTest.Common.Win32.Window BrowserWindow
        {
            get
            {
                return brwWnd;
            }
            set
            {
                brwWnd = value;
            }
        }
        /// <summary>
        /// Read only when TechType is Wpf. Internal, so only this assembly can supply the process
        /// view model.
        /// </summary>
        internal ProcessViewModel ApplicationWindow
        {
            get
            {
                return appWnd;
            }
            set
            {
                appWnd = value;
            }
        }

        /// <summary>
        /// Reads BrowserWindow for Html (browsers) and ApplicationWindow for Wpf (applications). The one
        /// matching TechType must be set before this is read, or the read throws.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (TechType == TechnologyType.Html)
                {
                    return BrowserWindow.Caption;
                }
                else if (TechType == TechnologyType.Wpf)
                {
                    return ApplicationWindow.DisplayText;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public bool IsRecorderAttached
        {
            get
            {
                return isRecorderAttached;
            }
            set
            {
                isRecorderAttached = value;
                OnPropertyChanged("IsRecorderAttached");
            }
        }

        /// <summary>
        /// The number means different things per technology. For Html it is the native window
        /// handle converted to int; for Wpf it is the process ID, not a window handle; for any
        /// other TechType it is 0.
        /// </summary>
        public int Handle
        {
            get 
            {
                if (TechType == TechnologyType.Html)
                {
                    return BrowserWindow.Handle.ToInt32();
                }
                else if (TechType == TechnologyType.Wpf)
                {
                    return ApplicationWindow.ProcessID;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Neither DisplayName nor Handle reads this property, and setting it raises no
        /// notification.
        /// </summary>
        public Process Process { get; set; }
    }
}
