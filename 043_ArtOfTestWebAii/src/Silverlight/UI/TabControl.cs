using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
using System;
using System.Collections.Generic;
using System.Linq;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.TabControl.
	/// </summary>
	public class TabControl : ItemsControl , ITabControl
	{

		#region constructor & members
	
		public TabControl()
		{

		}

		public static AutomationProperty SelectedIndexProperty = new AutomationProperty("SelectedIndex", typeof(int));

		/// <summary>
		/// Gets or sets a value indicating the SelectedIndex of the element.
		/// </summary> 
		public int SelectedIndex
		{
			get { return (int)this.GetProperty(SelectedIndexProperty); }
			set { this.SetProperty(SelectedIndexProperty, value); }
		}


		public static AutomationProperty TabStripPlacementProperty = new AutomationProperty("TabStripPlacement", typeof(Dock));

		/// <summary>
		/// Gets or sets a value indicating the TabStripPlacement of the element.
		/// </summary> 
		public Dock TabStripPlacement
		{
			get { return (Dock)this.GetProperty(TabStripPlacementProperty); }
			set { this.SetProperty(TabStripPlacementProperty, value); }
		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			return "System.Windows.Controls.TabControl, System.Windows.Controls, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";	
		}

		#endregion

		#region ITabControl Members
		
		public virtual FrameworkElement TabItemContainer
		{
			// The container is found by type name, so a template using another panel type needs
			// this property overridden, as the exception text says.
			get { return XamlControlHelper.FindElementByType(this, "TabPanel"); }
		}

		/// <summary>
		/// The tab list is cached after the first read and cleared only when the reference is
		/// reassigned, so tabs added later are not seen until then.
		/// </summary>
		IList<TabItem> items;
		
		public IList<TabItem> TabItems
		{
			get
			{
				if (items == null)
				{
					items = new List<TabItem>();
					FrameworkElement container = this.TabItemContainer;
					if (container != null)
					{
						// Only the container's direct children are taken, each cast as a TabItem
						// in visual order.
						foreach (FrameworkElement child in container.Children)
						{
							items.Add(child.CastAs<TabItem>());
						}
					}
					else
					{
						// Thrown only on first access when no container exists; the list stays set
						// but empty, so the next read returns that empty list.
						throw new ArgumentException("Unable to find the tab item container. For custom TabControl temlpate please override the .TabItemContainer property.");
					}

				}
				return items;
			}
		}
		#endregion
		
		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);
			// The cache is cleared after the new reference is set, so the next TabItems read
			// rebuilds it from the new control.
			items = null;
		}

		public void SelectTab(string headerText)
		{
			// A null header text does nothing and throws nothing.
			if (headerText != null)
			{
				// Matching is exact and case-sensitive; a tab with a null Header would throw here,
				// since Equals is called on it.
				IEnumerable<TabItem> query = TabItems.Where(item => (item.Header.Equals(headerText)));
				if (query.Count() > 0)
				{
					// With duplicate header texts the first tab in the container wins.
					TabItem match = query.First();
					if (!match.IsSelected)
					{
						// Selection is set through the position of the matching item in the
						// container's visual order.
						SelectedIndex = TabItems.IndexOf(match);
					}
				}
				else
				{
					// Thrown only when no tab has exactly this header text.
					throw new ArgumentException("Unable to find tab item with header text '" + headerText + "'!");
				}
			}
		}
	}
}
