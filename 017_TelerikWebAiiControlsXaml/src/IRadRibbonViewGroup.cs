/*
 * Declares a ribbon group: its Variant and tray text as strings, the lists of split buttons,
 * buttons, button groups, combo boxes and galleries it contains, and its dialog launcher button.
 */
using System.Collections;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadRibbonViewGroup : IControl, IFrameworkElement, ITargetElement
	{
		string Variant { get; }
		string TrayText { get; }

		IList<IRadRibbonViewSplitButton> RadRibbonSplitButtons { get; }
		IList<IRadRIbbonViewButton> RadRibbonButtons { get; }
		IList<IRadButtonGroup> RadButtonGroups { get; }
		IList<IRadRibbonComboBox> RadRibbonComboBoxes { get; }
		IList<IRadRibbonViewGallery> RadRibbonViewGalleries { get; }
		IRadRIbbonViewButton DialogLauncherButton { get; }
	}
}
