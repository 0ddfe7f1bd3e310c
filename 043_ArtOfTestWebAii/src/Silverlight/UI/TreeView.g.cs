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
	/// An automation element that wraps a TreeView instance
	///</summary>
	public class TreeView : ItemsControl, global::ArtOfTest.WebAii.Controls.Xaml.ITreeView 
	{
			
		private System.Collections.Generic.IList<global::ArtOfTest.WebAii.Controls.Xaml.ITreeViewItem> rootItems;
		///<summary>
		/// The element that holds the items of the tree view
		///</summary>
		public virtual FrameworkElement ItemsPanel
		{
			get
			{
				FrameworkElement scrollContentPresenter = XamlControlHelper.FindElementByName(this, "ScrollContentPresenter");
	
				if(scrollContentPresenter != null)
				{
					// For some reason the .ItemsPanel doesn't work here. We have to manually get stackpanel element
					return XamlControlHelper.FindElementByType(scrollContentPresenter, "StackPanel");
				}
				else
				{
					// In other cases, like "Simple" example, we can't find the itemsPanel based on "ScrollContentPresenter" (this SCP
					// is not in the Visual tree by default but only after clicking on checkbox).
					// For those cases, we locate an element and .Parent()
					FrameworkElement treeAreaElementStackPanel = Find.ByExpression<FrameworkElement>(new XamlFindExpression("XamlTagBase=treeviewitem"));
					if(treeAreaElementStackPanel != null)
					{
						return treeAreaElementStackPanel.Parent();
					}
				}
				return null;
			}
		}
					
		///<summary>
		/// Pointer to the actual root items of the tree
		///</summary>
		public System.Collections.Generic.IList<global::ArtOfTest.WebAii.Controls.Xaml.ITreeViewItem> RootItems
		{
			get
			{
				// NOTE: The items collection is generated on demand and cached on the client.
				// After that, all API calls will use this cached version. To refresh, simply
				// clear the rootItems list to & the API will regenerate the items on the first call.
				if(rootItems == null)
				{
					FrameworkElement itemsPanel = ItemsPanel;
					if(itemsPanel == null)
					{
						throw new System.InvalidOperationException("Unable to find the items panel holding the tree view items. Please override .ItemsPanel!");
					} 
					
					rootItems = new System.Collections.Generic.List<global::ArtOfTest.WebAii.Controls.Xaml.ITreeViewItem>();
					foreach(FrameworkElement child in itemsPanel.Children)
					{		
						if(child.XamlTagBase == "treeviewitem")
						{
							rootItems.Add((global::ArtOfTest.WebAii.Controls.Xaml.ITreeViewItem)child.CastAs<global::ArtOfTest.WebAii.Silverlight.UI.TreeViewItem>());
						}
					}
				}
				return rootItems;
			}
		}
					
		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);
			rootItems = null;
		}
		
		#region Class Definition

		// IMPORTANT: If you modify the class definition here, make sure you also update the GetRealType() metadata.
		
		public TreeView() : base(){}

		///<summary>
		///The automation member property that represents the corresponding managed
		///member: SelectedValuePath. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.String</returns>
		public string SelectedValuePath {get{return (string)GetProperty(SelectedValuePathProperty);}set{SetProperty(SelectedValuePathProperty, value);}}
		/// <summary>
		/// Returns the real type on the server that this object 
		/// was generated for.
		/// </summary>
		/// <returns>String representation of the type</returns>
		public override string GetRealType()                
		{
			
			return "System.Windows.Controls.TreeView, System.Windows.Controls, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}
		#endregion	

		#region Static fields
		
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: SelectedValuePath. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty SelectedValuePathProperty = new AutomationProperty("SelectedValuePath", typeof(string));	
		#endregion	
	}
}
