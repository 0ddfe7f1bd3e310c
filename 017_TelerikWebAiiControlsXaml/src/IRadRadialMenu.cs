/*
 * Declares what test code can read and do on a radial menu: its open and context-menu flags, the
 * canvas panel and central button elements, and its item list. Apart from ClickTheCentralButton,
 * every method takes an item header string to find, navigate into, query or click a single item.
 */
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	public interface IRadRadialMenu : IControl, IFrameworkElement, ITargetElement
	{
		bool IsOpen { get; }
		bool IsContextMenu { get; }

		FrameworkElement CanvasPanel { get; }
		FrameworkElement CentralButton { get; }

		IList<IRadRadialMenuItem> Items { get; }
	
		/// <summary>
		/// GetItemNavigationButton returns an INavigationItemButton for the named item, while
		/// GoToItemChildren returns nothing.
		/// </summary>
		INavigationItemButton GetItemNavigationButton(string itemHeader);
		void GoToItemChildren(string itemHeader);
		bool IsItemSelected(string itemHeader);
		bool IsItemHighlighted(string itemHeader);
		IRadRadialMenuItem GetRadialMenuItemByHeader(string itemHeader);
		void ClickTheCentralButton();
		void ClickRadialMenuItem(string itemHeader);
	}
}
