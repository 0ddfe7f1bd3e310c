using System;
using System.Reflection;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
using ArtOfTest.WebAii.TestTemplates;
using Browser=ArtOfTest.WebAii.Core.Browser;

namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	
	///<summary>
	/// An automation element that wraps a TreeViewItem instance
	///</summary>
	public class TreeViewItem : HeaderedItemsControl, global::ArtOfTest.WebAii.Controls.Xaml.ITreeViewItem 
	{
			
		private System.Collections.Generic.IList<global::ArtOfTest.WebAii.Controls.Xaml.ITreeViewItem> items;
		/// <summary>
		/// Gets the text of the item. This usually returns the text of the inner element.
		/// </summary>
		public override string Text
		{
			get
			{
				FrameworkElement headerElement = Header;
				if(headerElement != null)
				{
					return headerElement.Text;
				}
				return base.Text;
			}
		}
					
		///<summary>
		/// Gets the element that serves as the element used to toggle the item (usually a button)
		///</summary>
		public virtual FrameworkElement ToggleButton
		{
			get
			{
				return XamlControlHelper.FindElementByName(this, "ExpanderButton");
			}
		}
		///<summary>
		/// Gets the element that serves as the element used to select the item (usually a button)
		///</summary>
		public virtual FrameworkElement Header
		{
			get
			{
				return XamlControlHelper.FindElementByName(this, "Header");
			}
		}
		///<summary>
		/// The element that holds the items of the tree view
		///</summary>
		public virtual FrameworkElement ItemsPanel
		{
			get
			{
				FrameworkElement treeViewItemPresenter = XamlControlHelper.FindElementByName(this, "ItemsHost");
			
				if(treeViewItemPresenter != null)
				{
					if(treeViewItemPresenter.Children.Count == 0) return treeViewItemPresenter;
					
					return XamlControlHelper.FindElementByType(treeViewItemPresenter, "StackPanel");
				}
				
				return null;
			}
		}
					
		///<summary>
		/// Pointer to the actual items within the tree view item
		///</summary>
		public System.Collections.Generic.IList<global::ArtOfTest.WebAii.Controls.Xaml.ITreeViewItem> Items
		{
			get
			{
				// NOTE: The items collection is generated on demand and cached on the client.
				// After that, all API calls will use this cached version. To refresh, simply
				// clear the items list to & the API will regenerate the items on the first call.
				if(items == null)
				{
					FrameworkElement itemsPanel = ItemsPanel;
					if(itemsPanel == null)
					{
						throw new System.InvalidOperationException("Unable to find the element holding the tree view items! Please override the .ItemsPanel property.");
					} 
					
					items = new System.Collections.Generic.List<global::ArtOfTest.WebAii.Controls.Xaml.ITreeViewItem>();
					foreach(FrameworkElement child in itemsPanel.Children)
					{		
						if(child.XamlTagBase == "treeviewitem")
						{
							items.Add((global::ArtOfTest.WebAii.Controls.Xaml.ITreeViewItem)child.CastAs<global::ArtOfTest.WebAii.Silverlight.UI.TreeViewItem>());
						}
					}
				}
				return items;
			}
		}
					
		/// <summary>
		/// Toggles the expander button of the tree view item corresponding 
		/// to the tree node. If SimulateRealUser is true, the mouse click APIs will be used. Otherwise,
		/// an API on the item level will be used that expects the default  behavior to be supported on the
		/// control. In cases, in which the user customized the behavior and the default behavior is not supported.
		/// </summary>
		/// <param name="simulateRealUser"></param>
		public void Toggle(bool simulateRealUser)
		{
			if(simulateRealUser)
			{
				FrameworkElement toggleButton = this.ToggleButton;
				if(toggleButton == null)
				{
					throw new System.InvalidOperationException("Unable to find the toggle button to simulate click to expand/collapse the item. Please override .ToggleButton property for custom control template!");
				} 
			
				ScrollToVisible();
				toggleButton.User.Click();
				Refresh();
			}
			else
			{
				this.IsExpanded = !this.IsExpanded;		
			}
		}
					
		/// <summary>
		/// Selects (highlights) the tree view corresponding to the tree node. If SimulateRealUser is true, the mouse click APIs will be used. Otherwise,
		/// an API on the item level will be used that expects the default  behavior to be supported on the
		/// control. In cases, in which the user customized the behavior and the default behavior is not supported.
		/// </summary>
		/// <param name="simulateRealUser"></param>
		public void Select(bool simulateRealUser)
		{
			if(simulateRealUser)
			{
				FrameworkElement header = this.Header;
				if(header == null)
				{
					throw new System.InvalidOperationException("Unable to find the header button to simulate click to select item. Please override .HeaderButton property for custom control template!");
				} 
			
				ScrollToVisible();
				header.User.Click();
				Refresh();
			}
			else
			{
				this.IsSelected = true;		
			}
		}
					
		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);
			items = null;
		}
		
		#region Class Definition

		// IMPORTANT: If you modify the class definition here, make sure you also update the GetRealType() metadata.
		
		public TreeViewItem() : base(){}

		///<summary>
		///The automation member property that represents the corresponding managed
		///member: HasItems. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Boolean</returns>
		public bool HasItems {get{return (bool)GetProperty(HasItemsProperty);}set{SetProperty(HasItemsProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: IsExpanded. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Boolean</returns>
		public bool IsExpanded {get{return (bool)GetProperty(IsExpandedProperty);}set{SetProperty(IsExpandedProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: IsSelected. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Boolean</returns>
		public bool IsSelected {get{return (bool)GetProperty(IsSelectedProperty);}set{SetProperty(IsSelectedProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: IsSelectionActive. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Boolean</returns>
		public bool IsSelectionActive {get{return (bool)GetProperty(IsSelectionActiveProperty);}set{SetProperty(IsSelectionActiveProperty, value);}}
		/// <summary>
		/// Returns the real type on the server that this object 
		/// was generated for.
		/// </summary>
		/// <returns>String representation of the type</returns>
		public override string GetRealType()                
		{
			
			return "System.Windows.Controls.TreeViewItem, System.Windows.Controls, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}
		#endregion	

		#region Static fields
		
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: HasItems. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty HasItemsProperty = new AutomationProperty("HasItems", typeof(bool));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: IsExpanded. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty IsExpandedProperty = new AutomationProperty("IsExpanded", typeof(bool));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: IsSelected. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty IsSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: IsSelectionActive. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty IsSelectionActiveProperty = new AutomationProperty("IsSelectionActive", typeof(bool));	
		#endregion	
	}
}
