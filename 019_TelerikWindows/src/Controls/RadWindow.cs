/*
 * Implements a themable window control that is opened with Show or ShowDialog and raises
 * PreviewClosed and Closed around closing. The static Alert, Prompt and Confirm helpers all go
 * through ConfigureModal. It fills a RadAlert-derived content, wraps it in a new non-resizable
 * RadWindow, attaches a one-shot Closed callback and calls ShowDialog. Applying the template binds
 * the header buttons to window commands and collects the content element and the resize and title
 * thumbs. Return and Escape invoke buttons tagged with the attached ResponseButton property. The
 * restriction properties are passed to the position helper, and when IsRestrictedWhenMaximized is
 * set, Top and Left are saved on maximize and restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System.Linq;
using System.Windows.Automation.Provider;
using System.Windows.Data;
using Telerik.Windows.Controls.InternalWindow;
using Telerik.Windows.Controls.Navigation.Positioning;
using Telerik.Windows.Automation.Peers;
using Telerik.Licensing;

namespace Telerik.Windows.Controls
{
	/// <summary>
	/// Represents a window that can be shown modally or non-modally.
	/// </summary>
	[TemplatePart(Name = "NW", Type = typeof(Thumb))]
	[TemplatePart(Name = "N", Type = typeof(Thumb))]
	[TemplatePart(Name = "NE", Type = typeof(Thumb))]
	[TemplatePart(Name = "E", Type = typeof(Thumb))]
	[TemplatePart(Name = "SE", Type = typeof(Thumb))]
	[TemplatePart(Name = "S", Type = typeof(Thumb))]
	[TemplatePart(Name = "SW", Type = typeof(Thumb))]
	[TemplatePart(Name = "titleThumb", Type = typeof(Thumb))]
	[TemplatePart(Name = "PART_MinimizeButton", Type = typeof(Button))]
	[TemplatePart(Name = "PART_RestoreButton", Type = typeof(Button))]
	[TemplatePart(Name = "PART_MaximizeButton", Type = typeof(Button))]
	[TemplatePart(Name = "PART_CloseButton", Type = typeof(Button))]
	[TemplatePart(Name = "PART_HeaderButtonsBorder", Type = typeof(Border))]
	[TemplatePart(Name = "W", Type = typeof(Thumb))]

	// VisualStateGroup WindowStates
	[TemplateVisualState(Name = "NormalWindow", GroupName = "WindowStates")]
	[TemplateVisualState(Name = "Minimized", GroupName = "WindowStates")]
	[TemplateVisualState(Name = "Maximized", GroupName = "WindowStates")]
	[TemplateVisualState(Name = "MaximizedRestricted", GroupName = "WindowStates")]

	// VisualStateGroup  DragStates
	[TemplateVisualState(Name = "NotDragging", GroupName = "DragStates")]
	[TemplateVisualState(Name = "Dragging", GroupName = "DragStates")]
	[TemplateVisualState(Name = "Resizing", GroupName = "DragStates")]
    [TelerikToolboxCategory("Containers")]
    [LicenseProvider(typeof(TelerikLicenseProvider))]
    public class RadWindow : WindowBase, IThemable
	{
		/// <summary>
		/// The static constructor copies this into DefaultSizeRatio, whose setter is private, so
		/// 0.75 is the value the shown code exposes.
		/// </summary>
		private const double DEFAULTSIZERATIO = 0.75;

		/// <summary>
		/// Identifies the attached ResponseButton property of a button inside the window.
		/// </summary>
		public static readonly DependencyProperty ResponseButtonProperty =
			DependencyProperty.RegisterAttached("ResponseButton", typeof(ResponseButton), typeof(RadWindow), new PropertyMetadata(OnResponseButtonPropertyChanged));

		/// <summary>
		/// Register ModalBackground to be used in the <see cref="RadWindow"/>.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public static readonly DependencyProperty ModalBackgroundProperty =
		   DependencyProperty.Register("ModalBackground", typeof(Brush), typeof(RadWindow), null);

		/// <summary>
		/// Setting reference to default icon.
		/// </summary>
		public static readonly DependencyProperty IconProperty =
		  DependencyProperty.Register("Icon", typeof(object), typeof(RadWindow), null);

		/// <summary>
		/// Identifies the IconTemplate dependency property.
		/// </summary>
		public static readonly DependencyProperty IconTemplateProperty =
		  DependencyProperty.Register("IconTemplate", typeof(DataTemplate), typeof(RadWindow), null);

		/// <summary>
		/// Identifies the WindowStartupLocation dependency property.
		/// </summary>
		public static readonly DependencyProperty WindowStartupLocationProperty =
		  DependencyProperty.Register("WindowStartupLocation", typeof(WindowStartupLocation), typeof(RadWindow), new PropertyMetadata(OnWindowStartupLocationChanged));

		/// <summary>
		/// Register Result to be used in the <see cref="RadWindow"/>.
		/// </summary>
		public static readonly DependencyProperty DialogResultProperty =
		  DependencyProperty.Register("DialogResult", typeof(bool?), typeof(RadWindow), new PropertyMetadata(OnDialogResultChanged));

		/// <summary>
		/// Register PromptResult to be used in the <see cref="RadWindow"/>.
		/// </summary>
		public static readonly DependencyProperty PromptResultProperty =
		  DependencyProperty.Register("PromptResult", typeof(string), typeof(RadWindow), null);

		/// <summary>
		/// Register BorderBackground to be used in the <see cref="RadWindow"/>.
		/// </summary>
		public static readonly DependencyProperty BorderBackgroundProperty =
		   DependencyProperty.Register("BorderBackground", typeof(Brush), typeof(RadWindow), null);

		/// <summary>
		/// Identifies the RestoreMinimizedLocation dependency property.
		/// </summary>
		public static readonly DependencyProperty RestoreMinimizedLocationProperty =
		   DependencyProperty.Register("RestoreMinimizedLocation", typeof(bool), typeof(RadWindow), null);

		/// <summary>
		/// Gets or sets whether the window is restricted to not exceed the application area.
		/// </summary>
		public static readonly DependencyProperty IsRestrictedProperty =
			DependencyProperty.Register("IsRestricted", typeof(bool), typeof(RadWindow), new PropertyMetadata(false, OnIsRestrictedPropertyChanged));

		/// <summary>
		/// Gets or sets the gap that will be required between the RadWindow and the edges of the application/container.
		/// </summary>
		public static readonly DependencyProperty RestrictedAreaMarginProperty =
			DependencyProperty.Register("RestrictedAreaMargin", typeof(Thickness), typeof(RadWindow), new PropertyMetadata(new Thickness(0), OnRestrictedAreaMarginPropertyChanged));

		/// <summary>
		/// Gets or sets whether the RadWindow will be restricted when maximized.
		/// </summary>
		public static readonly DependencyProperty IsRestrictedWhenMaximizedProperty =
			DependencyProperty.Register("IsRestrictedWhenMaximized", typeof(bool), typeof(RadWindow), new PropertyMetadata(false, OnIsRestrictedWhenMaximized));

		/// <summary>
		/// This property defines wheather the window should able to update its IsInActiveState property depending on screen changes.
		/// </summary>
		public static readonly DependencyProperty ShouldUpdateActiveStateProperty =
			DependencyProperty.Register("ShouldUpdateActiveState", typeof(bool), typeof(RadWindow), new PropertyMetadata(true, OnShouldUpdateActiveStatePropertyChanged));

		/// <summary>
		/// Order matters: GetThumbType casts a name's index in this array to ThumbType, so "NW"
		/// maps to enum value 0 and "titleThumb" to 8. Reordering the array changes that mapping.
		/// LoadThumbControls also walks the array in this order.
		/// </summary>
		private static readonly string[] thumbNames = { "NW", "NE", "SE", "SW", "W", "N", "E", "S", "titleThumb" };

		/// <summary>
		/// Refilled by LoadThumbControls each time the template is applied. The initial capacity of
		/// 9 equals the length of thumbNames.
		/// </summary>
		private List<Thumb> thumbs;
		/// <summary>
		/// Set from the "ContentElement" template child. It stays null if the template has none,
		/// which SetElementVisibility tolerates.
		/// </summary>
		private FrameworkElement contentElement;

		/// <summary>
		/// Position saved when the window is maximized while IsRestrictedWhenMaximized is true. It
		/// is written back when the window leaves Maximized, unless it was dragged out of the
		/// maximized state.
		/// </summary>
		private double previousTop;
		private double previousLeft;

		/// <summary>
		/// Initializes the <see cref="RadWindow" /> class.
		/// </summary>
		static RadWindow()
		{
			// Points the default style key at RadWindow, so the theme style defined for this type
			// is looked up rather than one for WindowBase.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadWindow), new FrameworkPropertyMetadata(typeof(RadWindow)));
			DefaultSizeRatio = DEFAULTSIZERATIO;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RadWindow" /> class.
		/// </summary>
		public RadWindow()
		{
			// The license check runs in every instance constructor, before the thumb list is
			// created.
			TelerikLicense.Verify(this);
			this.thumbs = new List<Thumb>(9);
		}

		/// <summary>
		/// Occurs when the <see cref="RadWindow"/> is closed.
		/// </summary>
		[SRCategory("Behavior")]
		public new event EventHandler<WindowClosedEventArgs> Closed
		{
			// The public Closed hides the base member and forwards subscriptions to the explicit
			// IWindowDragAware.Closed event. Handlers added either way therefore end up in one
			// list, which OnClosed reads and invokes.
			add
			{
				((IWindowDragAware)this).Closed += value;
			}

			remove
			{
				((IWindowDragAware)this).Closed -= value;
			}
		}

		/// <summary>
		/// Occurs before the <see cref="RadWindow"/> is closed.
		/// </summary>
		[SRCategory("Behavior")]
		public event EventHandler<WindowPreviewClosedEventArgs> PreviewClosed;

		/// <summary>
		/// Raised from OnHostCreated, with this window as the sender.
		/// </summary>
		[SRCategory("Behavior")]
		public event EventHandler<HostWindowCreatedEventArgs> HostCreated;

		/// <summary>
		/// Gets the default size ratio or sets a new default size ratio to <see cref="RadWindow" />.
		/// </summary>
		public static double DefaultSizeRatio { get; private set; }

		public Brush BorderBackground
		{
			get { return (Brush)this.GetValue(RadWindow.BorderBackgroundProperty); }
			set { this.SetValue(RadWindow.BorderBackgroundProperty, value); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public Brush ModalBackground
		{
			get { return (Brush)this.GetValue(ModalBackgroundProperty); }
			set { this.SetValue(ModalBackgroundProperty, value); }
		}

		public DataTemplate IconTemplate
		{
			get { return (DataTemplate)GetValue(IconTemplateProperty); }
			set { SetValue(IconTemplateProperty, value); }
		}

		public object Icon
		{
			get { return this.GetValue(IconProperty); }
			set { this.SetValue(IconProperty, value); }
		}

		public WindowStartupLocation WindowStartupLocation
		{
			get { return (WindowStartupLocation)this.GetValue(WindowStartupLocationProperty); }
			set { this.SetValue(WindowStartupLocationProperty, value); }
		}

		/// <summary>
		/// Gets or sets the dialog result of the window.
		/// </summary>
		public bool? DialogResult
		{
			get { return (bool?)this.GetValue(RadWindow.DialogResultProperty); }
			set { this.SetValue(RadWindow.DialogResultProperty, value); }
		}

		public string PromptResult
		{
			get { return (string)this.GetValue(RadWindow.PromptResultProperty); }
			set { this.SetValue(RadWindow.PromptResultProperty, value); }
		}

		/// <summary>
		/// Get or set the Restoration Bounds for an Restored Window
		///  if changed the window will return to its last position
		///  (restore minimized and maximized previous position)
		/// </summary>
		public bool RestoreMinimizedLocation
		{
			get { return (bool)this.GetValue(RestoreMinimizedLocationProperty); }
			set { this.SetValue(RestoreMinimizedLocationProperty, value); }
		}

		/// <summary>
		/// Gets or sets whether the window is restricted to not exceed the application area.
		/// </summary>
		public bool IsRestricted
		{
			get { return (bool)this.GetValue(IsRestrictedProperty); }
			set { this.SetValue(IsRestrictedProperty, value); }
		}

		/// <summary>
		/// Gets or sets the gap that will be required between the RadWindow and the edges of the application/container.
		/// </summary>
		public Thickness RestrictedAreaMargin
		{
			get { return (Thickness)this.GetValue(RestrictedAreaMarginProperty); }
			set { this.SetValue(RestrictedAreaMarginProperty, value); }
		}

		/// <summary>
		/// Gets or sets whether the RadWindow will be restricted when maximized.
		/// </summary>
		public bool IsRestrictedWhenMaximized
		{
			get { return (bool)this.GetValue(IsRestrictedWhenMaximizedProperty); }
			set { this.SetValue(IsRestrictedWhenMaximizedProperty, value); }
		}

		public bool ShouldUpdateActiveState
		{
			get { return (bool)this.GetValue(ShouldUpdateActiveStateProperty); }
			set { this.SetValue(ShouldUpdateActiveStateProperty, value); }
		}

        /// <summary>
        /// Read-only view of the base class's GetZIndex result.
        /// </summary>
        internal int ZIndex 
        {
            get
            {
                return GetZIndex();
            }
        }

        /// <summary>
        /// Walks up from child with the GetParent extension. OnLostFocus uses it to tell whether
        /// focus moved to an element inside this same window.
        /// </summary>
        public static RadWindow GetParentRadWindow(DependencyObject child)
		{
			return child.GetParent<RadWindow>();
		}

		/// <summary>
		/// Shows a modal alert dialog with the given content.
		/// </summary>
		public static void Alert(object content)
		{
			// Builds parameters holding only the content, so header, theme, style and owner all
			// keep the window defaults chosen in ConfigureModal.
			DialogParameters dialogParams = new DialogParameters
			{
				Content = content
			};

			RadWindow.ConfigureModal(new RadAlert(), dialogParams);
		}

		/// <summary>
		/// Same as the single-argument Alert, but closed is wired as a one-shot Closed handler by
		/// ConfigureModal.
		/// </summary>
		public static void Alert(object content, EventHandler<WindowClosedEventArgs> closed)
		{
			DialogParameters dialogParams = new DialogParameters
			{
				Content = content,
				Closed = closed
			};
			RadWindow.ConfigureModal(new RadAlert(), dialogParams);
		}

		public static void Alert(DialogParameters dialogParameters)
		{
			RadWindow.ConfigureModal(new RadAlert(), dialogParameters);
		}

		/// <summary>
		/// Uses a RadPrompt as content. The result text reaches the callback through
		/// WindowClosedEventArgs.PromptResult, filled in by OnClosed.
		/// </summary>
		public static void Prompt(object content, EventHandler<WindowClosedEventArgs> closed)
		{
			DialogParameters dialogParams = new DialogParameters
			{
				Content = content,
				Closed = closed
			};
			RadWindow.ConfigureModal(new RadPrompt(), dialogParams);
		}

		/// <summary>
		/// Carries defaultPromptResult in DefaultPromptResultValue; the content's Configure call
		/// receives it with the rest of the parameters.
		/// </summary>
		public static void Prompt(object content, EventHandler<WindowClosedEventArgs> closed, string defaultPromptResult)
		{
			DialogParameters dialogParams = new DialogParameters
			{
				Content = content,
				Closed = closed,
				DefaultPromptResultValue = defaultPromptResult
			};
			RadWindow.ConfigureModal(new RadPrompt(), dialogParams);
		}

		public static void Prompt(DialogParameters dialogParameters)
		{
			RadWindow.ConfigureModal(new RadPrompt(), dialogParameters);
		}

		/// <summary>
		/// Confirm with full parameters; the choice reaches the Closed callback as DialogResult.
		/// </summary>
		public static void Confirm(DialogParameters dialogParameters)
		{
			RadWindow.ConfigureModal(new RadConfirm(), dialogParameters);
		}

		public static void Confirm(object content, EventHandler<WindowClosedEventArgs> closed)
		{
			DialogParameters dialogParams = new DialogParameters
			{
				Content = content,
				Closed = closed
			};
			RadWindow.ConfigureModal(new RadConfirm(), dialogParams);
		}

		/// <summary>
		/// RadPrompt and RadConfirm are passed here as RadAlert. Optional settings are applied only
		/// when non-null, so a null field keeps the window's own default. A null Header becomes an
		/// empty string. content.Configure runs after every window property is set, so it sees, and
		/// may change, the final window.
		/// </summary>
		public static void ConfigureModal(RadAlert content, DialogParameters dialogParams)
		{
			content.Content = dialogParams.Content;
            if (dialogParams.IconTemplate != null)
            {
                content.IconTemplate = dialogParams.IconTemplate;
            }

			RadWindow window = new RadWindow()
				{
					Header = dialogParams.Header ?? string.Empty,
					Content = content,
					Top = dialogParams.Top,
					Left = dialogParams.Left,
					Icon = dialogParams.IconContent,
					ResizeMode = System.Windows.ResizeMode.NoResize,
					WindowStartupLocation = dialogParams.DialogStartupLocation,
				};

			if (dialogParams.ModalBackground != null)
			{
				window.ModalBackground = dialogParams.ModalBackground;
			}

			// The theme is set on both the content and the window, so the dialog body matches its
			// frame.
			if (dialogParams.Theme != null)
			{
				StyleManager.SetTheme(content, dialogParams.Theme);
				StyleManager.SetTheme(window, dialogParams.Theme);
			}

			if (dialogParams.WindowStyle != null)
			{
				window.Style = dialogParams.WindowStyle;
			}

			if (dialogParams.ContentStyle != null)
			{
				content.Style = dialogParams.ContentStyle;
			}

			if (dialogParams.Owner != null)
			{
				window.Owner = dialogParams.Owner;
			}

			content.Configure(window, dialogParams);

			// The variable is declared as null first because a lambda cannot refer to a variable
			// inside that variable's own initializer. It must exist before the lambda is built so
			// the handler can unsubscribe itself.
			EventHandler<WindowClosedEventArgs> helpHandler = null;
			if (dialogParams.Closed != null)
			{
				helpHandler = (s, args) =>
					{
						dialogParams.Closed(s, args);

						// after firing the Closed event remove the event handler in order not to produce memory leaks
						// once the window is closed it should be garbage collected.
						window.Closed -= helpHandler;
					};

				window.Closed += helpHandler;
			}

			// Opened runs synchronously, before ShowDialog is called, with the new window as the
			// sender.
			if (dialogParams.Opened != null)
			{
				dialogParams.Opened(window, EventArgs.Empty);
			}

			window.ShowDialog();
		}

		/// <summary>
		/// Reads the attached value; a button that never had it set returns the enum's default
		/// value.
		/// </summary>
		public static ResponseButton GetResponseButton(DependencyObject button)
		{
			return (ResponseButton)button.GetValue(RadWindow.ResponseButtonProperty);
		}

		/// <summary>
		/// Setting the value runs OnResponseButtonPropertyChanged, which throws when the target is
		/// not a Button.
		/// </summary>
		public static void SetResponseButton(DependencyObject button, ResponseButton value)
		{
            button.SetValue(RadWindow.ResponseButtonProperty, value);
		}

		/// <summary>
		/// Throws when the template is applied to a window that is not open, not in design mode,
		/// and has no visual parent. Otherwise it wires the header buttons, then the content
		/// element, then the thumbs, all of which read template children.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			if (!this.IsOpen && !RadControl.IsInDesignMode && VisualTreeHelper.GetParent(this) == null)
			{
				throw new InvalidOperationException("RadWindow control needs to be displayed using its Show or ShowDialog method and shouldn't be added to the layout.");
			}
			this.PutCommandsToButtons();
			this.LoadLayoutControls();
			this.LoadThumbControls();
		}

		/// <summary>
		/// Both Show and ShowDialog go through ShowWindow; only the modal flag differs.
		/// </summary>
		public void Show()
		{
			this.ShowWindow(false);
		}

		public void ShowDialog()
		{
			this.ShowWindow(true);
		}

		/// <summary>
		/// Reapplies the default style key through StyleManager, and does nothing when StyleManager
		/// is disabled.
		/// </summary>
		public void ResetTheme()
		{
			this.SetDefaultStyleKey();
		}

		/// <summary>
		/// Converts a thumb's Name to its position in thumbNames. For example, "SE" is at index 2,
		/// so it becomes (ThumbType)2. A name not in the array gives IndexOf's -1 cast to
		/// ThumbType. A null thumb gives NONE.
		/// </summary>
		internal static ThumbType GetThumbType(Thumb draggedElement)
		{
			if (draggedElement != null)
			{
				int index = thumbNames.ToList().IndexOf(draggedElement.Name);
				return (ThumbType)index;
			}
			return ThumbType.NONE;
		}

		/// <summary>
		/// Linear search over the thumbs found in the current template. It returns null when the
		/// template lacks that thumb.
		/// </summary>
		internal Thumb GetThumbByType(ThumbType type)
		{
			return this.thumbs
				.Where(t => GetThumbType(t) == type)
				.FirstOrDefault();
		}

		/// <summary>
		/// Hands the helper the application location and size plus the three restriction settings,
		/// so its bounds follow IsRestricted, RestrictedAreaMargin and IsRestrictedWhenMaximized.
		/// </summary>
		internal override void UpdatePositionHelper(PositionHelper helper)
		{
			Size appSize = GetApplicationSize();
			helper.UpdatePropertiesDependantOnWindow(ApplicationHelper.ApplicationLocation, appSize, this.IsRestricted, this.RestrictedAreaMargin, this.IsRestrictedWhenMaximized);
		}

		internal override bool GetShouldUpdateActiveState()
		{
			return this.ShouldUpdateActiveState;
		}

		/// <summary>
		/// Acts only for a no-chrome host that has a helper. For example, with RestrictedAreaMargin
		/// (10,20,0,0), maximizing saves Top and Left and then sets Left=10 and Top=20. Leaving
		/// Maximized restores the saved values, unless the helper reports the window was dragged
		/// out of maximized, in which case it keeps the dragged position. The drag flag is cleared
		/// after every state change so it affects only one transition.
		/// </summary>
		internal override void OnWindowStateChangedInternal(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			base.OnWindowStateChangedInternal(d, e);
			if (this.IsRestrictedWhenMaximized)
			{
				WindowWithNoChromeWindowHost windowHost = this.Host as WindowWithNoChromeWindowHost;
				if (windowHost != null && windowHost.Helper != null)
				{
					if ((WindowState)e.NewValue == WindowState.Maximized)
					{
						this.previousTop = this.Top;
						this.previousLeft = this.Left;

						this.Left = 0 + this.RestrictedAreaMargin.Left;
						this.Top = 0 + this.RestrictedAreaMargin.Top;
					}
					else if ((WindowState)e.OldValue == WindowState.Maximized && !windowHost.Helper.IsDraggedFromMaximized)
					{
						this.Top = this.previousTop;
						this.Left = this.previousLeft;
					}

					windowHost.Helper.IsDraggedFromMaximized = false;
				}
			}
		}

		protected internal override bool ShouldFocusOnActivate()
		{
			return true;
		}

		/// <summary>
		/// Visual states are chosen per group. In the drag group, Resizing takes priority over
		/// Dragging, and NotDragging is the fallback. In the window-state group, Maximized splits
		/// into MaximizedRestricted or Maximized depending on IsRestrictedWhenMaximized. The focus
		/// state follows IsActiveWindow.
		/// </summary>
		protected internal override void ChangeVisualState(bool useTransitions)
		{
			base.ChangeVisualState(useTransitions);

			if (this.IsResizing)
			{
				VisualStateManager.GoToState(this, "Resizing", useTransitions);
			}
			else if (this.IsDragging)
			{
				VisualStateManager.GoToState(this, "Dragging", useTransitions);
			}
			else
			{
				VisualStateManager.GoToState(this, "NotDragging", useTransitions);
			}

			if (this.WindowState == WindowState.Maximized)
			{
				if (this.IsRestrictedWhenMaximized)
				{
					VisualStateManager.GoToState(this, "MaximizedRestricted", useTransitions);
				}
				else
				{
					VisualStateManager.GoToState(this, "Maximized", useTransitions);
				}
			}

			if (this.WindowState == WindowState.Minimized)
			{
				VisualStateManager.GoToState(this, "Minimized", useTransitions);
			}

			if (this.WindowState == WindowState.Normal)
			{
				VisualStateManager.GoToState(this, "NormalWindow", useTransitions);
			}

			string focusState = this.IsActiveWindow ? "Focused" : "Unfocused";
			VisualStateManager.GoToState(this, focusState, useTransitions);
		}

		/// <summary>
		/// The style key is set after base initialization, so StyleManager can apply the theme once
		/// the element is initialized.
		/// </summary>
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			this.SetDefaultStyleKey();
		}

		/// <summary>
		/// Handlers receive the args object and may set Cancel, which OnPreviewClosed() then reads.
		/// </summary>
		protected virtual void OnPreviewClosed(WindowPreviewClosedEventArgs args)
		{
			if (this.PreviewClosed != null)
			{
				this.PreviewClosed(this, args);
			}
		}

		/// <summary>
		/// Reads the delegate list from the explicit interface event, which is where the public
		/// Closed event stores its handlers.
		/// </summary>
		protected virtual void OnClosed(WindowClosedEventArgs args)
		{
			EventHandler<WindowClosedEventArgs> handler = ((IWindowDragAware)this).Closed;
			if (handler != null)
			{
				handler(this, args);
			}
		}

		protected override void OnHostCreated(HostWindowCreatedEventArgs args)
		{
			if (this.HostCreated != null)
			{
				this.HostCreated(this, args);
			}
		}

		/// <summary>
		/// Checks that the value is a defined ResponseButton before checking the target type. Both
		/// failures throw ArgumentException, so the attached property works only on Button
		/// instances.
		/// </summary>
		private static void OnResponseButtonPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			if (!Enum.IsDefined(typeof(ResponseButton), e.NewValue))
			{
				throw new ArgumentException("Unknown value for property ResponseButton");
			}

			if (!(sender is Button))
			{
				throw new ArgumentException("Attached property ResponseButton can only be part of Button.");
			}
		}

		private static void OnDialogResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Every restriction-related property change calls CheckRestrictedArea, so the window is
		/// rechecked against the current settings.
		/// </summary>
		private static void OnRestrictedAreaMarginPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			RadWindow factoryIsRestricted = (RadWindow)d;
			factoryIsRestricted.CheckRestrictedArea();
		}

		private static void OnIsRestrictedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			RadWindow factoryIsRestricted = (RadWindow)d;
			factoryIsRestricted.CheckRestrictedArea();
		}

		private static void OnIsRestrictedWhenMaximized(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			RadWindow factoryIsRestricted = (RadWindow)d;
			factoryIsRestricted.CheckRestrictedArea();
		}

		/// <summary>
		/// Turning ShouldUpdateActiveState off forces IsInActiveState to true if it was false.
		/// Turning it on leaves IsInActiveState unchanged.
		/// </summary>
		private static void OnShouldUpdateActiveStatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			RadWindow radWindow = (RadWindow)d;

			if ((bool)e.NewValue == false && !radWindow.IsInActiveState)
			{
				radWindow.IsInActiveState = true;
			}
		}

		/// <summary>
		/// Rejects values outside the enum, such as (WindowStartupLocation)99, with
		/// InvalidCastException.
		/// </summary>
		private static void OnWindowStartupLocationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (!Enum.IsDefined(typeof(WindowStartupLocation), (WindowStartupLocation)e.NewValue))
			{
				throw new InvalidCastException("Invalid value for WindowStartupLocation");
			}
		}

		/// <summary>
		/// True for the eight edge and corner resize thumbs. It is false for titleThumb and for
		/// NONE.
		/// </summary>
		private static bool IsCompassThumb(Thumb t)
		{
			switch (RadWindow.GetThumbType(t))
			{
				case ThumbType.NorthWest:
				case ThumbType.NorthEast:
				case ThumbType.SouthEast:
				case ThumbType.SouthWest:
				case ThumbType.West:
				case ThumbType.North:
				case ThumbType.East:
				case ThumbType.South:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Null-tolerant, so template parts that may be absent can be passed directly.
		/// </summary>
		private static void SetElementVisibility(FrameworkElement frameworkElement, Visibility visibility)
		{
			if (frameworkElement != null)
			{
				frameworkElement.Visibility = visibility;
			}
		}

		/// <summary>
		/// True for the five thumb types listed, each of which includes a west or north side.
		/// South, East, SouthEast and titleThumb return false.
		/// </summary>
		private static bool IsWestOrNorthThumb(Thumb t)
		{
			switch (RadWindow.GetThumbType(t))
			{
				case ThumbType.NorthWest:
				case ThumbType.NorthEast:
				case ThumbType.SouthWest:
				case ThumbType.West:
				case ThumbType.North:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Does nothing for a null button. A focused TextBox's Text binding is pushed to its source
		/// first, because that binding updates on LostFocus by default, and pressing Enter would
		/// otherwise leave typed text uncommitted. The button is then focused and clicked through
		/// its automation Invoke pattern.
		/// </summary>
		private void InvokeButton(Button button)
		{
			if (button != null)
			{
				IInputElement focusedElement = FocusManagerHelper.GetFocusedElement(this);
				TextBox textbox = focusedElement as TextBox;
				if (textbox != null)
				{
					BindingExpression binding = textbox.GetBindingExpression(TextBox.TextProperty);
					if (binding != null)
					{
						binding.UpdateSource();
					}
				}

				button.Focus();

				ButtonAutomationPeer buttonPeer = new ButtonAutomationPeer(button);
				IInvokeProvider invokeProv = buttonPeer.GetPattern(PatternInterface.Invoke) as IInvokeProvider;

				if (invokeProv != null)
				{
					invokeProv.Invoke();
				}
			}
		}

		/// <summary>
		/// Collapses the content when the window is Minimized and shows it in every other state.
		/// </summary>
		private void UpdateContentVisibility()
		{
			SetElementVisibility(this.contentElement, this.WindowState != WindowState.Minimized ? Visibility.Visible : Visibility.Collapsed);
		}

		/// <summary>
		/// Clears the list before refilling so a reapplied template does not leave stale thumbs.
		/// Thumbs missing from the template are skipped, so the list can hold fewer than nine. Each
		/// thumb found is made non-hit-testable.
		/// </summary>
		private void LoadThumbControls()
		{
			this.thumbs.Clear();

			foreach (string name in thumbNames)
			{
				Thumb t = this.GetTemplateChild(name) as Thumb;
				if (t != null)
				{
					this.thumbs.Add(t);
					t.IsHitTestVisible = false;
				}
			}
		}

		private void LoadLayoutControls()
		{
			this.contentElement = this.GetTemplateChild("ContentElement") as FrameworkElement;
		}

		/// <summary>
		/// Attaches the Close, Minimize, Maximize and Restore window commands to left clicks on the
		/// matching header buttons.
		/// </summary>
		private void PutCommandsToButtons()
		{
			CommandsHelper.PutToElementLeftClick(WindowCommands.Close, this.GetTemplateChild("PART_CloseButton") as FrameworkElement);
			CommandsHelper.PutToElementLeftClick(WindowCommands.Minimize, this.GetTemplateChild("PART_MinimizeButton") as FrameworkElement);
			CommandsHelper.PutToElementLeftClick(WindowCommands.Maximize, this.GetTemplateChild("PART_MaximizeButton") as FrameworkElement);
			CommandsHelper.PutToElementLeftClick(WindowCommands.Restore, this.GetTemplateChild("PART_RestoreButton") as FrameworkElement);
		}

		/// <summary>
		/// Registers RadWindow as the style key with StyleManager, only when StyleManager is
		/// enabled.
		/// </summary>
		private void SetDefaultStyleKey()
		{
			if (StyleManager.IsEnabled)
			{
				StyleManager.SetDefaultStyleKey(this, typeof(RadWindow));
			}
		}

		/// <summary>
		/// Return looks for an Accept button and Escape for a Decline button. The target is the
		/// first enabled descendant Button carrying that attached value. When none matches,
		/// InvokeButton receives null and does nothing.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (e.Key == Key.Return || e.Key == Key.Escape)
			{
				ResponseButton searchedResponseButton = e.Key == Key.Return ? ResponseButton.Accept : ResponseButton.Decline;

				Button button = this.ChildrenOfType<Button>().FirstOrDefault(b => RadWindow.GetResponseButton(b) == searchedResponseButton && b.IsEnabled);
				this.InvokeButton(button);
			}
		}

        /// <summary>
        /// Short-circuits: if the base refuses to close, PreviewClosed is not raised at all.
        /// </summary>
        protected override bool OnClosing()
        {
            return base.OnClosing() && this.OnPreviewClosed();
        }

        /// <summary>
        /// A null Cancel counts as not cancelled. The method returns true when closing may proceed.
        /// </summary>
        protected virtual bool OnPreviewClosed()
        {
            WindowPreviewClosedEventArgs e = new WindowPreviewClosedEventArgs();
            this.OnPreviewClosed(e);
            return !(e.Cancel ?? false);
        }

		/// <summary>
		/// Raises the automation focus event only when the window itself receives focus, not one of
		/// its children.
		/// </summary>
		protected override void OnGotFocus(RoutedEventArgs e)
		{
			base.OnGotFocus(e);

			if (e.OriginalSource == this)
			{
                AutomationPeer peer = UIElementAutomationPeer.FromElement(this);
				if (peer != null)
				{
					peer.RaiseAutomationEvent(AutomationEvents.AutomationFocusChanged);
				}
			}
		}

		/// <summary>
		/// Returns early when focus leaves a descendant whose nearest RadWindow is this one. Moving
		/// focus between the window's own children therefore neither runs the base handler nor
		/// raises the automation event.
		/// </summary>
		protected override void OnLostFocus(RoutedEventArgs e)
		{
			if (e.OriginalSource != this && RadWindow.GetParentRadWindow(e.OriginalSource as DependencyObject) == this)
			{
				return;
			}

			base.OnLostFocus(e);

            AutomationPeer peer = UIElementAutomationPeer.FromElement(this);
			if (peer != null)
			{
				peer.RaiseAutomationEvent(AutomationEvents.AutomationFocusChanged);
			}
		}

		/// <summary>
		/// Base handling runs first, then the content area is shown or collapsed for the new state.
		/// </summary>
		protected override void OnWindowStateChanged(EventArgs args)
		{
			base.OnWindowStateChanged(args);
			this.UpdateContentVisibility();
		}

		/// <summary>
		/// Supplies the Owner property to the base class's owner-dependent logic.
		/// </summary>
		protected override ContentControl GetWindowOwner()
		{
			return this.Owner;
		}

		/// <summary>
		/// Supplies the WindowStartupLocation property to the base class.
		/// </summary>
		protected override WindowStartupLocation GetWindowStartupLocation()
		{
			return this.WindowStartupLocation;
		}

		/// <summary>
		/// After base closing, DialogResult and PromptResult are copied into the event args at that
		/// moment, so Closed handlers read the final values.
		/// </summary>
		protected override void OnClosed()
		{
			base.OnClosed();

			this.OnClosed(new WindowClosedEventArgs() { DialogResult = this.DialogResult, PromptResult = this.PromptResult });
		}

		/// <summary>
		/// Disabled automation returns no peer, Peers mode uses the base peer, and every other mode
		/// builds a RadWindowAutomationPeer.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			AutomationMode mode = AutomationManager.AutomationMode;
			switch (mode)
			{
				case AutomationMode.Disabled:
					return null;
				case AutomationMode.Peers:
					return base.OnCreateAutomationPeer();
				default:
					return new RadWindowAutomationPeer(this);
			}
		}
	}
}
