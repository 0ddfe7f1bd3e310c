/*
 * Exposes the recording settings held in a shared UserSettings object to a settings page. Most
 * properties read and write straight through to that object, so an edit changes the settings at
 * once. Only the base URL is validated: its setter updates IsValid and throws on a malformed
 * value. The commands are created on first access and then cached. One command opens help links.
 * The other picks a highlight color and raises a change notification for the derived Brush
 * property.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;
using ArtOfTest.Common.UnitTesting;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.Interfaces;
using Telerik.Windows.Controls;
using WinForms = System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Meets IUserSettingsPageViewModel through Heading, View and IsValid. The remaining properties
    /// are what RecordingView binds to.
    /// </summary>
    public class RecordingViewModel : ViewModelBase, IUserSettingsPageViewModel
    {
        /// <summary>
        /// Starts as false. Only the RecorderBaseUrl setter changes it through IsValid.
        /// </summary>
        bool isValid;
        /// <summary>
        /// The settings properties below hold no copies; every read and write goes to this object.
        /// </summary>
        readonly UserSettings userSettings;
        /// <summary>
        /// Ctor.
        /// </summary>
        public RecordingViewModel(UserSettings userSettings)
        {
            // userSettings is assigned before the view is built: the view's bindings read it as
            // soon as the view sets its DataContext.
            this.userSettings = userSettings;
            View = new RecordingView(this);
        }
        /// <summary>
        /// View title.
        /// </summary>
        public string Heading { get { return "Recording"; } }


        /// <summary>
        /// View user control.
        /// </summary>
        public System.Windows.Controls.UserControl View { get; private set; }

        /// <summary>
        /// Application url to record pages.
        /// </summary>
        public string RecorderBaseUrl
        {
            get
            {
                return userSettings.RecorderBaseUrl;
            }
            set
            {
                // A null or empty value clears the URL and counts as valid. Any other value must
                // be a well-formed absolute URI, so a relative value such as "pages/home" fails.
                if (!String.IsNullOrEmpty(value) && !Uri.IsWellFormedUriString(value, UriKind.Absolute))
                {
                    // IsValid is set to false before the throw. The stored URL keeps its previous
                    // value because the assignment below is never reached.
                    IsValid = false;
                    throw new Exception("Base Url '" + value + "' is not in correct format.");
                }
                // A value is marked valid before it is stored.
                IsValid = true;
                userSettings.RecorderBaseUrl = value;
            }
        }

        /// <summary>
        /// Url mode to record pages.
        /// </summary>
        public PageUriCompareMode UrlRecordMode
        {
            get
            {
                return userSettings.UrlRecordMode;
            }
            set
            {
                userSettings.UrlRecordMode = value;
            }
        }

        /// <summary>
        /// DropDowns. Selection mode.
        /// </summary>
        public SelectDropDownType DefaultDropDownSelection
        {
            get
            {
                return userSettings.DefaultDropDownSelection;
            }
            set
            {
                userSettings.DefaultDropDownSelection = value;
            }
        }

        public bool SimulateRealClickByDefault
        {
            get
            {
                return userSettings.SimulateRealClickByDefault;
            }

            set 
            { 
                userSettings.SimulateRealClickByDefault = value;
            }
        }

        public bool SimulateRealTypingByDefault
        {
            get
            {
                return userSettings.SimulateRealTypingByDefault;
            }

            set
            {
                userSettings.SimulateRealTypingByDefault = value;
            }
        }

        /// <summary>
        /// Record. Prompt for name on new elements.
        /// </summary>
        public bool PromptNameOnAddElement
        {
            get { return userSettings.PromptNameOnAddElement; }
            set
            {
                // Writes only on a real change. This setter raises no change notification.
                if (userSettings.PromptNameOnAddElement != value)
                {
                    userSettings.PromptNameOnAddElement = value;
                }
            }
        }

        public bool SkipTranslatorsOptimization
        {
            get { return userSettings.SkipTranslatorsOptimization; }
            set
            {
                if (userSettings.SkipTranslatorsOptimization != value)
                {
                    userSettings.SkipTranslatorsOptimization = value;
                }
            }
        }
        
        /// <summary>
        /// Use legacy logic for VirtualApp in Silverlight as a fallback.
        /// </summary>
        public bool UseLegacySilverlightFindLogic
        {
            get { return userSettings.UseLegacySilverlightFindLogic; }
            set
            {
                userSettings.UseLegacySilverlightFindLogic = value;
            }
        }

        /// <summary>
        /// Whether jQuery should be used in descriptors if possible.
        /// </summary>
        public bool RecordjQueryInDescriptorsIfPossible
        {
            get { return userSettings.RecordjQueryInDescriptorsIfPossible; }
            set
            {
                userSettings.RecordjQueryInDescriptorsIfPossible = value;
            }
        }
        
        /// <summary>
        /// Validation status.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return isValid;
            }
            set
            {
                isValid = value;
                // The lambda form takes the property name from the expression, so the name stays
                // correct if the property is renamed.
                OnPropertyChanged(() => IsValid);
            }
        }

        CommandHandler helpLinkCommand;
        /// <summary>
        /// Command to show help.
        /// </summary>
        public CommandHandler HelpLinkCommand
        {
            get
            {
                // The command is built on the first read and reused on every read after that.
                return helpLinkCommand ?? (helpLinkCommand =
                    new CommandHandler(param =>
                    {
                        // The parameter must be the link string. The cast comes before the try, so
                        // only errors from Process.Start are caught and reported in the dialog.
                        var link = (string)param;
                        try
                        {
                            // Passing a link rather than an executable asks the shell to open it
                            // with its default handler.
                            Process.Start(link);
                        }
                        catch (Exception error)
                        {
                            MessageBoxes.ShowErrorDialog("Unable to start a browser to open: " + link + "! Error: " + error.Message, WinForms.MessageBoxButtons.OK);
                        }
                    }));
            }
        }

        public SolidColorBrush Brush 
        { 
            get
            {
                // HighlightBorderColor is stored as a packed ARGB int, and System.Drawing.Color
                // splits it into channels. For example, -65536 (0xFFFF0000) gives A=255, R=255,
                // G=0, B=0.
                var c = System.Drawing.Color.FromArgb(userSettings.HighlightBorderColor);
                // A new brush is built on every read and there is no setter. The view sees a new
                // color only when "Brush" is raised, which SetHighlightColorCommand does.
                return new SolidColorBrush(System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B));
            }
           
        }

        CommandHandler setHighlightColorCommand;
        public CommandHandler SetHighlightColorCommand
        {
            get
            {
                return setHighlightColorCommand ?? (setHighlightColorCommand =
                    new CommandHandler(param =>
                    {
                        var diag = new System.Windows.Forms.ColorDialog();
                        // SolidColorOnly limits the dialog to solid colors.
                        diag.SolidColorOnly = true;
                        if (diag.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // ToArgb packs the chosen color back into the int format that Brush
                            // reads. The notification then tells the view to read the new brush.
                            userSettings.HighlightBorderColor = diag.Color.ToArgb();
                            OnPropertyChanged("Brush");
                        }
                    }));
            }
        }

        public int HighlightBorderSize
        {
            get
            {
                return userSettings.HighlightBorderSize;
            }
            set
            {
                // Stores the value and raises the notification only when the value changes, so
                // setting the same size again does nothing.
                if (userSettings.HighlightBorderSize != value)
                {
                    userSettings.HighlightBorderSize = value;
                    OnPropertyChanged("HighlightBorderSize");
                }
            }
        }

        public double MenuHoldTime
        {
            get
            {
                return userSettings.MenuHoldTime;
            }
            set
            {
                // This is an exact double comparison, so any difference at all counts as a change
                // and raises the notification.
                if (userSettings.MenuHoldTime != value)
                {
                    userSettings.MenuHoldTime = value;
                    OnPropertyChanged("MenuHoldTime");
                }
            }
        }
    }
}
