/*
 * Wrapper classes that give tests typed access to the properties of controls inside a running
 * Silverlight application. Each class extends another wrapper and declares static
 * AutomationProperty descriptors that pair a property name with its value type. Its typed
 * properties route through GetProperty and SetProperty, casting the returned object to that type,
 * and it overrides GetRealType with the assembly-qualified name of the control type it stands for.
 * ComboBox and AutoCompleteBox add selection actions that either click a located item or set a
 * selection property directly, as the simulateRealUser flag decides. ComboBox caches its item list
 * until AssignReference clears it, and ComboBoxItem and ComboBox both bridge between a control and
 * the popup tree holding its items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using ArtOfTest.WebAii.Controls.Xaml;
using System.Windows.Automation.Provider;
using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
using ArtOfTest.WebAii.Xaml;

namespace ArtOfTest.WebAii.Silverlight.UI
{
#region Controls

/// <summary>
/// Adds nothing to the Button wrapper except the control type it reports, so Button behaviour
/// applies unchanged.
/// </summary>
public class CalendarDayButton : global::ArtOfTest.WebAii.Silverlight.UI.Button, global::ArtOfTest.WebAii.Controls.Xaml.ICalendarDayButton
{
	public CalendarDayButton() : base(){}


	public override string GetRealType()
	{
		// The name differs from the ComboBox ones in assembly and key token, because these
		// calendar primitives live in System.Windows.Controls rather than System.Windows.
		return "System.Windows.Controls.Primitives.CalendarDayButton, System.Windows.Controls, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
	}
}

/// <summary>
/// Like CalendarDayButton, only the reported real type distinguishes it from Button.
/// </summary>
public class CalendarButton : global::ArtOfTest.WebAii.Silverlight.UI.Button, global::ArtOfTest.WebAii.Controls.Xaml.ICalendarButton
{
	public CalendarButton() : base()
	{	
		
	}



	public override string GetRealType()
	{
		return "System.Windows.Controls.Primitives.CalendarButton, System.Windows.Controls, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
	}
}

/// <summary>
/// Wraps a combo box whose items may sit under the control itself or in a separate popup visual
/// tree; selection helpers find items in either place before acting.
/// </summary>
public class ComboBox : global::ArtOfTest.WebAii.Silverlight.UI.Selector, global::ArtOfTest.WebAii.Controls.Xaml.IComboBox
{
	/// <summary>
	/// Getters below cast GetProperty's object result to the type given here, so the two must stay
	/// in step (bool for IsDropDownOpen, double for MaxDropDownHeight).
	/// </summary>
	public static AutomationProperty IsDropDownOpenProperty = new AutomationProperty("IsDropDownOpen", typeof(bool));
	public static AutomationProperty MaxDropDownHeightProperty = new AutomationProperty("MaxDropDownHeight", typeof(double));
	/// <summary>
	/// Null means not yet looked up. Once filled, even with an empty list, Items returns it without
	/// searching again until AssignReference resets it.
	/// </summary>
	private IList<ComboBoxItem> _items;
	public ComboBox() : base(){}

	/// <summary>
	/// Virtual so a custom control template can supply its own drop-down element; the default asks
	/// XamlControlHelper for an element of type "Popup" under this control.
	/// </summary>
	public virtual FrameworkElement ItemsPopup
	{
		get
		{
			return XamlControlHelper.FindElementByType(this, "Popup");
		}
	}

	/// <summary>
	/// Searches this control's own tree first and only falls back to the popup trees when that
	/// finds no ComboBoxItem; the result of whichever search ran is cached in _items.
	/// </summary>
	public IList<ComboBoxItem> Items
	{
		get
		{
			if(_items == null)
			{
				_items = Find.AllByType<ComboBoxItem>();
				if(_items.Count == 0)
				{
					var popup = ItemsPopup;
					// Drop-down items can live in an application-level popup tree rather than
					// under the combo box; the popup whose visual tree root has the same Uid as
					// ItemsPopup is taken as this control's drop-down.
					var popupHost = ((SilverlightApp)Application).Popups.FirstOrDefault(p => p.VisualTree.Root.Uid == popup.Uid);
					if(popupHost != null)
					{
						_items = popupHost.VisualTree.Find.AllByType<ComboBoxItem>();
					}
				}
			}
			return _items;
		}
	}

	/// <summary>
	/// Rebinding the wrapper to a new reference makes the cached items stale, so they are dropped
	/// after the base call and rebuilt on the next Items read.
	/// </summary>
	public override void AssignReference(AutomationReference reference)
	{
		base.AssignReference(reference);
		_items = null;
	}

	/// <summary>
	/// The drop-down opens into popup trees, so the application's visual trees are refreshed first
	/// and then this element, letting later item lookups see the open list.
	/// </summary>
	public void OpenDropDown(bool simulateRealUser)
	{
		XamlControlHelper.OpenComboBoxDropDown(this, simulateRealUser);
		Application.RefreshVisualTrees();
		Refresh();
	}

	/// <summary>
	/// Index is zero-based. The simulated path clicks the item like a user would; the other path
	/// writes SelectedIndex, and only the simulated path compares index with the item count.
	/// </summary>
	public void SelectItemByIndex(bool simulateRealUser, int index)
	{
		RefreshItemsForSelection();
		if(simulateRealUser)
		{
			// With 3 cached items, index 5 triggers a tree refresh before the recount below, while
			// index 3 skips the refresh and goes straight to the range check.
			if(Items.Count < index)
			{
				Application.RefreshVisualTrees();
			}
			var items = Items;
			int count = items.Count;
			// Example: with 3 items the valid indexes are 0 to 2; index 3 throws and the message
			// reports 3 items found.
			if(count <= index)
			{
				throw new ArgumentException(string.Format("Unable to locate an item by index '{0}'. Found '{1}' ComboBox items.", index, count));
			}
			// Scrolling first puts the item on screen so the simulated click lands on it.
			items[index].ScrollToVisible();
			items[index].User.Click();
		}
		else
		{
			SelectedIndex = index;
		}
	}

	/// <summary>
	/// IsDropDownOpen is read live from the control, so the drop-down is opened only when it is
	/// closed and the caller asked for it.
	/// </summary>
	public void SelectItemByIndex(bool simulateRealUser, int index, bool openDropDownBeforeSelection)
	{
		if(!IsDropDownOpen && openDropDownBeforeSelection)
		{
			OpenDropDown(simulateRealUser);
		}
		SelectItemByIndex(simulateRealUser, index);
	}

	/// <summary>
	/// Finds the item by its visible text inside the drop-down, walks up to the containing
	/// ComboBoxItem, then clicks it or marks it selected. Both failures throw ArgumentException.
	/// </summary>
	public void SelectItemByText(bool simulateRealUser, string text)
	{
		RefreshItemsForSelection();
		// The current find strategy is saved so the finally block can restore it even when a
		// lookup fails and throws.
		var originalStrategy = Find.Strategy;
		try
		{
			// Under this strategy a failed lookup yields null instead of some other outcome, which
			// is what the null check below relies on.
			Find.Strategy = FindStrategy.WhenNotVisibleReturnNull;
			var textElement = ItemsPopup.Find.ByTextContent(text);
			if(textElement == null)
			{
				throw new ArgumentException(string.Format("Unable to locate an item by text '{0}'!", text));
			}
			// The text match may be an element inside the item's template, so the search goes up
			// through its parents to the enclosing ComboBoxItem.
			var item = textElement.Parent<ComboBoxItem>();
			if(item == null)
			{
				throw new ArgumentException(string.Format("Unable to locate a ComboBox item by text '{0}'! Please make sure the special symbols are handled correctly (check ArtOfTest.Common.FindSpecialChars enum).", text));
			}
			if(simulateRealUser)
			{
				// EnsureClickable precedes the click so the simulated user reaches the item; the
				// non-simulated branch sets IsSelected instead.
				item.EnsureClickable();
				item.User.Click();
			}
			else
			{
				item.IsSelected = true;
			}
		}
		finally
		{
			Find.Strategy = originalStrategy;
		}
	}

	/// <summary>
	/// Same open-then-select step as the index overload, delegating to the two-argument text
	/// search.
	/// </summary>
	public void SelectItemByText(bool simulateRealUser, string text, bool openDropDownBeforeSelection)
	{
		if(!IsDropDownOpen && openDropDownBeforeSelection)
		{
			OpenDropDown(simulateRealUser);
		}
		SelectItemByText(simulateRealUser, text);
	}

	/// <summary>
	/// Reading Items fills the cache on first use; when nothing was found this element is refreshed
	/// before the caller proceeds.
	/// </summary>
	private void RefreshItemsForSelection()
	{
		if(Items.Count == 0)
		{
			Refresh();
		}
	}

	/// <summary>
	/// Read by both selection overloads to decide whether to open the drop-down first.
	/// </summary>
	public bool IsDropDownOpen
	{
		get
		{			
			return (bool)GetProperty(IsDropDownOpenProperty);
		}
		set
		{	
			SetProperty(IsDropDownOpenProperty, value);
    
		}
	}
	public double MaxDropDownHeight
	{
		get
		{			
			return (double)GetProperty(MaxDropDownHeightProperty);
		}
		set
		{	
			SetProperty(MaxDropDownHeightProperty, value);
    
		}
	}


	public override string GetRealType()
	{
		return "System.Windows.Controls.ComboBox, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
	}
}

/// <summary>
/// Wraps one entry of a combo box and can find its owning combo box even when the entry sits in a
/// detached popup tree.
/// </summary>
public class ComboBoxItem : global::ArtOfTest.WebAii.Silverlight.UI.ListBoxItem, global::ArtOfTest.WebAii.Controls.Xaml.IComboBoxItem
{
	public ComboBoxItem() : base(){}

	/// <summary>
	/// Simply exposes the inherited Text value under the item-oriented name.
	/// </summary>
	public string ItemText
	{
		get
		{
			return Text;
		}
	}

	/// <summary>
	/// Returns null when neither the item's own ancestors nor a matching application popup lead to
	/// a ComboBox.
	/// </summary>
	public global::ArtOfTest.WebAii.Controls.Xaml.IComboBox ParentComboBox
	{
		get
		{
			ComboBox comboBox = this.Parent<ComboBox>();
			if(comboBox == null)
			{
				// No ComboBox above the item means it lives in a popup tree, so the route to the
				// owner goes through the enclosing Popup.
				Popup parentPopup = this.Parent<Popup>();
				if(parentPopup != null)
				{
					// The Popup reached from the item is matched by Uid against the application's
					// Popup elements, and the owning ComboBox is then sought above that match.
					Popup popup = ((SilverlightApp)Application).Find.AllByType<Popup>().Where(p => p.Uid == parentPopup.Uid).FirstOrDefault();
					if(popup != null)
					{
						comboBox = popup.Parent<ComboBox>();
					}
				}
			}
			return comboBox;
		}
	}
  
	public override string GetRealType()
	{
		return "System.Windows.Controls.ComboBoxItem, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
	}
}

/// <summary>
/// Adds a single untyped Content property on top of the Control wrapper.
/// </summary>
public class ContentControl : global::ArtOfTest.WebAii.Silverlight.UI.Control, global::ArtOfTest.WebAii.Controls.Xaml.IContentControl
{
	public static AutomationProperty ContentProperty = new AutomationProperty("Content", typeof(object));
	public ContentControl() : base(){}

	
	/// <summary>
	/// Content keeps GetProperty's object result uncast, so callers receive whatever value the
	/// property reports.
	/// </summary>
	public object Content
	{
		get
		{			
			return GetProperty(ContentProperty);
		}
		set
		{	
			SetProperty(ContentProperty, value);
    
		}
	}

	public override string GetRealType()
	{
		return "System.Windows.Controls.ContentControl, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
	}
}

/// <summary>
/// Base wrapper for most controls here, carrying the common layout, border, font, focus and enabled
/// properties.
/// </summary>
public class Control : global::ArtOfTest.WebAii.Controls.Xaml.Silverlight.SilverlightTestElement, global::ArtOfTest.WebAii.Controls.Xaml.IControl
{
	/// <summary>
	/// The bounds of an unbounded range, which the wrappers' RangeMetaData attributes name.
	/// </summary>
	public const int MinValue = int.MinValue;
	public const int MaxValue = int.MaxValue;
	/// <summary>
	/// The four font properties are declared as string; their getters below convert that string
	/// into the matching Silverlight font type.
	/// </summary>
	public static AutomationProperty IsTabStopProperty = new AutomationProperty("IsTabStop", typeof(bool));
	public static AutomationProperty TabIndexProperty = new AutomationProperty("TabIndex", typeof(int));
	public static AutomationProperty TabNavigationProperty = new AutomationProperty("TabNavigation", typeof(KeyboardNavigationMode));
	public static AutomationProperty PaddingProperty = new AutomationProperty("Padding", typeof(Thickness));
	public static AutomationProperty HorizontalContentAlignmentProperty = new AutomationProperty("HorizontalContentAlignment", typeof(HorizontalAlignment));
	public static AutomationProperty VerticalContentAlignmentProperty = new AutomationProperty("VerticalContentAlignment", typeof(VerticalAlignment));
	public static AutomationProperty BackgroundProperty = new AutomationProperty("Background", typeof(Brush));
	public static AutomationProperty BorderBrushProperty = new AutomationProperty("BorderBrush", typeof(Brush));
	public static AutomationProperty BorderThicknessProperty = new AutomationProperty("BorderThickness", typeof(Thickness));
	public static AutomationProperty FontSizeProperty = new AutomationProperty("FontSize", typeof(double));
	public static AutomationProperty ForegroundProperty = new AutomationProperty("Foreground", typeof(Brush));
	public static AutomationProperty IsEnabledProperty = new AutomationProperty("IsEnabled", typeof(bool));
	public static AutomationProperty FontFamilyProperty = new AutomationProperty("FontFamily", typeof(string));
	public static AutomationProperty FontStretchProperty = new AutomationProperty("FontStretch", typeof(string));
	public static AutomationProperty FontStyleProperty = new AutomationProperty("FontStyle", typeof(string));
	public static AutomationProperty FontWeightProperty = new AutomationProperty("FontWeight", typeof(string));
	public Control() : base(){}

	/// <summary>
	/// Each read-write property in this class follows one pattern: the getter casts GetProperty's
	/// result to its declared type and the setter passes the value to SetProperty with the same
	/// descriptor.
	/// </summary>
	public bool IsTabStop
	{
		get
		{			
			return (bool)GetProperty(IsTabStopProperty);
		}
		set
		{	
			SetProperty(IsTabStopProperty, value);
    
		}
	}
	public int TabIndex
	{
		get
		{			
			return (int)GetProperty(TabIndexProperty);
		}
		set
		{	
			SetProperty(TabIndexProperty, value);
    
		}
	}
	public KeyboardNavigationMode TabNavigation
	{
		get
		{			
			return (KeyboardNavigationMode)GetProperty(TabNavigationProperty);
		}
		set
		{	
			SetProperty(TabNavigationProperty, value);
    
		}
	}
	public Thickness Padding
	{
		get
		{			
			return (Thickness)GetProperty(PaddingProperty);
		}
		set
		{	
			SetProperty(PaddingProperty, value);
    
		}
	}
	public HorizontalAlignment HorizontalContentAlignment
	{
		get
		{			
			return (HorizontalAlignment)GetProperty(HorizontalContentAlignmentProperty);
		}
		set
		{	
			SetProperty(HorizontalContentAlignmentProperty, value);
    
		}
	}
	public VerticalAlignment VerticalContentAlignment
	{
		get
		{			
			return (VerticalAlignment)GetProperty(VerticalContentAlignmentProperty);
		}
		set
		{	
			SetProperty(VerticalContentAlignmentProperty, value);
    
		}
	}
	public Brush Background
	{
		get
		{			
			return (Brush)GetProperty(BackgroundProperty);
		}
		set
		{	
			SetProperty(BackgroundProperty, value);
    
		}
	}
	public Brush BorderBrush
	{
		get
		{			
			return (Brush)GetProperty(BorderBrushProperty);
		}
		set
		{	
			SetProperty(BorderBrushProperty, value);
    
		}
	}
	public Thickness BorderThickness
	{
		get
		{			
			return (Thickness)GetProperty(BorderThicknessProperty);
		}
		set
		{	
			SetProperty(BorderThicknessProperty, value);
    
		}
	}
	public double FontSize
	{
		get
		{			
			return (double)GetProperty(FontSizeProperty);
		}
		set
		{	
			SetProperty(FontSizeProperty, value);
    
		}
	}
	public Brush Foreground
	{
		get
		{			
			return (Brush)GetProperty(ForegroundProperty);
		}
		set
		{	
			SetProperty(ForegroundProperty, value);
    
		}
	}
	public bool IsEnabled
	{
		get
		{			
			return (bool)GetProperty(IsEnabledProperty);
		}
		set
		{	
			SetProperty(IsEnabledProperty, value);
    
		}
	}


	/// <summary>
	/// Read-only: the reported string becomes the source name of a new FontFamily on every read,
	/// and no setter exists for writing the family back.
	/// </summary>
	public System.Windows.Media.FontFamily FontFamily
	{
		get
		{
			return new System.Windows.Media.FontFamily((string)GetProperty(FontFamilyProperty));
		}
	}
	/// <summary>
	/// FontStretch, FontStyle and FontWeight are read-only; each getter parses the reported string
	/// with the matching Silverlight type converter.
	/// </summary>
	public System.Windows.FontStretch FontStretch
	{
		get
		{
			return (System.Windows.FontStretch)(new System.Windows.FontStretchConverter().ConvertFrom(GetProperty(FontStretchProperty)));
		}
	}
	public System.Windows.FontStyle FontStyle
	{
		get
		{
			return (System.Windows.FontStyle)(new System.Windows.FontStyleConverter().ConvertFrom(GetProperty(FontStyleProperty)));
		}
	}
	public System.Windows.FontWeight FontWeight
	{
		get
		{
			return (System.Windows.FontWeight)(new System.Windows.FontWeightConverter().ConvertFrom(GetProperty(FontWeightProperty)));
		}
	}

	public override string GetRealType()
	{
		return "System.Windows.Controls.Control, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
	}
}

/// <summary>
/// Adds the click mode and the focus, hover and pressed flags shared by button-like wrappers such
/// as HyperlinkButton.
/// </summary>
public class ButtonBase : global::ArtOfTest.WebAii.Silverlight.UI.ContentControl, global::ArtOfTest.WebAii.Controls.Xaml.IButtonBase
{
	public static AutomationProperty ClickModeProperty = new AutomationProperty("ClickMode", typeof(ClickMode));
	public static AutomationProperty IsFocusedProperty = new AutomationProperty("IsFocused", typeof(bool));
	public static AutomationProperty IsMouseOverProperty = new AutomationProperty("IsMouseOver", typeof(bool));
	public static AutomationProperty IsPressedProperty = new AutomationProperty("IsPressed", typeof(bool));
	public ButtonBase() : base(){}
	

	public ClickMode ClickMode
	{
		get
		{			
			return (ClickMode)GetProperty(ClickModeProperty);
		}
		set
		{	
			SetProperty(ClickModeProperty, value);
    
		}
	}
	public bool IsFocused
	{
		get
		{			
			return (bool)GetProperty(IsFocusedProperty);
		}
		set
		{	
			SetProperty(IsFocusedProperty, value);
    
		}
	}
	public bool IsMouseOver
	{
		get
		{			
			return (bool)GetProperty(IsMouseOverProperty);
		}
		set
		{	
			SetProperty(IsMouseOverProperty, value);
    
		}
	}
	public bool IsPressed
	{
		get
		{			
			return (bool)GetProperty(IsPressedProperty);
		}
		set
		{	
			SetProperty(IsPressedProperty, value);
    
		}
	}


	public override string GetRealType()
	{
		return "System.Windows.Controls.Primitives.ButtonBase, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
	}
}

/// <summary>
/// Wraps an auto-complete box: text entry goes through the inner text box when simulating a user,
/// and selection goes through the inner list box, located by template part names.
/// </summary>
public class AutoCompleteBox : global::ArtOfTest.WebAii.Silverlight.UI.Control, global::ArtOfTest.WebAii.Controls.Xaml.IAutoCompleteBox
{
	public static AutomationProperty MinimumPrefixLengthProperty = new AutomationProperty("MinimumPrefixLength", typeof(int));
	public static AutomationProperty MinimumPopulateDelayProperty = new AutomationProperty("MinimumPopulateDelay", typeof(int));
	public static AutomationProperty IsTextCompletionEnabledProperty = new AutomationProperty("IsTextCompletionEnabled", typeof(bool));
	public static AutomationProperty MaxDropDownHeightProperty = new AutomationProperty("MaxDropDownHeight", typeof(double));
	public static AutomationProperty IsDropDownOpenProperty = new AutomationProperty("IsDropDownOpen", typeof(bool));
	public static AutomationProperty TextProperty = new AutomationProperty("Text", typeof(string));
	public static AutomationProperty SearchTextProperty = new AutomationProperty("SearchText", typeof(string));
	public static AutomationProperty FilterModeProperty = new AutomationProperty("FilterMode", typeof(AutoCompleteFilterMode));
	public AutoCompleteBox() : base(){}
	
	/// <summary>
	/// Returns null when no part named "Text" is found; SetText turns that null into an exception
	/// asking for an override, hence virtual.
	/// </summary>
	public virtual ArtOfTest.WebAii.Silverlight.UI.TextBox TextBox
	{
		get
		{
			var textBoxElement = XamlControlHelper.FindElementByName(this, "Text");
			if(textBoxElement != null)
			{
				return textBoxElement.CastAs<ArtOfTest.WebAii.Silverlight.UI.TextBox>();
			}
			return null;
		}
	}
	/// <summary>
	/// Looks for the part named "Selector" and exposes it as IListBox; CheckSelector later needs it
	/// to be the concrete ListBox wrapper.
	/// </summary>
	public virtual global::ArtOfTest.WebAii.Controls.Xaml.IListBox Selector
	{
		get
		{
			var listBox = XamlControlHelper.FindElementByName(this, "Selector");
			if(listBox != null)
			{
				return listBox.CastAs<ArtOfTest.WebAii.Silverlight.UI.ListBox>();
			}
			return null;
		}
	}
	
	/// <summary>
	/// keyPressTime and keyHoldTime only matter on the simulated path, which types into the inner
	/// text box; otherwise the Text property is written directly.
	/// </summary>
	public void SetText(bool simulateRealUser, string text, int keyPressTime, int keyHoldTime)
	{
		if(simulateRealUser)
		{
			var textbox = TextBox;
			if(textbox == null)
			{
				throw new InvalidOperationException("Unable to find the TextBox to type into. Please override .TextBox property for custom control template!");
			}
			XamlControlHelper.SetText(textbox, simulateRealUser, text, keyPressTime, keyHoldTime, false, true);
		}
		else
		{
			Text = text;
		}
	}
	/// <summary>
	/// Invokes the ListBox selector to select the item with the spcified text
	/// </summary>
	/// <param name="simulateRealUser">whether to simulate real user or use Silverlight API</param>
	/// <param name="itemText">The list item text that should be selected</param>
	public void Select(bool simulateRealUser, string itemText)
	{
		// Takes a snapshot of the list items after the selector has settled, then searches it by
		// exact text.
		var selector = CheckSelector();
		var items = selector.Find.AllByType<ListBoxItem>().ToList();
		int foundMatchIndex = -1;
		ListBoxItem foundItem = null;
		// Linear search with an exact, case-sensitive string comparison where the first match
		// wins; for items "A", "B", "A" and text "A" the index found is 0.
		for(int i = 0; i < items.Count; i++)
		{
			if(items[i].Text == itemText)
			{
				foundMatchIndex = i;
				foundItem = items[i];
				break;
			}
		}
		if(foundItem == null)
		{
			throw new ArgumentException(string.Format("Unable to find selector item with text '{0}'!", itemText));
		}
		// After a simulated click this wrapper is refreshed so its properties reflect the change;
		// the other path sets SelectedIndex to the position found in the snapshot.
		if(simulateRealUser)
		{
			foundItem.User.Click();
			this.Refresh();
		}
		else
		{
			selector.SelectedIndex = foundMatchIndex;
		}
	}
	
	/// <summary>
	/// Invokes the ListBox selector to select the item by index
	/// </summary>
	/// <param name="simulateRealUser">whether to simulate real user or use Silverlight API</param>
	/// <param name="itemIndex">The list item index that should be selected</param>
	public void Select(bool simulateRealUser, int itemIndex)
	{
		
		// Same settle-and-snapshot step as the text overload, then selection by position.
		var selector = CheckSelector();
		var items = selector.Find.AllByType<ListBoxItem>().ToList();
		// Only the upper bound is tested: with 4 items, index 4 throws here, and a negative index
		// passes this check and, on the simulated path, makes the List indexer throw
		// ArgumentOutOfRangeException.
		if(itemIndex >= items.Count)
		{
			throw new ArgumentException(string.Format("Unable to find selector item with index '{0}', found {1} items!", itemIndex, items.Count));
		}
		if(simulateRealUser)
		{
			items[itemIndex].User.Click();
			this.Refresh();
		}
		else
		{
			selector.SelectedIndex = itemIndex;
		}
	}
	
	/// <summary>
	/// Shared by both Select overloads: an absent selector, or one not cast to the ListBox wrapper,
	/// throws InvalidOperationException. Otherwise it waits for the list to stop moving and
	/// refreshes it before returning.
	/// </summary>
	private ArtOfTest.WebAii.Silverlight.UI.ListBox CheckSelector()
	{
		var listBox = Selector as ArtOfTest.WebAii.Silverlight.UI.ListBox;
		if(listBox == null)
		{
			throw new InvalidOperationException("Unable to find the ListBox selector. Please override .Selector property for custom control template!");
		}
		listBox.Wait.ForNoMotion(100);
		listBox.Refresh();
		return listBox;
	}
		
	
	
	public int MinimumPrefixLength
	{
		get
		{			
			return (int)GetProperty(MinimumPrefixLengthProperty);
		}
		set
		{	
			SetProperty(MinimumPrefixLengthProperty, value);
    
		}
	}
	public int MinimumPopulateDelay
	{
		get
		{			
			return (int)GetProperty(MinimumPopulateDelayProperty);
		}
		set
		{	
			SetProperty(MinimumPopulateDelayProperty, value);
    
		}
	}
	public bool IsTextCompletionEnabled
	{
		get
		{			
			return (bool)GetProperty(IsTextCompletionEnabledProperty);
		}
		set
		{	
			SetProperty(IsTextCompletionEnabledProperty, value);
    
		}
	}
	public double MaxDropDownHeight
	{
		get
		{			
			return (double)GetProperty(MaxDropDownHeightProperty);
		}
		set
		{	
			SetProperty(MaxDropDownHeightProperty, value);
    
		}
	}
	public bool IsDropDownOpen
	{
		get
		{			
			return (bool)GetProperty(IsDropDownOpenProperty);
		}
		set
		{	
			SetProperty(IsDropDownOpenProperty, value);
    
		}
	}
	public string Text
	{
		get
		{			
			return (string)GetProperty(TextProperty);
		}
		set
		{	
			SetProperty(TextProperty, value);
    
		}
	}
	public string SearchText
	{
		get
		{			
			return (string)GetProperty(SearchTextProperty);
		}
		set
		{	
			SetProperty(SearchTextProperty, value);
    
		}
	}
	public AutoCompleteFilterMode FilterMode
	{
		get
		{			
			return (AutoCompleteFilterMode)GetProperty(FilterModeProperty);
		}
		set
		{	
			SetProperty(FilterModeProperty, value);
    
		}
	}


	public override string GetRealType()
	{
		return "System.Windows.Controls.AutoCompleteBox, System.Windows.Controls.Input, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
	}
}

/// <summary>
/// Exposes polygon vertices and fill rule; apart from its reported type it matches the Polyline
/// wrapper.
/// </summary>
public class Polygon : global::ArtOfTest.WebAii.Silverlight.UI.Shape
{
	public static AutomationProperty PointsProperty = new AutomationProperty("Points", typeof(List<Point>));
	public static AutomationProperty FillRuleProperty = new AutomationProperty("FillRule", typeof(FillRule));
	public Polygon() : base(){}
	/// <summary>
	/// Points is the only property here marked [DataMember]; its getter casts to List&lt;Point&gt;,
	/// matching the descriptor type.
	/// </summary>
	[DataMember]
	public List<Point> Points
	{
		get
		{			
			return (List<Point>)GetProperty(PointsProperty);
		}
		set
		{	
			SetProperty(PointsProperty, value);
    
		}
	}
	public FillRule FillRule
	{
		get
		{			
			return (FillRule)GetProperty(FillRuleProperty);
		}
		set
		{	
			SetProperty(FillRuleProperty, value);
    
		}
	}


	public override string GetRealType()
	{
		return "System.Windows.Shapes.Polygon, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
	}
}

/// <summary>
/// Same two properties as Polygon, differing only in the Silverlight type reported by GetRealType.
/// </summary>
public class Polyline : global::ArtOfTest.WebAii.Silverlight.UI.Shape
{
	public static AutomationProperty PointsProperty = new AutomationProperty("Points", typeof(List<Point>));
	public static AutomationProperty FillRuleProperty = new AutomationProperty("FillRule", typeof(FillRule));
	public Polyline() : base(){}
	[DataMember]
	public List<Point> Points
	{
		get
		{			
			return (List<Point>)GetProperty(PointsProperty);
		}
		set
		{	
			SetProperty(PointsProperty, value);
    
		}
	}
	public FillRule FillRule
	{
		get
		{			
			return (FillRule)GetProperty(FillRuleProperty);
		}
		set
		{	
			SetProperty(FillRuleProperty, value);
    
		}
	}


	public override string GetRealType()
	{
		return "System.Windows.Shapes.Polyline, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
	}
}

/// <summary>
/// Inherits toggle behaviour and adds only the group name.
/// </summary>
public class RadioButton : global::ArtOfTest.WebAii.Silverlight.UI.ToggleButton, global::ArtOfTest.WebAii.Controls.Xaml.IRadioButton
{
	public static AutomationProperty GroupNameProperty = new AutomationProperty("GroupName", typeof(string));
	public RadioButton() : base()
	{	
		
	}


	public string GroupName
	{
		get
		{			
			return (string)GetProperty(GroupNameProperty);
		}
		set
		{	
			SetProperty(GroupNameProperty, value);
    
		}
	}
  
	public override string GetRealType()
	{
		return "System.Windows.Controls.RadioButton, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
	}
}

/// <summary>
/// Exposes editing and layout settings of a rich text box; text content is not read or written
/// through this wrapper.
/// </summary>
public class RichTextBox : global::ArtOfTest.WebAii.Silverlight.UI.Control, global::ArtOfTest.WebAii.Controls.Xaml.IRichTextBox
{
	public static AutomationProperty IsReadOnlyProperty = new AutomationProperty("IsReadOnly", typeof(bool));
	public static AutomationProperty TextWrappingProperty = new AutomationProperty("TextWrapping", typeof(TextWrapping));
	public static AutomationProperty CaretBrushProperty = new AutomationProperty("CaretBrush", typeof(Brush));
	public static AutomationProperty TextAlignmentProperty = new AutomationProperty("TextAlignment", typeof(TextAlignment));
	public static AutomationProperty AcceptsReturnProperty = new AutomationProperty("AcceptsReturn", typeof(bool));
	public RichTextBox() : base(){}

	public bool IsReadOnly
	{
		get
		{			
			return (bool)GetProperty(IsReadOnlyProperty);
		}
		set
		{	
			SetProperty(IsReadOnlyProperty, value);
    
		}
	}
	public System.Windows.TextWrapping TextWrapping
	{
		get
		{			
			return (System.Windows.TextWrapping)GetProperty(TextWrappingProperty);
		}
		set
		{	
			SetProperty(TextWrappingProperty, value);
    
		}
	}
	public System.Windows.Media.Brush CaretBrush
	{
		get
		{			
			return (System.Windows.Media.Brush)GetProperty(CaretBrushProperty);
		}
		set
		{	
			SetProperty(CaretBrushProperty, value);
    
		}
	}
	public System.Windows.TextAlignment TextAlignment
	{
		get
		{			
			return (System.Windows.TextAlignment)GetProperty(TextAlignmentProperty);
		}
		set
		{	
			SetProperty(TextAlignmentProperty, value);
    
		}
	}
	public bool AcceptsReturn
	{
		get
		{			
			return (bool)GetProperty(AcceptsReturnProperty);
		}
		set
		{	
			SetProperty(AcceptsReturnProperty, value);
    
		}
	}

		

	public override string GetRealType()
	{
		return "System.Windows.Controls.RichTextBox, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
	}
}

/// <summary>
/// Adds the separator brush and visibility of a data grid column header on top of ContentControl.
/// </summary>
public class DataGridColumnHeader : global::ArtOfTest.WebAii.Silverlight.UI.ContentControl, global::ArtOfTest.WebAii.Controls.Xaml.IDataGridColumnHeader
{
	public static AutomationProperty SeparatorBrushProperty = new AutomationProperty("SeparatorBrush", typeof(Brush));
	public static AutomationProperty SeparatorVisibilityProperty = new AutomationProperty("SeparatorVisibility", typeof(Visibility));
	public DataGridColumnHeader() : base(){}

	public Brush SeparatorBrush
	{
		get
		{			
			return (Brush)GetProperty(SeparatorBrushProperty);
		}
		set
		{	
			SetProperty(SeparatorBrushProperty, value);
    
		}
	}
	public Visibility SeparatorVisibility
	{
		get
		{			
			return (Visibility)GetProperty(SeparatorVisibilityProperty);
		}
		set
		{	
			SetProperty(SeparatorVisibilityProperty, value);
    
		}
	}

		
  
	public override string GetRealType()
	{
		return "System.Windows.Controls.Primitives.DataGridColumnHeader, System.Windows.Controls.Data, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
	}
}

/// <summary>
/// Derives straight from the test element base rather than Control, so none of the Control
/// properties apply; ComboBoxItem.ParentComboBox searches for instances of this type by Uid.
/// </summary>
public class Popup : global::ArtOfTest.WebAii.Controls.Xaml.Silverlight.SilverlightTestElement, global::ArtOfTest.WebAii.Controls.Xaml.IPopup
{
	public static AutomationProperty IsOpenProperty = new AutomationProperty("IsOpen", typeof(bool));
	public static AutomationProperty HorizontalOffsetProperty = new AutomationProperty("HorizontalOffset", typeof(double));
	public static AutomationProperty VerticalOffsetProperty = new AutomationProperty("VerticalOffset", typeof(double));
	public Popup() : base(){}
	
	
	public bool IsOpen
	{
		get
		{			
			return (bool)GetProperty(IsOpenProperty);
		}
		set
		{	
			SetProperty(IsOpenProperty, value);
    
		}
	}
	public double HorizontalOffset
	{
		get
		{			
			return (double)GetProperty(HorizontalOffsetProperty);
		}
		set
		{	
			SetProperty(HorizontalOffsetProperty, value);
    
		}
	}
	public double VerticalOffset
	{
		get
		{			
			return (double)GetProperty(VerticalOffsetProperty);
		}
		set
		{	
			SetProperty(VerticalOffsetProperty, value);
    
		}
	}

		
	

	public override string GetRealType()
	{
		return "System.Windows.Controls.Primitives.Popup, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
	}
}

/// <summary>
/// Adds the untyped Watermark to the TextBox wrapper; the reported type lives in
/// System.Windows.Controls.
/// </summary>
public class DatePickerTextBox : global::ArtOfTest.WebAii.Silverlight.UI.TextBox, global::ArtOfTest.WebAii.Controls.Xaml.IDatePickerTextBox
{
	public static AutomationProperty WatermarkProperty = new AutomationProperty("Watermark", typeof(object));
	public DatePickerTextBox() : base()
	{	
		
	}

		
	/// <summary>
	/// Like Content, the watermark is passed through uncast as object.
	/// </summary>
	public object Watermark
	{
		get
		{			
			return GetProperty(WatermarkProperty);
		}
		set
		{	
			SetProperty(WatermarkProperty, value);
    
		}
	}


	public override string GetRealType()
	{
		return "System.Windows.Controls.Primitives.DatePickerTextBox, System.Windows.Controls, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
	}
}

/// <summary>
/// NavigateUri is read-only here, while TargetName can be both read and written.
/// </summary>
public class HyperlinkButton : global::ArtOfTest.WebAii.Silverlight.UI.ButtonBase, global::ArtOfTest.WebAii.Controls.Xaml.IHyperlinkButton
{
	public static AutomationProperty NavigateUriProperty = new AutomationProperty("NavigateUri", typeof(string));
	public static AutomationProperty TargetNameProperty = new AutomationProperty("TargetName", typeof(string));
	public HyperlinkButton() : base(){}

	public string NavigateUri
	{
		get
		{			
			return (string)GetProperty(NavigateUriProperty);
		}
	}
	public string TargetName
	{
		get
		{			
			return (string)GetProperty(TargetNameProperty);
		}
		set
		{	
			SetProperty(TargetNameProperty, value);
    
		}
	}


	public override string GetRealType()
	{
		return "System.Windows.Controls.HyperlinkButton, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
	}
}
#endregion
}
