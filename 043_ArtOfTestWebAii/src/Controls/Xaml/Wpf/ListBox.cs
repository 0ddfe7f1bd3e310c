/*
 * Wraps a WPF ListBox and implements IListBox by locating the panel that holds the items and
 * collecting its listboxitem children. ItemsPanel finds that panel, and ListBoxItems builds the
 * item list from it on first read and caches it. AssignReference clears the cache so the next read
 * rebuilds the list against the new reference.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Automation.Peers;
using ArtOfTest.WebAii.Controls.Xaml;
using System.Windows.Documents;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class ListBox : Selector, IListBox
    {
		public static AutomationProperty SelectionModeProperty = new AutomationProperty("SelectionMode", typeof(SelectionMode));
		public static AutomationProperty ItemsProperty = new AutomationProperty("Items", typeof(ArtOfTest.WebAii.Silverlight.ItemCollection));
		
        #region Default Methods, Properites and Constructors...
		public ListBox() : base() {}
		public SelectionMode SelectionMode
		{
			get { return (SelectionMode)GetProperty(SelectionModeProperty); }
			set { SetProperty(SelectionModeProperty, value);}
		}
		public ArtOfTest.WebAii.Silverlight.ItemCollection Items
		{
			get { return (ArtOfTest.WebAii.Silverlight.ItemCollection)GetProperty(ItemsProperty); }
		}
		public override string GetRealType()
		{
			return "System.Windows.Controls.ListBox, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; 
		}
		#endregion
		#region IListBox Interface implementation...
		/// <summary>
		/// Tries the ScrollContentPresenter first, then a StackPanel beneath it. If that presenter
		/// exists, the result is whatever the StackPanel search returns, even null, with no
		/// fallback. Otherwise it uses the parent of the element Find.ByExpression returns for tag
		/// base listboxitem, and it returns null when both fail.
		/// </summary>
		public virtual FrameworkElement ItemsPanel
		{
			get
			{
				// Check for known structures for typical implementations
				var panel = XamlControlHelper.FindElementByName(this, "ScrollContentPresenter");
				if(panel != null) 
				{
					return XamlControlHelper.FindElementByType(panel, "StackPanel");
				}
				
				// Otherwise, check if we can use the list box items to determine it...
				var item = Find.ByExpression(new XamlFindExpression("XamlTagBase=listboxitem"));
				if(item != null)
				{
					return item.Parent();
				}
				
				// Couldn't guess the panel, user needs to override...
				return null;
			}
		}
		private System.Collections.Generic.List<IListBoxItem> _items = null;
		public System.Collections.Generic.List<IListBoxItem> ListBoxItems
		{
			get
			{
				// Built once and then reused; items added or removed later are not seen until
				// AssignReference resets the cache.
				if (_items == null)
				{
					var panel = ItemsPanel;
					if(panel == null)
					{
						throw new InvalidOperationException("Unable to find the items panel holding the list box items. Please override .ItemsPanel!");
					}
					
					_items = new System.Collections.Generic.List<IListBoxItem>();
					foreach(var item in panel.Children)
					{
						// Compares case-insensitively by lowering XamlTagBase, so other children
						// of the panel are skipped.
						if(item.XamlTagBase.ToLowerInvariant() == "listboxitem")
						{
							_items.Add((IListBoxItem)item.CastAs<ListBoxItem>());
						}
					}
				}
				return _items;
			}
		}
		#endregion
		#region Overridings...
		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);

            // Reset the saved items list...
			_items = null;
		}
		#endregion
    }
}
