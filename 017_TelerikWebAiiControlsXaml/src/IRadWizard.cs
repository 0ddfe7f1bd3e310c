/*
 * Describes a wizard control by its selected page index and the current IWizardPage, which carries
 * its own index and navigation buttons.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports


	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	#endregion // Imports
    
    public interface IRadWizard : IControl
    {
        int SelectedPageIndex { get; }

        IWizardPage CurrentWizardPage { get; }
    }
}
