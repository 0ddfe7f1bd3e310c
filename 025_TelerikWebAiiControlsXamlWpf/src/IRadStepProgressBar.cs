/*
 * Declares a step progress bar wrapper whose selected index can be both read and set, and whose
 * items are returned as a list.
 */
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Collections.Generic;


    using Telerik.WebAii.Controls.Xaml.Wpf;


    using ArtOfTest.WebAii.Controls.Xaml.Wpf;

    using ArtOfTest.WebAii.Controls.Xaml;

    public interface IRadStepProgressBar : IContentControl
    {
        int SelectedIndex { get; set; }

        List<RadStepProgressBarItem> Items { get; }
    }
}
