/*
 * Describes a toolbar tray that holds IRadToolBar wrappers, with a read-only lock flag and a
 * settable orientation.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports

	using System.Collections.Generic;

	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	#endregion

    public interface IRadToolBarTray : IControl
    {
        bool IsLocked { get; }
        Orientation Orientation { get; set; }
        /// <summary>
        /// Each IRadToolBar in this list reports its own Band and BandIndex.
        /// </summary>
        IList<IRadToolBar> ItemElements { get; }
    }
}
