using System;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;

using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// A single wizard page. Its navigation buttons are found by template part name inside this
    /// page.
    /// </summary>
    public class WizardPage : ContentControl, IWizardPage
    {
        static AutomationProperty indexProperty            =  new AutomationProperty("Index", typeof(int));

        /// <summary>
        /// Constructor
        /// This is the internal constructor called by WebAii
        /// </summary>
        public WizardPage()
        {

        }

        #region Properties

        #region AutomationProperties Mapping

        /// <summary>
        /// The page's index read from the application, the counterpart of
        /// RadWizard.SelectedPageIndex.
        /// </summary>
        public int Index
        {
            get
            {
                return (int)GetProperty(indexProperty);
            }
        }

        #endregion

        #region AutomationObjects

        /// <summary>
        /// Gets RadButton which represents help button of the WizardPage.
        /// </summary>
        public RadButton HelpButton
        {
            // Each button is looked up by name on every access, so a page whose template has no
            // part of that name yields no button.
            get { return Find.ByName<RadButton>("PART_Help"); }
        }

        /// <summary>
        /// Gets RadButton which represents Previous button of the WizardPage.
        /// </summary>
        public RadButton PreviousButton
        {
            get { return Find.ByName<RadButton>("PART_Previous"); }
        }

        /// <summary>
        /// Gets RadButton which represents Next button of the WizardPage.
        /// </summary>
        public RadButton NextButton
        {
            get { return Find.ByName<RadButton>("PART_Next"); }
        }

        /// <summary>
        /// Gets RadButton which represents Cancel button of the WizardPage.
        /// </summary>
        public RadButton CancelButton
        {
            get { return Find.ByName<RadButton>("PART_Cancel"); }
        }

        /// <summary>
        /// Gets RadButton which represents Finish button of the WizardPage.
        /// </summary>
        public RadButton FinishButton
        {
            get { return Find.ByName<RadButton>("PART_Finish"); }
        }

        #endregion
        #endregion

        #region AutomationWrappers

        /// <summary>
        /// The explicit IWizardPage members return the same lookups as the public properties, so
        /// RadButton must implement IRadButton.
        /// </summary>
        int IWizardPage.Index
        {
            get { return this.Index; }
        }

        IRadButton IWizardPage.HelpButton
        {
            get { return this.HelpButton; }
        }

        IRadButton IWizardPage.PreviousButton
        {
            get { return this.PreviousButton; }
        }

        IRadButton IWizardPage.NextButton
        {
            get { return this.NextButton; }
        }

        IRadButton IWizardPage.CancelButton
        {
            get { return this.CancelButton; }
        }

        IRadButton IWizardPage.FinishButton
        {
            get { return this.FinishButton; }
        }

        #endregion
    }
}
