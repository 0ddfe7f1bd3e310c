/*
 * Represents the Logging settings page, reporting whether trace log files are enabled.
 */
using ArtOfTest.Common;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.Interfaces;

namespace ArtOfTest.WebAii.Design.UI
{
    public class LoggingInfoViewModel : ViewModelBase, IUserSettingsPageViewModel
    {
        /// <summary>
        /// Null until first read, then caches TraceInfo.TraceLogFileEnabled; the setter only
        /// changes this cached value and raises no notification.
        /// </summary>
        bool? isLoggingEnabled;
        
        public string Heading
        {
            get { return "Logging"; }
        }
        public bool IsValid
        {
            get { return true; }
        }

        public bool IsLoggingEnabled
        {
            get
            {
                if(!isLoggingEnabled.HasValue)
                {
                    isLoggingEnabled = TraceInfo.TraceLogFileEnabled;
                }
                return isLoggingEnabled.Value;
            }
            set
            {
                isLoggingEnabled = value;                
            }
        }

        public System.Windows.Controls.UserControl View
        {
            get;
            private set;
        }
        

        public LoggingInfoViewModel()
        {
            View = new LoggingInfoView(this);            
        }
    }
}
