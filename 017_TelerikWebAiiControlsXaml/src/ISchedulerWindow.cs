/*
 * Describes a scheduler dialog as an IRadWindow with added OK and Cancel button wrappers.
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

	public interface ISchedulerWindow : IRadWindow
	{
        /// <summary>
        /// Both buttons are exposed as IRadButton.
        /// </summary>
        IRadButton OKButton { get; }
        IRadButton CancelButton { get; }
    }
}
