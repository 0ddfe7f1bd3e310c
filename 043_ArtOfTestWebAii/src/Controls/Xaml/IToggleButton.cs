/*
 * Toggle button with a check state, its check icon element, and Check, UnCheck and Toggle actions.
 */
using System;


namespace ArtOfTest.WebAii.Controls.Xaml
{
    using System;
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface IToggleButton : IFrameworkElement
    {
        /// <summary>
        /// Nullable, so besides true and false the state can be null; IsThreeState is declared
        /// beside it.
        /// </summary>
        Nullable<bool> IsChecked { get; set; }

        bool IsThreeState { get; set; }

        FrameworkElement CheckIcon { get; }
        
        void Check(bool simulateRealUser);

        void UnCheck(bool simulateRealUser);

        void Toggle();
    }
}
