/*
 * Describes one wizard page by its index and its five navigation button wrappers.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports

	using System;

	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	#endregion // Imports

    public interface IWizardPage : IContentControl
    {
        int Index { get; }
        /// <summary>
        /// Each button is an IRadButton, so tests act on it through that wrapper.
        /// </summary>
        IRadButton HelpButton { get; }
        IRadButton PreviousButton { get; }
        IRadButton NextButton { get; }
        IRadButton CancelButton { get; }
        IRadButton FinishButton { get; }
    }
}
