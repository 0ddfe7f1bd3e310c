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
	/// An automation element that wraps a ListBox instance
	///</summary>
	public class ListBox : Selector, global::ArtOfTest.WebAii.Controls.Xaml.IListBox 
	{
			
		private System.Collections.Generic.List<global::ArtOfTest.WebAii.Controls.Xaml.IListBoxItem> _items;
		///<summary>
		/// The element that holds the items of the list box
		///</summary>
		public virtual FrameworkElement ItemsPanel
		{
			get
			{
				FrameworkElement scrollContentPresenter = XamlControlHelper.FindElementByName(this, "ScrollContentPresenter");
				if(scrollContentPresenter != null)
				{
					return XamlControlHelper.FindElementByType(scrollContentPresenter, "StackPanel");
				}
				else
				{
					//fall back
					FrameworkElement item = Find.ByExpression<FrameworkElement>(new XamlFindExpression("XamlTagBase=listboxitem"));
					if(item != null)
					{
						return item.Parent();
					}
				}
				return null;
			}
		}
					
		///<summary>
		/// Pointer to the actual list box items
		///</summary>
		public System.Collections.Generic.List<global::ArtOfTest.WebAii.Controls.Xaml.IListBoxItem> ListBoxItems
		{
			get
			{
				if(_items == null)
				{
					FrameworkElement itemsPanel = ItemsPanel;
					if(itemsPanel == null)
					{
						throw new System.InvalidOperationException("Unable to find the items panel holding the list box items. Please override .ItemsPanel!");
					} 
					
					_items = new System.Collections.Generic.List<global::ArtOfTest.WebAii.Controls.Xaml.IListBoxItem>();
					foreach(FrameworkElement child in itemsPanel.Children)
					{		
						if(child.XamlTagBase.ToLowerInvariant() == "listboxitem")
						{
							_items.Add((global::ArtOfTest.WebAii.Controls.Xaml.IListBoxItem)child.CastAs<global::ArtOfTest.WebAii.Silverlight.UI.ListBoxItem>());
						}
					}
				}
				return _items;
			}
		}
					
		/// <summary>
		/// Framework use only. Called to implement re-attaching to an already existing object
		/// </summary>
		/// <param name="reference">
		/// AutomationReference			
		/// </param>
		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);
			_items = null;
		}
		
		#region Class Definition

		// IMPORTANT: If you modify the class definition here, make sure you also update the GetRealType() metadata.
		
		public ListBox() : base(){}

		///<summary>
		///The automation member property that represents the corresponding managed
		///member: SelectionMode. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type SelectionMode</returns>
		public SelectionMode SelectionMode {get{return (SelectionMode)GetProperty(SelectionModeProperty);}set{SetProperty(SelectionModeProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: Items. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type ItemCollection</returns>
		public ItemCollection Items {get{return (ItemCollection)GetProperty(ItemsProperty);}}
		/// <summary>
		/// Returns the real type on the server that this object 
		/// was generated for.
		/// </summary>
		/// <returns>String representation of the type</returns>
		public override string GetRealType()                
		{
			
			return "System.Windows.Controls.ListBox, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
		}
		#endregion	

		#region Static fields
		
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: SelectionMode. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty SelectionModeProperty = new AutomationProperty("SelectionMode", typeof(SelectionMode));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: Items. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty ItemsProperty = new AutomationProperty("Items", typeof(ItemCollection));	
		#endregion	
	}
}
