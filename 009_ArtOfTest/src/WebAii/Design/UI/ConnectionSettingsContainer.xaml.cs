/*
 * Hosts a bug tracker's connection settings UI inside a modal prompt through IModalUIContent. The
 * constructor puts provider.ConnectionUI into ContentContainer, and the title is built from the
 * provider's name. The prompt offers only an OK button labelled "Done". After the prompt, the
 * content is detached.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.Extensibility.BugTracking;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for ConnectionSettingsContainer.xaml
    /// </summary>
    public partial class ConnectionSettingsContainer : System.Windows.Controls.UserControl, IModalUIContent
    {
        #region Members
        IBugTracker _provider;
        #endregion
        #region Constructor
        public ConnectionSettingsContainer(IBugTracker provider)
        {
            InitializeComponent();
            _provider = provider;
            // A null provider throws here, before any content is set.
            ContentContainer.Content = provider.ConnectionUI;
        }
        #endregion

        #region IModalUIContent
        public bool OnPrePrompt(DialogResult prompt)
        {    
            return false;     
        }

        public void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
            // A WPF element can have only one logical parent, so clearing this lets the provider's
            // ConnectionUI be placed in another container later.
            ContentContainer.Content = null;
        }

        public string Title
        {
            get 
            { 
                return "Connect to " + _provider.Name;
            }
        }

        public bool CanResize
        {
            get
            {
                return true;
            }
        }
        #endregion

        public event ButtonStateChangedEventHandler ButtonStateChanged;
        public void InitializeButtonStates()
        {
        }

        public DialogResult[] GetButtons()
        {
            return new DialogResult[1] { DialogResult.OK };
        }

        public string OverrideButtonText(DialogResult button)
        {
            if (button == DialogResult.OK)
                return "Done";

            // Covers any other button, though GetButtons offers none.
            return String.Empty; 
        }
    }
}
