/*
 * Describes a tree view control through four lists of IRadTreeViewItem wrappers.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports

    using System.Collections;
    using System.Collections.Generic;

	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	#endregion // Imports

	public interface IRadTreeView : IControl
	{
        /// <summary>
        /// Each item exposes a further IRadTreeViewItem list through NodeElements, so nodes can be
        /// walked recursively starting from RootNodeElements.
        /// </summary>
        IList<IRadTreeViewItem> RootNodeElements { get; }
        IList<IRadTreeViewItem> AllNodeElements { get; }
        IList<IRadTreeViewItem> AllSelectedNodeElements { get; }
        IList<IRadTreeViewItem> RootSelectedNodeElements { get; }
    }
}
