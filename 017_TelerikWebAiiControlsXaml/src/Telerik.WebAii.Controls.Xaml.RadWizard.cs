/*
 * Wraps a wizard control. It reads the selected page index from an automation property and finds
 * the current page by searching descendants for a tag that contains "wizardpage". The IRadWizard
 * members only forward to these public properties.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;

using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadWizard : Control, IRadWizard
    {
        /// <summary>
        /// A static descriptor shared by every instance; its name and type must match the property
        /// on the control.
        /// </summary>
        static AutomationProperty selectedPageIndexProperty = new AutomationProperty("SelectedPageIndex", typeof(int));        

        /// <summary>
        /// Constructor
        /// This is the internal constructor called by WebAii
        /// </summary>
        public RadWizard()
        {

        }

		#region Properties

        #region AutomationProperties Mapping

        /// <summary>
        /// Gets the SelectedPageIndex of the wizard
        /// </summary>
        public int SelectedPageIndex
        {
            get
            {
                // Unboxing cast, so a value of any type other than int throws
                // InvalidCastException.
                return (int)GetProperty(selectedPageIndexProperty);
            }
        }

        #endregion

        #region AutomationObjects

        /// <summary>
        /// Gets wizard's current wizard page.
        /// </summary>
        public WizardPage CurrentWizardPage
        {
            get 
            {
                // Matching on a substring lets any tag that contains "wizardpage" qualify. The
                // element found is re-wrapped as a WizardPage through CastAs.
                return (Find.ByCustom(delegate(FrameworkElement x){
                    return x.XamlTag.Contains("wizardpage");
                }).CastAs<WizardPage>());
            }
        }

        #endregion
		#endregion

        #region AutomationWrappers

        int IRadWizard.SelectedPageIndex
        {
            // Explicit interface members forward here so the interface and class views always
            // agree.
            get { return this.SelectedPageIndex; }
        }

        IWizardPage IRadWizard.CurrentWizardPage
        {
            get { return this.CurrentWizardPage; }
        }

        #endregion
    }
}
