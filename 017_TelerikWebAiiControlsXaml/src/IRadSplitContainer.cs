/*
 * Declares a split container as a nested structure: its pane groups and the split containers
 * inside it.
 */
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadSplitContainer : IControl, IFrameworkElement, ITargetElement
	{
		IList<IRadPaneGroup> PaneGroups { get; }
		IList<IRadSplitContainer> SplitContainers { get; }
	}
}
