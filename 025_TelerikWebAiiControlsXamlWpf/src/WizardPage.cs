/*
 * Wraps one wizard page. Its index is read from the live control, and its five navigation buttons
 * are found by template part name. Each button property repeats the search on every read. The
 * explicit IWizardPage members forward to these and return the buttons as IRadButton.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System;
    using System.Windows;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;

    public class WizardPage : ContentControl, IWizardPage
    {
        private static AutomationProperty indexProperty = new AutomationProperty("Index", typeof(int));

        public int Index
        {
            get { return (int)GetProperty(indexProperty); }
        }

        public RadButton HelpButton
        {
            // Searched for by part name within this page's subtree each time it is read.
            get { return this.Find.ByName<RadButton>("PART_Help"); }
        }

        public RadButton PreviousButton
        {
            get { return this.Find.ByName<RadButton>("PART_Previous"); }
        }

        public RadButton NextButton
        {
            get { return this.Find.ByName<RadButton>("PART_Next"); }
        }

        public RadButton CancelButton
        {
            get { return this.Find.ByName<RadButton>("PART_Cancel"); }
        }

        public RadButton FinishButton
        {
            get { return this.Find.ByName<RadButton>("PART_Finish"); }
        }

        #region IWizardPage Members

        int IWizardPage.Index
        {
            get { return Index; }
        }

        IRadButton IWizardPage.HelpButton
        {
            // The explicit members return the same wrappers, typed as IRadButton.
            get { return HelpButton; }
        }

        IRadButton IWizardPage.PreviousButton
        {
            get { return PreviousButton; }
        }

        IRadButton IWizardPage.NextButton
        {
            get { return NextButton; }
        }

        IRadButton IWizardPage.CancelButton
        {
            get { return CancelButton; }
        }

        IRadButton IWizardPage.FinishButton
        {
            get { return FinishButton; }
        }

        #endregion
    }
}
