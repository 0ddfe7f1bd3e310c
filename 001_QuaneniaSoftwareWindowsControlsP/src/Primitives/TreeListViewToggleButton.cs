/*
 * A toggle button for a tree list view that never takes keyboard focus, picks up a default style
 * keyed to its own type, and carries an IsAutoIndentationEnabled flag.
 */
#define CODE_ANALYSIS
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	[System.ComponentModel.DesignTimeVisible(false)]
	public class TreeListViewToggleButton : ToggleButton
	{
		/// <summary>
		/// Registered with a default of true, so the flag is on unless a style or caller sets it to
		/// false.
		/// </summary>
		public static readonly DependencyProperty IsAutoIndentationEnabledProperty = DependencyProperty.Register("IsAutoIndentationEnabled", typeof(bool), typeof(TreeListViewToggleButton), new FrameworkPropertyMetadata(true));

		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static TreeListViewToggleButton()
		{
			// Override metadata
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewToggleButton), new FrameworkPropertyMetadata(typeof(TreeListViewToggleButton)));
			// With Focusable and IsTabStop both false, clicking the button or pressing Tab never
			// moves keyboard focus onto it.
			UIElement.FocusableProperty.OverrideMetadata(typeof(TreeListViewToggleButton), new FrameworkPropertyMetadata(false));
			Control.IsTabStopProperty.OverrideMetadata(typeof(TreeListViewToggleButton), new FrameworkPropertyMetadata(false));
		}

		/// <summary>
		/// This is only a wrapper over the dependency property. Bindings and styles set the value
		/// through the property system directly, so logic added to these accessors would be
		/// skipped.
		/// </summary>
		public bool IsAutoIndentationEnabled
		{
			get { return (bool)this.GetValue(IsAutoIndentationEnabledProperty); }
			set { this.SetValue(IsAutoIndentationEnabledProperty, value); }
		}
	}
}
