/*
 * Describes a single tab of an IRadTabControl by its text, index, selection and break flags and
 * mouse-over state, with a Click action.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports

	using System.Windows.Forms;

	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	using Button = ArtOfTest.WebAii.Silverlight.UI.Button;

	#endregion

	public interface IRadTabItem : IContentControl
	{
        string ItemText { get; }
        int ItemIndex { get; }
        /// <summary>
        /// IsSelected and IsBreak are settable; the other state is read-only.
        /// </summary>
        bool IsSelected { get; set; }
        bool IsBreak { get; set; }
        bool IsMouseOver { get; }

        void Click();
    }
}
