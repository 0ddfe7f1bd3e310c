/*
 * Describes a time ruler item by a System.Drawing.Rectangle and a list of inner items of the same
 * type.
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

	#endregion // Imports

	public interface ITimeRulerItem : IControl
	{
        /// <summary>
        /// The list holds ITimeRulerItem values, so items can be walked recursively.
        /// </summary>
        IList<ITimeRulerItem> InnerTimeRulerItems { get; }
        System.Drawing.Rectangle Rectangle { get; }
    }
}
