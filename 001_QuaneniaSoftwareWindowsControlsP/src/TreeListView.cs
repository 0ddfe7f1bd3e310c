using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using QuaneniaSoftware.Products;
using QuaneniaSoftware.Products.PropertyGrid;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Automation.Peers;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {

	/// <summary>
	/// Represents a tree control within the <see cref="ePropertyGrid"/> control.
	/// </summary>
	[DesignTimeVisible(false)]
	[StyleTypedProperty(Property = "SplitterStyle", StyleTargetType = typeof(TreeListViewSplitter))]
	[SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "The contained disposable object is disposed on unload.")]
	public class TreeListView : TreeView {

		/// <summary>
		/// Identifies the Columns dependency property.
		/// </summary>
		public static readonly DependencyProperty ColumnsProperty;
		/// <summary>
		/// Identifies the IndentationIncrement dependency property.
		/// </summary>
		public static readonly DependencyProperty IndentationIncrementProperty;
		/// <summary>
		/// Identifies the IsHeaderVisible dependency property.
		/// </summary>
		public static readonly DependencyProperty IsHeaderVisibleProperty;
		/// <summary>
		/// Identifies the SplitterStyle dependency property.
		/// </summary>
		public static readonly DependencyProperty SplitterStyleProperty;

		/// <summary>
		/// Initializes the <see cref="TreeListView"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static TreeListView() {
			// Register dependency properties
			ColumnsProperty = DependencyProperty.RegisterAttached("Columns", typeof(TreeListViewColumnCollection), typeof(TreeListView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, null, delegate(DependencyObject s, Object x) {
				if ((x == null) && (s is TreeListView)) return new TreeListViewColumnCollection();
				return x;
			}));
			IndentationIncrementProperty = DependencyProperty.RegisterAttached("IndentationIncrement", typeof(double), typeof(TreeListView), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.Inherits));
			IsHeaderVisibleProperty = DependencyProperty.Register("IsHeaderVisible", typeof(bool), typeof(TreeListView), new FrameworkPropertyMetadata(true));
			SplitterStyleProperty = DependencyProperty.RegisterAttached("SplitterStyle", typeof(Style), typeof(TreeListView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

			// Override the default styles
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListView), new FrameworkPropertyMetadata(typeof(TreeListView)));
		}

		/// <summary>
		/// Initializes a new instance of <see cref="TreeListView"/>.
		/// </summary>
		public TreeListView() {
			Grid.SetIsSharedSizeScope(this, true);

			this.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(this.OnLoaded));
			this.AddHandler(FrameworkElement.UnloadedEvent, new RoutedEventHandler(this.OnUnloaded));

			if (BrowserInteropHelper.IsBrowserHosted)
				new PropertyGridAssemblyThemedResourceDictionaryRegistrar().Register();
		}

		/// <summary>
		/// Gets or sets the columns for the control.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		public TreeListViewColumnCollection Columns {
			get {
				return (TreeListViewColumnCollection)this.GetValue(TreeListView.ColumnsProperty);
			}
			set {
				this.SetValue(TreeListView.ColumnsProperty, value);
			}
		}

		/// <summary>
		/// Returns the value of the <see cref="ColumnsProperty"/> dependency property.
		/// </summary>
		/// <param name="obj">The object instance this property value should be retrieved from.</param>
		[AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
		public static TreeListViewColumnCollection GetColumns(DependencyObject obj) {
			return (TreeListViewColumnCollection)obj.GetValue(TreeListView.ColumnsProperty);
		}

		/// <summary>
		/// Creates or identifies the element that is used to display the given item.
		/// </summary>
		/// <returns>
		/// The element that is used to display the given item.
		/// </returns>
		protected override DependencyObject GetContainerForItemOverride() {
			return new TreeListViewItem();
		}

		/// <summary>
		/// Returns the value of the <see cref="IndentationIncrementProperty"/> dependency property.
		/// </summary>
		/// <param name="obj">The object instance this property value should be retrieved from.</param>
		[AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
		public static Double GetIndentationIncrement(DependencyObject obj) {
			return (Double)obj.GetValue(TreeListView.IndentationIncrementProperty);
		}

		/// <summary>
		/// Returns the value of the <see cref="SplitterStyleProperty"/> dependency property.
		/// </summary>
		/// <param name="obj">The object instance this property value should be retrieved from.</param>
		[AttachedPropertyBrowsableForChildren(IncludeDescendants = true)]
		public static Style GetSplitterStyle(DependencyObject obj) {
			return (Style)obj.GetValue(TreeListView.SplitterStyleProperty);
		}

		/// <summary>
		/// Gets or sets the indentation width for each node depth level.
		/// </summary>
		/// <value>The indentation width for each node depth level.</value>
		public Double IndentationIncrement {
			get {
				return (Double)this.GetValue(TreeListView.IndentationIncrementProperty);
			}
			set {
				this.SetValue(TreeListView.IndentationIncrementProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets whether the <see cref="TreeListView"/> header is visible.
		/// </summary>
		/// <value>Whether the <see cref="TreeListView"/> header is visible.
		/// The default is true.</value>
		public Boolean IsHeaderVisible {
			get {
				return (Boolean)this.GetValue(TreeListView.IsHeaderVisibleProperty);
			}
			set {
				this.SetValue(TreeListView.IsHeaderVisibleProperty, value);
			}
		}

		/// <summary>
		/// Determines if the specified item is (or is eligible to be) its own container.
		/// </summary>
		/// <param name="item">The item to check.</param>
		/// <returns>
		/// true if the item is (or is eligible to be) its own item container; otherwise, false.
		/// </returns>
		protected override bool IsItemItsOwnContainerOverride(Object item) {
			return item is TreeListViewItem;
		}

		/// <summary>
		/// Returns class-specific <see cref="AutomationPeer"/> subclass to associate with the <see cref="TreeListView"/>.
		/// </summary>
		/// <returns>
		/// The class-specific subclass of <see cref="AutomationPeer"/>.
		/// </returns>
		protected override AutomationPeer OnCreateAutomationPeer() {
			return new TreeListViewAutomationPeer(this);
		}

		/// <summary>
		/// Occurs when the <see cref="TreeView.SelectedItem"/> property changes.
		/// </summary>
		/// <param name="e">Event data for the event.</param>
		protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<Object> e) {
			if ((this.IsLoaded) && (e.NewValue != null)) {
				if (!isLoaded)
					this.OnLoaded(null, null);

				// Show the license message if the license is not valid
				if ((licenseToken != null) && (!licenseToken.IsValid) && (!licenseToken.IsUnlicensedProduct)) {
					var dispatcher = this.Dispatcher;
					if (licenseMessageCallback == null)
						licenseMessageCallback = new DispatcherOperationCallback(ShowLicenseMessage);
					dispatcher.BeginInvoke(DispatcherPriority.Send, licenseMessageCallback, null);
				}
			}

			base.OnSelectedItemChanged(e);
		}

		/// <summary>
		/// Sets the value of the <see cref="ColumnsProperty"/> dependency property.
		/// </summary>
		/// <param name="obj">The object instance this property value should be set to.</param>
		/// <param name="value">The new value of the property.</param>
		public static void SetColumns(DependencyObject obj, TreeListViewColumnCollection value) {
			obj.SetValue(TreeListView.ColumnsProperty, value);
		}

		/// <summary>
		/// Sets the value of the <see cref="IndentationIncrementProperty"/> dependency property.
		/// </summary>
		/// <param name="obj">The object instance this property value should be set to.</param>
		/// <param name="value">The new value of the property.</param>
		public static void SetIndentationIncrement(DependencyObject obj, Double value) {
			obj.SetValue(TreeListView.IndentationIncrementProperty, value);
		}

		/// <summary>
		/// Sets the value of the <see cref="SplitterStyleProperty"/> dependency property.
		/// </summary>
		/// <param name="obj">The object instance this property value should be set to.</param>
		/// <param name="value">The new value of the property.</param>
		public static void SetSplitterStyle(DependencyObject obj, Style value) {
			obj.SetValue(TreeListView.SplitterStyleProperty, value);
		}

		/// <summary>
		/// Shows the About window.
		/// </summary>
		public void ShowAboutWindow() {
			if (licenseToken != null)
				licenseToken.ShowAboutWindow();
		}

		/// <summary>
		/// Gets or sets the style to apply to the splitter between columns.
		/// </summary>
		/// <value>The style to apply to the splitter between columns.</value>
		public Style SplitterStyle {
			get {
				return (Style)this.GetValue(TreeListView.SplitterStyleProperty);
			}
			set {
				this.SetValue(TreeListView.SplitterStyleProperty, value);
			}
		}

		/// <summary>
		/// Shows the license message.
		/// </summary>
		/// <param name="arg">The callback argument.</param>
		/// <returns>Always null.</returns>
		private static Object ShowLicenseMessage(Object arg) {
			string message = "Thank you for using ExtractPDF.Net for WPF3.0.";
			if (BrowserInteropHelper.IsBrowserHosted)
				message = message + Environment.NewLine + Environment.NewLine + "Please contact the vendor to obtain a license.";
			MessageBox.Show(message, "License", MessageBoxButton.OK, MessageBoxImage.Asterisk);
			return null;
		}

		/// <summary>
		/// Handles the <see cref="FrameworkElement.Loaded"/> event.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The event arguments.</param>
		private void OnLoaded(object sender, RoutedEventArgs e) {
			licenseToken = new PropertyGridLicenseToken(this);
			isLoaded = true;
		}

		/// <summary>
		/// Handles the <see cref="FrameworkElement.Unloaded"/> event.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The event arguments.</param>
		private void OnUnloaded(Object sender, RoutedEventArgs e) {
			isLoaded = false;

			if (licenseToken != null) {
				licenseToken.Dispose();
				licenseToken = null;
			}
		}

		private QuaneniaLicenseToken licenseToken;
		
		private Boolean isLoaded;

		private static DispatcherOperationCallback licenseMessageCallback;
		
	}
}
