/*
 * Declares the root of a ribbon: selected index, window title, minimized flag, and the tabs,
 * groups and backstage described by the other ribbon interfaces.
 */
using System.Collections;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadRibbonView : IControl, IFrameworkElement, ITargetElement
	{
		int SelectedIndex { get; }
		string WindowTitle { get; }
		bool IsMinimized { get; }

		IList<IRadRibbonTab> RadRibbonTabs { get; }
		IList<IRadRibbonViewGroup> RadRibbonViewGroups { get; }
		IRadRibbonBackstage RadRibbonBackstage { get; }
	}
}
