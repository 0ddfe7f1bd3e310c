using System.Windows.Controls;
using ArtOfTest.Common.Design.UI;

namespace Telerik.Licensing.Controls
{
    /// <summary>
    /// The licence manager dialog of the IDE (Help and the welcome view's Manage License): the licences the licence
    /// store holds for the product, and the result of the licence check, which refuses here (no licence server can be
    /// reached to activate or validate a licence).
    /// </summary>
    public class LicenseManager : UserControl, IModalUIContent
    {
        private const string ProductCode = "TESTSTUDIO";

        public LicenseManager()
        {
            var panel = new StackPanel { Margin = new System.Windows.Thickness(10) };
            foreach (var installed in Telerik.Licensing.LicenseManager.InstalledLicenses(ProductCode))
            {
                panel.Children.Add(new TextBlock { Text = string.Format("{0} licence {1}, issued {2:d}", installed.Key, installed.Value.ActivationKey, installed.Value.IssueDate) });
            }
            var check = new Telerik.Licensing.LicenseManager();
            check.SetPrdCode(ProductCode);
            check.ValidateLicense();
            panel.Children.Add(new TextBlock { Text = check.ErrorMessage, Margin = new System.Windows.Thickness(0, 8, 0, 0) });
            Content = panel;
        }

        #region IModalUIContent Members

        public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            return false;
        }

        public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
        }

        public string Title
        {
            get { return "Manage License"; }
        }

        public bool CanResize
        {
            get { return false; }
        }

        public System.Windows.Forms.DialogResult[] GetButtons()
        {
            return new System.Windows.Forms.DialogResult[] { System.Windows.Forms.DialogResult.OK };
        }

        public string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            return string.Empty;
        }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public void InitializeButtonStates()
        {
        }
        #endregion
    }
}
