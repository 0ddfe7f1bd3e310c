/*
 * Declares a ribbon gallery as a selector that reports its compressed flag and compressed
 * threshold, and lists the buttons, drop-down buttons and gallery items it holds.
 */
using System.Collections;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadRibbonViewGallery : ISelector, IFrameworkElement, ITargetElement
	{
		string CompressedThreshold { get; }
		bool IsCompressed { get; }
		IList<IRadRIbbonViewButton> RadRibbonButtons { get; }
		IList<IRadRibbonViewDropDownButton> RadRibbonDropDownButtons { get; }
		IList<IRadGalleryItem> RadGalleryItems { get; }
	}
}
