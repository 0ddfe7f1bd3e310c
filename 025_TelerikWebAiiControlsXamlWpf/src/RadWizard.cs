/*
 * Reads a wizard's selected page index from the live control and finds the page currently shown.
 * The explicit IRadWizard members forward to these public properties.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;

    public class RadWizard : Control, IRadWizard
    {
        private static AutomationProperty selectedPageIndexProperty = new AutomationProperty("SelectedPageIndex", typeof(int));

        public int SelectedPageIndex
        {
            get
            {
                return (int)GetProperty(selectedPageIndexProperty);
            }
        }

        public WizardPage CurrentWizardPage
        {
            get
            {
                // Takes the first element whose XamlTag contains "wizardpage" and casts it to the
                // WizardPage wrapper; the search runs again on every read.
                return this.Find.ByCustom(x => x.XamlTag.Contains("wizardpage")).CastAs<WizardPage>();
            }
        }

        #region IRadWizard Members

        int IRadWizard.SelectedPageIndex
        {
            get { return SelectedPageIndex; }
        }

        IWizardPage IRadWizard.CurrentWizardPage
        {
            get { return CurrentWizardPage; }
        }

        #endregion

    }
}
