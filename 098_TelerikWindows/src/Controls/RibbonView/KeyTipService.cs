/*
 * Drives ribbon key tips: a service bound to one RadRibbonView listens on the root visual for the
 * access gesture, then shows one KeyTipControl popup per reachable tab, button, group or menu
 * entry. Typed letters narrow the visible tips by prefix until one tip matches exactly, and its
 * Activated delegate runs; that delegate usually pushes the current layer onto tipsStack and
 * collects the tips of the opened element, while Escape pops back a layer at a time. Arrow keys
 * switch to keyboard navigation, which moves over a flattened keyboardTips list by level and
 * screen position. Collection of new tips is deferred through the Dispatcher so that freshly
 * opened tabs, menus and popups have their containers. One static instance, plus a weak list of
 * registered ribbons, receives the static property callbacks.
 */
namespace Telerik.Windows.Controls.RibbonView
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using KeyTips;
    using RibbonView.Primitives;
    using Telerik.Windows.Controls.Animation;
    using Telerik.Windows.Controls.TabControl;

    /// <exclude/>
    public class KeyTipService : DependencyObject
    {
        /// <summary>
        /// Held weakly so the service does not keep the ribbon alive; once it is collected the
        /// Ribbon property yields null, and HandleKey detaches everything on the next key event.
        /// </summary>
        private readonly WeakReference ribbonRef;
        /// <summary>
        /// Flattened list walked by the arrow keys. GenerateKeyboardNavigationtips rebuilds it from
        /// the stacked layers, the current layer and initialTips.
        /// </summary>
        private readonly List<KeyTipControl> keyboardTips = new List<KeyTipControl>();
        /// <summary>
        /// Tips for the selected tab's content, gathered at session start with
        /// shouldAddTipsToKeyboardCollectionOnly. They never get a popup and only join keyboardTips
        /// while no layer has been pushed.
        /// </summary>
        private readonly List<KeyTipControl> initialTips = new List<KeyTipControl>();
        /// <summary>
        /// Tips whose element opened a drop-down popup, pushed in ShowChildrenTips. While it is
        /// non-empty, keyboardTips holds only the current layer, and Escape pops one entry and
        /// closes that element's popup.
        /// </summary>
        private readonly Stack<KeyTipControl> nestedPopupsStack = new Stack<KeyTipControl>();
        /// <summary>
        /// Elements of these types, or of subclasses, get a navigation-only tip even with no access
        /// text (see IsSupportedType and CheckTip).
        /// </summary>
        private readonly List<Type> supportedTypesForDropDownNavigation = new List<Type>()
        {
            typeof(RadButton),
            typeof(RadDropDownButton),
            typeof(RadSplitButton),
            typeof(RadToggleButton),
            typeof(RadRadioButton),
            typeof(RadMenuItem),
            typeof(RadListBoxItem),
            typeof(RadGalleryItem),
            typeof(ListBoxItem),
            typeof(RadComboBox)
        };

        /// <summary>
        /// Current layer of tips. Null means no session is running, and many methods treat a null
        /// check on it as the session test.
        /// </summary>
        private List<KeyTipControl> tips;
        /// <summary>
        /// Earlier layers, pushed by StartNewLayer and popped by BackToLayer. DetachHandlers sets
        /// it to null; after that, StartNewLayer no longer pushes.
        /// </summary>
        private Stack<List<KeyTipControl>> tipsStack = new Stack<List<KeyTipControl>>();
        /// <summary>
        /// The control that held keyboard focus when the session started. ClearSession gives focus
        /// back to it.
        /// </summary>
        private Control focusedElement;
        /// <summary>
        /// Popups currently hosting visible tips. ClosePopUps and HideVisualTips empty or trim it.
        /// </summary>
        private List<Popup> openPopups;
        /// <summary>
        /// Every element that received mouse or keyboard handlers, so that DetachHandlers and
        /// activation-mode changes can reach them all.
        /// </summary>
        private List<UIElement> openedRootVisuals;

        /// <summary>
        /// Computed once per service, and only while null. It is handed only to tips created in a
        /// row layer.
        /// </summary>
        private KeyTipsLineInfo lineInfo;
        private UIElement rootElement;
        /// <summary>
        /// Prefix typed so far in the current layer. ClosePopUps, BackToLayer and CheckTip reset it
        /// to empty.
        /// </summary>
        private string pressedKeys = string.Empty;
        /// <summary>
        /// True only for the layer started by activating a tab. CreateKeyTip passes lineInfo just
        /// for such layers.
        /// </summary>
        private bool isRowsLayer = false;
        private KeyTipControl currentKeyboardNavigationElement;
        private bool isKeyboardNavigationActive = false;
        /// <summary>
        /// Set when an arrow key arrives while a nested popup is open. HandleEscape then clears
        /// isKeyboardNavigationActive on the way back.
        /// </summary>
        private bool canChangeIsKeyboardNavigationActive = false;
        private bool isHandlersAttached;
        /// <summary>
        /// Together with isActivationKeyToggled, lets HandleKey ignore the activation key when it
        /// arrives again with the same toggle state.
        /// </summary>
        private Key previousKey = Key.None;
        private bool? isActivationKeyToggled = default(bool?);

        /// <summary>
        /// Identifies the KeyTipService.IsKeyTipsEnabled attached property.
        /// </summary>
        public static readonly DependencyProperty IsKeyTipsEnabledProperty = DependencyProperty.RegisterAttached("IsKeyTipsEnabled", typeof(bool), typeof(KeyTipService), new PropertyMetadata(false, OnIsKeyTipsEnabledPropertyChanged));
        /// <summary>
        /// Identifies the KeyTipService.AccessText attached property.
        /// </summary>
        public static readonly DependencyProperty AccessTextProperty = DependencyProperty.RegisterAttached("AccessText", typeof(string), typeof(KeyTipService), new PropertyMetadata(string.Empty));
        /// <summary>
        /// Identifies the KeyTipService.AltAccessText attached property.
        /// </summary>
        public static readonly DependencyProperty AltAccessTextProperty = DependencyProperty.RegisterAttached("AltAccessText", typeof(string), typeof(KeyTipService), new PropertyMetadata(string.Empty));
        /// <summary>
        /// Identifies the KeyTipService.Activation attached property.
        /// </summary>
        public static readonly DependencyProperty ActivationProperty = DependencyProperty.RegisterAttached("Activation", typeof(KeyTipActivation), typeof(KeyTipService), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the KeyTipService.AccessKey attached property.
        /// </summary>
        public static readonly DependencyProperty AccessKeyProperty = DependencyProperty.RegisterAttached("AccessKey", typeof(KeyGesture), typeof(KeyTipService), new PropertyMetadata(new KeyGesture(Key.LeftAlt)));

        /// <summary>
        /// Identifies the KeyTipService.ActivationMode attached property.
        /// </summary>
        public static readonly DependencyProperty ActivationModeProperty = DependencyProperty.RegisterAttached("ActivationMode", typeof(ActivationMode), typeof(KeyTipService), new PropertyMetadata(ActivationMode.KeyUp, OnActivationModePropertyChanged));
        
        /// <summary>
        /// Identifies the KeyTipService.AccessKeys attached property.
        /// </summary>
        public static readonly DependencyProperty AccessKeysProperty = DependencyProperty.RegisterAttached("AccessKeys", typeof(IEnumerable<KeyGesture>), typeof(KeyTipService), new PropertyMetadata(new List<KeyGesture>()));

        /// <summary>
        /// Ribbons that already own a service, compared by reference. CreateKeyTipService checks it
        /// so that a ribbon is registered only once.
        /// </summary>
        private static WeakReferenceList<RadRibbonView> ribbonReferences = new WeakReferenceList<RadRibbonView>();
        /// <summary>
        /// The most recently created service. The static callbacks for IsKeyTipsEnabled and
        /// ActivationMode act on this one instance, whichever element raised them.
        /// </summary>
        private static KeyTipService keytipServiceReference;

        /// <summary>
        /// When the ribbon is already loaded, handlers attach at once. The Loaded subscription
        /// below also dispatches AttachHandlers, and the isHandlersAttached guard keeps a second
        /// call from attaching twice.
        /// </summary>
        internal KeyTipService(RadRibbonView ribbon)
        {
            this.ribbonRef = new WeakReference(ribbon);
            this.openedRootVisuals = new List<UIElement>();
            this.openPopups = new List<Popup>();
            if (ribbon.IsLoaded)
            {
                this.AttachHandlers();
            }

            // DetachHandlers removes these two subscriptions as well, so after an Unloaded this
            // instance does not reattach on a later Loaded.
            this.Ribbon.Loaded += this.Ribbon_Loaded;
            this.Ribbon.Unloaded += this.Ribbon_Unloaded;
        }

        private RadRibbonView Ribbon
        {
            get
            {
                return this.ribbonRef.Target as RadRibbonView;
            }
        }

        /// <summary>
        /// Gets a value of the AccessKeysProperty for a specific element.
        /// </summary>
        public static IEnumerable<KeyGesture> GetAccessKeys(DependencyObject obj)
        {
            // The metadata default is an empty list. ShouldShowTips treats a null or empty
            // sequence as "fall back to AccessKey".
            return (IEnumerable<KeyGesture>)obj.GetValue(KeyTipService.AccessKeysProperty);
        }

        /// <summary>
        /// Sets a value to the specified element for the AccessKeysProperty.
        /// </summary>
        public static void SetAccessKeys(DependencyObject obj, IEnumerable<KeyGesture> value)
        {
            obj.SetValue(KeyTipService.AccessKeysProperty, value);
        }

        /// <summary>
        /// Gets a value of the IsKeyTipsEnabledProperty for a specific element.
        /// </summary>
        public static bool GetIsKeyTipsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(KeyTipService.IsKeyTipsEnabledProperty);
        }

        /// <summary>
        /// Sets a value to the specified element for the IsKeyTipsEnabledProperty.
        /// </summary>
        public static void SetIsKeyTipsEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(KeyTipService.IsKeyTipsEnabledProperty, value);
        }

        /// <summary>
        /// Gets a value of the AccessTextProperty for a specific element.
        /// </summary>
        public static string GetAccessText(DependencyObject obj)
        {
            return (string)obj.GetValue(KeyTipService.AccessTextProperty);
        }

        /// <summary>
        /// Sets a value to the specified element for the AccessTextProperty.
        /// </summary>
        public static void SetAccessText(DependencyObject obj, string value)
        {
            obj.SetValue(KeyTipService.AccessTextProperty, value);
        }

        /// <summary>
        /// Gets a value of the AltAccessTextProperty for a specific element.
        /// </summary>
        public static string GetAltAccessText(DependencyObject obj)
        {
            return (string)obj.GetValue(KeyTipService.AltAccessTextProperty);
        }

        /// <summary>
        /// Sets a value to the specified element for the AltAccessTextProperty.
        /// </summary>
        public static void SetAltAccessText(DependencyObject obj, string value)
        {
            obj.SetValue(KeyTipService.AltAccessTextProperty, value);
        }

        /// <summary>
        /// Gets a value of the AccessKeyProperty for a specific element.
        /// </summary>
        public static KeyGesture GetAccessKey(DependencyObject obj)
        {
            return (KeyGesture)obj.GetValue(KeyTipService.AccessKeyProperty);
        }

        /// <summary>
        /// Sets a value to the specified element for the AccessKeyProperty.
        /// </summary>
        public static void SetAccessKey(DependencyObject obj, KeyGesture value)
        {
            obj.SetValue(KeyTipService.AccessKeyProperty, value);
        }

        /// <summary>
        /// Gets a value of the ActivationProperty for a specific element.
        /// </summary>
        public static KeyTipActivation GetActivation(DependencyObject obj)
        {
            return (KeyTipActivation)obj.GetValue(KeyTipService.ActivationProperty);
        }

        /// <summary>
        /// Sets a value to the specified element for the ActivationProperty.
        /// </summary>
        public static void SetActivation(DependencyObject obj, KeyTipActivation value)
        {
            obj.SetValue(KeyTipService.ActivationProperty, value);
        }

        /// <summary>
        /// Gets a value of the ActivationModeProperty for a specific element.
        /// </summary>
        public static ActivationMode GetActivationMode(DependencyObject obj)
        {
            return (ActivationMode)obj.GetValue(KeyTipService.ActivationModeProperty);
        }

        /// <summary>
        /// Sets a value to the specified element for the ActivationModeProperty.
        /// </summary>
        public static void SetActivationMode(DependencyObject obj, ActivationMode value)
        {
            obj.SetValue(KeyTipService.ActivationModeProperty, value);
        }

        /// <summary>
        /// Registers the ribbon and creates a service only when the ribbon is not already in
        /// ribbonReferences. The new instance replaces any previous static reference.
        /// </summary>
        internal static void CreateKeyTipService(RadRibbonView ribbon)
        {
            RadRibbonView r = ribbonReferences.FirstOrDefault(x => x == ribbon);
            if (r == null)
            {
                KeyTipService.keytipServiceReference = new KeyTipService(ribbon);
                ribbonReferences.Add(ribbon);
            }
        }

        internal static bool IsKeyboardNavigationActive(RadRibbonView ribbon)
        {
            RadRibbonView associatedRibbon = ribbonReferences.FirstOrDefault(x => x == ribbon);

            // This is true only when the ribbon is registered in ribbonReferences.
            // DetachHandlers removes the ribbon from that list and also nulls
            // keytipServiceReference, so after a detach the result is false.
            return associatedRibbon != null && keytipServiceReference != null && keytipServiceReference.isKeyboardNavigationActive;
        }

        /// <summary>
        /// Ends the current tip session and resets all navigation state. The service itself stays
        /// attached, so a later activation gesture can start a new session.
        /// </summary>
        internal void ClearSession()
        {
            // Captured before tips is nulled. The application menu further down is closed only
            // when a session was actually running.
            bool hasKeyTips = this.tips != null;
            if (hasKeyTips)
            {
                foreach (KeyTipControl keyTip in this.tips)
                {
                    // Only tips of the current layer lose their mouse handler here. Tips in
                    // stacked layers keep theirs.
                    keyTip.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.ClearSessionHandler));
                }
            }

            this.isActivationKeyToggled = default(bool?);
            this.tips = null;
            if (this.tipsStack != null)
            {
                this.tipsStack.Clear();
            }

            // Focus goes back to the pre-session control before the popups and menu close.
            if (this.focusedElement != null)
            {
                this.focusedElement.Focus();
                this.focusedElement = null;
            }

            // Closes the drop-down popups opened through nested tips. ClosePopUps at the end
            // closes the tip popups themselves.
            this.CloseAllActivePopups();

            if (hasKeyTips && this.Ribbon.ApplicationMenu != null && this.Ribbon.IsApplicationMenuOpen)
            {
                this.Ribbon.IsApplicationMenuOpen = false;
            }

            this.keyboardTips.Clear();
            this.initialTips.Clear();
            this.nestedPopupsStack.Clear();

            // Resets the visual state while the element reference is still set; nulling it first
            // would leave the control stuck in its keyboard-focused look.
            this.UnfocusKeyboardNavigationElement();
            this.currentKeyboardNavigationElement = null;
            this.isKeyboardNavigationActive = false;
            this.previousKey = Key.None;

            this.ClosePopUps();
        }

        /// <summary>
        /// A true value on a RadRibbonView creates or reuses a service. Any other change, including
        /// false or true on an element that is not a ribbon, detaches the single static instance,
        /// whichever ribbon it serves.
        /// </summary>
        private static void OnIsKeyTipsEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRibbonView ribbon = d as RadRibbonView;

            if ((bool)e.NewValue && ribbon != null)
            {
                CreateKeyTipService(ribbon);
            }
            else if (KeyTipService.keytipServiceReference != null)
            {
                keytipServiceReference.DetachHandlers();
            }
        }

        /// <summary>
        /// Turns a key into the text compared against AccessTextLower. For example, Key.A becomes
        /// "a", Key.D5 and Key.NumPad5 both become "5", and Key.F1 becomes "f1".
        /// </summary>
        private static string GetString(Key key)
        {
            string result = key.ToString().ToLower();
            int intValue = (int)key;
            
            if (intValue >= (int)Key.NumPad0 && intValue <= (int)Key.NumPad9)
            {
                result = (intValue - (int)Key.NumPad0).ToString();
            }

            if (intValue >= (int)Key.D0 && intValue <= (int)Key.D9)
            {
                result = (intValue - (int)Key.D0).ToString();
            }

            return result;
        }

        /// <summary>
        /// Only the four arrow keys switch a session into keyboard navigation.
        /// </summary>
        private static bool ShouldActivateKeyboardNavigation(Key key)
        {
            switch (key)
            {
                case Key.Left:
                case Key.Up:
                case Key.Right:
                case Key.Down:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Runs an element through UI Automation in a fixed order: expand/collapse, selection item,
        /// toggle, menu-item click, invoke, then plain ListBoxItem selection. Returns true when the
        /// action is final and the caller should end the session. Returns false when the element
        /// only opened or got selected, so child tips may follow, or when nothing applied.
        /// </summary>
        private static bool ExecuteAutomation(System.Windows.UIElement element)
        {
            FrameworkElementAutomationPeer elementPeer = UIElementAutomationPeer.FromElement(element) as FrameworkElementAutomationPeer;
            if (elementPeer == null)
            {
                elementPeer = UIElementAutomationPeer.CreatePeerForElement(element) as FrameworkElementAutomationPeer;
            }

            if (elementPeer != null)
            {
                // For a ribbon gallery, the patterns come from its popup button, so both the
                // element and its peer are replaced.
                if (element is RadRibbonGallery)
                {
                    element = ((RadRibbonGallery)element).PopupButtonElement;
                    elementPeer = UIElementAutomationPeer.CreatePeerForElement(element) as FrameworkElementAutomationPeer;
                }

                element.Focus();

                IExpandCollapseProvider expProvider = elementPeer.GetPattern(PatternInterface.ExpandCollapse) as IExpandCollapseProvider;
                if (expProvider != null)
                {
                    // After expanding, a drop-down button's own command is run too. The false
                    // result keeps the session alive so ShowChildrenTips can look for the opened
                    // popup.
                    expProvider.Expand();
                    RadDropDownButton dropDownButton = element as RadDropDownButton;
                    if (dropDownButton != null && dropDownButton.Command != null)
                    {
                        dropDownButton.Command.Execute(dropDownButton.CommandParameter);
                    }

                    return false;
                }

                ISelectionItemProvider selectionProvider = elementPeer.GetPattern(PatternInterface.Selection) as ISelectionItemProvider;
                if (selectionProvider != null)
                {
                    // Uses the provider returned for PatternInterface.Selection only when it is an
                    // ISelectionItemProvider.
                    selectionProvider.Select();
                    return false;
                }

                IToggleProvider toggleProvider = elementPeer.GetPattern(PatternInterface.Toggle) as IToggleProvider;
                if (toggleProvider != null)
                {
                    // Toggling through automation does not run the button's command here, so the
                    // commands of toggle and radio buttons are executed explicitly.
                    toggleProvider.Toggle();
                    RadToggleButton toggleButton = element as RadToggleButton;
                    if (toggleButton != null && toggleButton.Command != null)
                    {
                        toggleButton.Command.Execute(toggleButton.CommandParameter);
                    }

                    RadRadioButton radioButton = element as RadRadioButton;
                    if (radioButton != null && radioButton.Command != null)
                    {
                        radioButton.Command.Execute(radioButton.CommandParameter);
                    }

                    return true;
                }

                RadMenuItem dropDownMenuItem = element as RadMenuItem;
                if (dropDownMenuItem != null)
                {
                    dropDownMenuItem.OnClickImpl();
                    return true;
                }

                IInvokeProvider invokerProvider = elementPeer.GetPattern(PatternInterface.Invoke) as IInvokeProvider;
                if (invokerProvider != null)
                {
                    invokerProvider.Invoke();
                    return true;
                }
            }

            // Reached when the element has no peer, or no pattern above matched. List items are
            // then selected directly.
            ListBoxItem lbi = element as ListBoxItem;
            if (lbi != null)
            {
                lbi.IsSelected = true;
                return true;
            }

            RadListBoxItem rlbi = element as RadListBoxItem;
            if (rlbi != null)
            {
                rlbi.IsSelected = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Yields null when focus is on something that is not a Control.
        /// </summary>
        private static Control GetFocusedElement()
        {
            return Keyboard.FocusedElement as Control;
        }

        /// <summary>
        /// Works out the tip type, level and target element for a child that qualifies for a tip. A
        /// true return tells CheckTip to create no tip; that happens only for an expanded group
        /// with no AltAccessText or no visible dialog launcher. Level Empty, used inside popups, is
        /// kept in every branch.
        /// </summary>
        private static bool PreparePropertiesForKeyTipControl(UIElement child, bool isKeyTipControlExists, ref KeyTipLevel level, ref string accessText, out UIElement realElement, out KeyTipType type)
        {
            // isKeyTipControlExists is CheckTip's internalChecking: true for elements with access
            // text, giving type Ribbon, and false for new navigation-only elements, giving type
            // Other.
            type = isKeyTipControlExists ? KeyTipType.Ribbon : KeyTipType.Other;
            level = ((FrameworkElement)child).Name == "DialogLauncher" && level != KeyTipLevel.Empty ? KeyTipLevel.Level3 : level;
            realElement = child;

            RadRibbonGroup group = child as RadRibbonGroup;
            if (group != null)
            {
                type = KeyTipType.RibbonGroup;
                // A collapsed group is reached through its collapsed button at Level3.
                if (group.Variant == RibbonGroupVariant.Collapsed)
                {
                    realElement = group.CollapsedButton;
                    level = level == KeyTipLevel.Empty ? level : KeyTipLevel.Level3;
                }
                else
                {
                    // An expanded group's tip targets the dialog launcher and uses the alternate
                    // text. For example, with AccessText "g" and AltAccessText "x", CheckTip
                    // passes "g", but this branch replaces it with "x" and points realElement at
                    // DialogLauncherButton.
                    level = level == KeyTipLevel.Empty ? level : KeyTipLevel.Level4;
                    type = KeyTipType.GroupChrome;

                    string text = GetAltAccessText(child);
                    if (string.IsNullOrEmpty(text) || group.DialogLauncherVisibility != Visibility.Visible)
                    {
                        return true;
                    }

                    if (group.GroupChrome != null)
                    {
                        realElement = group.GroupChrome.DialogLauncherButton;
                    }

                    accessText = text;
                }
            }
            else
            {
                IRibbonButton button = child as IRibbonButton;
                if (button != null)
                {
                    // Any size other than Large or Small counts as medium.
                    if (button.CurrentSize == ButtonSize.Large)
                    {
                        type = KeyTipType.LargeButton;
                    }
                    else if (button.CurrentSize == ButtonSize.Small)
                    {
                        type = KeyTipType.SmallButton;
                    }
                    else
                    {
                        type = KeyTipType.MediumButton;
                    }
                }

                RadGallery gallery = child as RadGallery;
                if (gallery != null)
                {
                    type = KeyTipType.Gallery;
                }

                RadRibbonGallery ribbonGalery = child as RadRibbonGallery;
                if (ribbonGalery != null)
                {
                    // A compressed gallery is opened through its collapsed button, otherwise
                    // through its popup button.
                    realElement = ribbonGalery.IsCompressed ? ribbonGalery.CollapsedButtonElement : ribbonGalery.PopupButtonElement;
                }
            }

            return false;
        }

        /// <summary>
        /// Moves the key handler of every recorded root visual from the old event to the new one.
        /// It reacts to an ActivationMode change on any element, and only for the static instance.
        /// </summary>
        private static void OnActivationModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (keytipServiceReference == null)
            {
                return;
            }

            RoutedEvent oldEvent = GetEventFromActivationMode((ActivationMode)e.OldValue);
            RoutedEvent newEvent = GetEventFromActivationMode((ActivationMode)e.NewValue);

            if (keytipServiceReference.openedRootVisuals != null)
            {
                foreach (UIElement item in keytipServiceReference.openedRootVisuals)
                {
                    keytipServiceReference.DetachKeyboardEvents(item, oldEvent);
                    keytipServiceReference.AttachKeyboardEvents(item, newEvent);
                }
            }
        }

        /// <summary>
        /// KeyUp and any unknown value both map to KeyUpEvent, the property's default mode.
        /// </summary>
        private static RoutedEvent GetEventFromActivationMode(ActivationMode mode)
        {
            switch (mode)
            {
                case ActivationMode.PreviewKeyDown:
                    return UIElement.PreviewKeyDownEvent;
                case ActivationMode.KeyDown:
                    return UIElement.KeyDownEvent;
                case ActivationMode.KeyUp:
                // fallthrough
                default:
                    return UIElement.KeyUpEvent;
            }
        }

        /// <summary>
        /// Shared by window, ribbon, mouse and tip events. Each of them simply ends the session.
        /// </summary>
        private void ClearSessionHandler(object sender, System.EventArgs e)
        {
            this.ClearSession();
        }

        /// <summary>
        /// Appends the key's text to pressedKeys and looks for an exact match among visible tips of
        /// the current layer. An exact match runs the tip if it is enabled, and still reports
        /// success if it is not. Otherwise, tips starting with the new prefix stay and the rest are
        /// hidden. For example, with tips "fa", "fb" and "n": "f" hides "n" and stores "f", then
        /// "b" matches "fb" exactly. With no candidates, false is returned and the prefix is left
        /// unchanged.
        /// </summary>
        private bool CheckTips(Key key)
        {
            if (this.tips == null)
            {
                return false;
            }

            bool anySuccess = true;

            string pressed = GetString(key);
            string newPressedKeys = this.pressedKeys + pressed;

            KeyTipControl firstOrDefault = this.tips.FirstOrDefault(t => t.AccessTextLower == newPressedKeys && t.Element != null && t.Element.Visibility == Visibility.Visible);
            if (firstOrDefault != null)
            {
                if (firstOrDefault.IsEnabled)
                {
                    firstOrDefault.Activated();
                    this.SetCurrentKeyboardNavigationElement(firstOrDefault);
                }
            }
            else
            {
                IEnumerable<KeyTipControl> results = this.tips.Where(t => t.AccessTextLower.StartsWith(newPressedKeys));
                if (results.Count() > 0)
                {
                    this.HideVisualTips(this.tips.Except(results));
                    this.pressedKeys = newPressedKeys;
                }
                else
                {
                    anySuccess = false;
                }
            }

            return anySuccess;
        }

        private void HideVisualTips(IEnumerable<KeyTipControl> tipsToHide)
        {
            // Navigation-only tips have no popup to close. The popup's child is detached so the
            // KeyTipControl can be hosted again later.
            foreach (KeyTipControl tip in tipsToHide.Where(x => x.ParentPopup != null && !x.IsKeyboardNavigationElementOnly))
            {
                tip.ParentPopup.Child = null;
                tip.ParentPopup.IsOpen = false;
                this.openPopups.Remove(tip.ParentPopup);
            }
        }

        /// <summary>
        /// Popup children are detached before closing because an element can have only one logical
        /// parent, and OpenPopUps wraps the same KeyTipControl in a new Popup.
        /// </summary>
        private void ClosePopUps()
        {
            if (this.openPopups != null)
            {
                foreach (Popup popup in this.openPopups)
                {
                    popup.Child = null;
                    popup.IsOpen = false;
                }

                this.openPopups.Clear();
            }

            this.pressedKeys = string.Empty;
        }

        /// <summary>
        /// Focuses the element and raises its KeyTipActivation event, if one is attached. Then,
        /// unless the caller already handled it, the element runs through automation, and the
        /// session ends when that reports a final action.
        /// </summary>
        private void Execute(UIElement element, bool executed)
        {
            if (element == null)
            {
                return;
            }

            element.Focus();
            KeyTipActivation activation = GetActivation(element);
            if (activation != null)
            {
                activation.RaiseActivatedEvent(element);
            }

            if (!executed && ExecuteAutomation(element))
            {
                this.ClearSession();
            }
        }

        /// <summary>
        /// Deferred to Loaded priority so that the window and the full visual tree exist when the
        /// root is looked up.
        /// </summary>
        private void Ribbon_Loaded(object sender, RoutedEventArgs e)
        {
            this.Dispatch(this.AttachHandlers);
        }

        /// <summary>
        /// Finds the top visual ancestor and, when the ribbon sits in a Window, uses the window as
        /// root instead. Moving, resizing or deactivating the window, and resizing the ribbon, all
        /// end the session. Keyboard and mouse handlers go on the root, and nothing is attached
        /// while no root is found.
        /// </summary>
        private void AttachHandlers()
        {
            if (this.isHandlersAttached)
            {
                return;
            }

            Window owner = this.Ribbon.ParentOfType<Window>();
            this.rootElement = this.GetRootVisual();

            if (this.Ribbon != null && this.rootElement != null)
            {
                this.isHandlersAttached = true;

                if (owner != null)
                {
                    owner.LocationChanged += this.ClearSessionHandler;
                    owner.StateChanged += this.ClearSessionHandler;
                    owner.Deactivated += this.ClearSessionHandler;
                    this.rootElement = owner;
                }

                this.Ribbon.SizeChanged += this.ClearSessionHandler;
                AttachGestureHandlers(this.rootElement);
            }
        }

        private void Ribbon_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DetachHandlers();
        }

        /// <summary>
        /// Ends the session first, while the layers and popups still exist to be closed. Then it
        /// unsubscribes from every source and unregisters the ribbon. It also clears the static
        /// reference, so IsKeyboardNavigationActive reports false afterward.
        /// </summary>
        private void DetachHandlers()
        {
            this.ClearSession();

            if (this.Ribbon != null)
            {
                this.Ribbon.SizeChanged -= this.ClearSessionHandler;
                this.Ribbon.Loaded -= this.Ribbon_Loaded;
                this.Ribbon.Unloaded -= this.Ribbon_Unloaded;
            }

            Window owner = this.rootElement as Window;
            if (owner != null)
            {
                owner.LocationChanged -= this.ClearSessionHandler;
                owner.StateChanged -= this.ClearSessionHandler;
                owner.Deactivated -= this.ClearSessionHandler;
            }

            if (this.openedRootVisuals != null && this.Ribbon != null)
            {
                // Removal uses the current activation mode. Handlers attached under an earlier
                // mode have already been moved by OnActivationModePropertyChanged.
                RoutedEvent activationEvent = GetEventFromActivationMode(GetActivationMode(this.Ribbon));
                foreach (UIElement item in this.openedRootVisuals)
                {
                    this.DetachKeyboardEvents(item, activationEvent);
                    item.RemoveHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.ClearSessionHandler));
                }
            }

            RadRibbonView ribbon = ribbonReferences.FirstOrDefault(x => x == this.Ribbon);
            if (ribbon != null)
            {
                ribbonReferences.Remove(this.Ribbon);
            }

            this.openedRootVisuals = null;
            this.rootElement = null;
            this.tips = null;
            this.tipsStack = null;
            this.focusedElement = null;
            this.isHandlersAttached = false;
            keytipServiceReference = null;

            this.UnfocusKeyboardNavigationElement();
            this.currentKeyboardNavigationElement = null;
            this.initialTips.Clear();
            this.keyboardTips.Clear();
            this.nestedPopupsStack.Clear();
            this.isKeyboardNavigationActive = false;
        }

        /// <summary>
        /// Converts the ribbon's bounds into root coordinates once, adding the content height when
        /// the ribbon is minimized, and derives four horizontal lines from them. For example, with
        /// a top of 20 and a height of 100: LineA = 20 + 37 - 5 = 52, LineB = 70, LineC = 91, LineD
        /// = 120 - 5 = 115.
        /// </summary>
        private void CalculateLineInfo()
        {
            if (this.lineInfo == null && this.Ribbon != null)
            {
                Rect bounds = Rect.Empty;
                try
                {
                    double ribbonHeight = this.Ribbon.IsMinimized ? this.Ribbon.ContentHeight + this.Ribbon.ActualHeight : this.Ribbon.ActualHeight;
                    // A failing transform leaves bounds at Rect.Empty instead of throwing out of
                    // the session start.
                    bounds = this.Ribbon.TransformToVisual(this.rootElement).TransformBounds(new Rect(0, 0, this.Ribbon.ActualWidth, ribbonHeight));
                }
                catch
                {
                }

                this.lineInfo = new KeyTipsLineInfo()
                {
                    LineA = bounds.Top + (0.370 * bounds.Height) - 5,
                    LineB = bounds.Top + (0.550 * bounds.Height) - 5,
                    LineC = bounds.Top + (0.760 * bounds.Height) - 5,
                    LineD = bounds.Bottom - 5
                };
            }
        }

        /// <summary>
        /// Receives whichever key event the activation mode selects, not only KeyUp. It is attached
        /// with handledEventsToo, and marks the event handled when HandleKey consumed it.
        /// </summary>
        private void RibbonKeyUp(object sender, KeyEventArgs e)
        {
            e.Handled = this.HandleKey(e);
        }

        /// <summary>
        /// Routes one key event. Escape steps back through the session, and the access gesture
        /// toggles the session. Space or Enter runs the current navigation element, arrows
        /// navigate, and any other key goes to letter matching. Keys are ignored while no session
        /// is running.
        /// </summary>
        private bool HandleKey(KeyEventArgs args)
        {
            if (this.Ribbon == null)
            {
                this.DetachHandlers();
                return false;
            }

            bool handled = false;
            bool hasKeyTips = this.tips != null;
            // While Alt is held the real key arrives as SystemKey, so it is unwrapped before any
            // comparison.
            Key key = args.Key == Key.System ? args.SystemKey : args.Key;

            if (key == Key.Escape && hasKeyTips != false)
            {
                handled = this.HandleEscape();
            }
            else
            {
                if (this.ShouldShowTips(args))
                {
                    // The same activation key arriving again with an unchanged toggle state, as
                    // with repeated events of a held key, does not toggle the session a second
                    // time.
                    if (this.previousKey != key || this.isActivationKeyToggled != args.IsToggled)
                    {
                        handled = this.ActivateKeyTips(args, hasKeyTips);
                        this.isActivationKeyToggled = args.IsToggled;
                    }
                }
                else if (hasKeyTips)
                {
                    if (key == Key.Space || key == Key.Return)
                    {
                        this.ExecuteCurrentKeyboardNavigationElement();
                        // Returns early, so previousKey is not updated for Space or Enter.
                        return true;
                    }

                    this.TryToActivateKeyboardNavigation(key);

                    // Once navigation is active with the backstage open, arrows are left to the
                    // backstage itself.
                    if (this.isKeyboardNavigationActive && this.Ribbon.IsBackstageOpen)
                    {
                        return handled;
                    }

                    // Yields null for non-arrow keys or when no current element exists, and those
                    // keys are then treated as tip letters.
                    KeyTipControl nextItem = this.TryGetNextKeyboardNavigationItem(key);
                    if (nextItem == null)
                    {
                        handled = this.CheckTips(key);
                    }
                    else
                    {
                        this.SetCurrentKeyboardNavigationElementAndActivate(nextItem);
                        handled = true;
                    }
                }
            }

            this.previousKey = key;
            return handled;
        }

        /// <summary>
        /// A non-empty AccessKeys list takes priority over the single AccessKey. A gesture counts
        /// as pressed when it matches the event, or when its key equals SystemKey, the form that
        /// Alt-held keys arrive in.
        /// </summary>
        private bool ShouldShowTips(KeyEventArgs args)
        {
            IEnumerable<KeyGesture> accessKeys = GetAccessKeys(this.Ribbon);
            KeyGesture accessKey = GetAccessKey(this.Ribbon);
            Key altKey = args.SystemKey;

            if (accessKeys != null && accessKeys.Count() > 0)
            {
                return accessKeys.Any(x => x != null && (x.Matches(null, args) || x.Key == altKey));
            }
            else
            {
                if (GetAccessKey(this.Ribbon).Matches(null, args) || accessKey.Key == altKey)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Toggles the session. It closes an open application menu, ends a running session, or
        /// shows the root layer. Key presses from a TextBox inside the ribbon or backstage return
        /// false and are left to the text box; every other path reports the event as handled.
        /// </summary>
        private bool ActivateKeyTips(KeyEventArgs args, bool hasTips)
        {
            TextBox textBox = args.OriginalSource as TextBox;
            this.isKeyboardNavigationActive = false;

            if (textBox != null)
            {
                var sourceRibbon = textBox.ParentOfType<RadRibbonView>();
                if (sourceRibbon != null)
                {
                    return false;
                }

                var sourceBackstage = textBox.ParentOfType<RadRibbonBackstage>();
                if (sourceBackstage != null)
                {
                    return false;
                }
            }

            if (this.Ribbon.IsApplicationMenuOpen && this.Ribbon.ApplicationMenu != null)
            {
                this.Ribbon.IsApplicationMenuOpen = false;
                if (hasTips)
                {
                    this.ClearSession();
                }
            }
            else
            {
                if (hasTips)
                {
                    this.ClearSession();
                }
                else
                {
                    this.ShowTips();
                }
            }

            return true;
        }

        /// <summary>
        /// The first arrow of a session enters navigation mode and hides the letter popups. With a
        /// nested popup open, the mode stays off and only the flag for HandleEscape is set, while
        /// keyboardTips is rebuilt either way.
        /// </summary>
        private void TryToActivateKeyboardNavigation(Key key)
        {
            if (!this.isKeyboardNavigationActive && ShouldActivateKeyboardNavigation(key))
            {
                this.canChangeIsKeyboardNavigationActive = this.nestedPopupsStack.Count > 0;
                this.isKeyboardNavigationActive = !(this.nestedPopupsStack.Count > 0);
                this.GenerateKeyboardNavigationtips();

                if (this.isKeyboardNavigationActive)
                {
                    this.ClosePopUps();
                }
            }
        }

        /// <summary>
        /// Chooses the next element for an arrow key relative to the current one. Left and Right
        /// stay on the same level and wrap to the last or the leftmost item of that level. Up tries
        /// the same level, then the selected tab when moving up into Level1, then the previous
        /// level. Down tries the same level and then the next level, with special rules for Level1
        /// and for Levels 3 and 4. Tab and other keys return null.
        /// </summary>
        private KeyTipControl TryGetNextKeyboardNavigationItem(Key direction)
        {
            KeyTipControl nextItem = null;

            if (this.currentKeyboardNavigationElement != null)
            {
                KeyTipLevel level = this.currentKeyboardNavigationElement.Level;
                switch (direction)
                {
                    case Key.Tab:
                        break;
                    case Key.Left:
                        {
                            // "Last" and "first" mean order in keyboardTips among the items
                            // IsNextNavigationItem accepts, not the nearest on screen.
                            nextItem = this.GetLastNavigationItem(level, direction) ?? this.GetLastItemFromLevel(level);
                        }
                        break;
                    case Key.Right:
                        {
                            nextItem = this.GetFirstNavigationItem(level, direction) ?? this.GetFirstItemFromLevel(level);
                        }
                        break;
                    case Key.Up:
                        {
                            var previousLevel = GetPreviosLevel(this.currentKeyboardNavigationElement.Level);
                            var shouldGetTheCurrentlyOpenTab = previousLevel == KeyTipLevel.Level1;
                            nextItem = this.GetLastNavigationItem(level, direction) ?? (shouldGetTheCurrentlyOpenTab ? this.GetKeyTipControlForTheCurrentlySelectedTab() : this.GetLastNavigationItem(previousLevel, direction));
                        }
                        break;
                    case Key.Down:
                        {
                            var nextLevel = GetNextLevel(this.currentKeyboardNavigationElement.Level);
                            var shouldGetTheFirstElementFromTheCurrentLevel = level == KeyTipLevel.Level1;

                            nextItem = this.GetFirstNavigationItem(level, direction);
                            if (nextItem == null)
                            {
                                // From a tab on Level1, Down goes to the leftmost Level2 item,
                                // whatever its distance from the tab.
                                if (level == KeyTipLevel.Level1)
                                {
                                     nextItem = this.GetFirstItemFromLevel(nextLevel);
                                }
                                else if (nextLevel == KeyTipLevel.Level3 || nextLevel == KeyTipLevel.Level4)
                                {
                                    nextItem = this.GetAppropriateLevelItem(nextLevel, direction);
                                }
                                else
                                {
                                    nextItem = this.GetFirstNavigationItem(nextLevel, direction);
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

            return nextItem;
        }

        /// <summary>
        /// Picks the earliest candidate in keyboardTips order.
        /// </summary>
        private KeyTipControl GetFirstNavigationItem(KeyTipLevel level, Key direction)
        {
            return this.keyboardTips.FirstOrDefault(x => this.IsNextNavigationItem(x, level, direction));
        }

        private KeyTipControl GetLastNavigationItem(KeyTipLevel level, Key direction)
        {
            return this.keyboardTips.LastOrDefault(x => this.IsNextNavigationItem(x, level, direction));
        }

        /// <summary>
        /// Last entry in list order whose element is a selected RadRibbonTab.
        /// </summary>
        private KeyTipControl GetKeyTipControlForTheCurrentlySelectedTab()
        {
            return this.keyboardTips.LastOrDefault(x => x.Element is RadRibbonTab && (x.Element as RadRibbonTab).IsSelected);
        }

        /// <summary>
        /// OrderBy is stable, so among equal X values the earlier list entry wins.
        /// </summary>
        private KeyTipControl GetFirstItemFromLevel(KeyTipLevel level)
        {
            return this.keyboardTips.OrderBy(x => x.ElementPosition.X).FirstOrDefault(x => x.Level == level);
        }

        /// <summary>
        /// Prefers a close item below on the given level. For Level3 it then falls back to the
        /// first item, in list order, lying to the right of the current one; for Level4, to the
        /// first item of the level.
        /// </summary>
        private KeyTipControl GetAppropriateLevelItem(KeyTipLevel level, Key direction)
        {
            KeyTipControl nextItem = null;

            nextItem = this.GetFirstNavigationItem(level, direction);
            if (nextItem == null && level == KeyTipLevel.Level3)
            {
                nextItem = this.keyboardTips.FirstOrDefault(x => x.Level == level && this.currentKeyboardNavigationElement.ElementPosition.X < x.ElementPosition.X);
            }
            else if (nextItem == null && level == KeyTipLevel.Level4)
            {
                nextItem = this.keyboardTips.FirstOrDefault(x => x.Level == level);
            }

            return nextItem;
        }

        private KeyTipControl GetLastItemFromLevel(KeyTipLevel level)
        {
            return this.keyboardTips.LastOrDefault(x => x.Level == level);
        }

        /// <summary>
        /// item1 is the candidate and item2 the current element. The candidate must lie strictly in
        /// the arrow's direction, be close on the other axis by AreClose, and share the requested
        /// level. For example, with the current element at (100, 40), a candidate at (60, 42) on
        /// that level passes for Left when AreClose holds. Tab accepts every candidate.
        /// </summary>
        private bool IsNextNavigationItem(KeyTipControl item1, KeyTipLevel level, Key direction)
        {
            bool areCoupledElements = item1.Level == level;

            KeyTipControl item2 = this.currentKeyboardNavigationElement;

            bool closeElements;
            switch (direction)
            {
                case Key.Left:
                case Key.Right:
                    closeElements = item1.AreClose(item2, isVertical: true);
                    break;
                default:
                    closeElements = item1.AreClose(item2, isVertical: false);
                    break;
            }

            switch (direction)
            {
                case Key.Left:
                    if (item1.ElementPosition.X < item2.ElementPosition.X)
                    {
                        if (closeElements)
                        {
                            return areCoupledElements;
                        }
                    }

                    break;
                case Key.Right:
                    if (item1.ElementPosition.X > item2.ElementPosition.X)
                    {
                        if (closeElements)
                        {
                            return areCoupledElements;
                        }
                    }

                    break;
                case Key.Up:
                    if (item1.ElementPosition.Y < item2.ElementPosition.Y)
                    {
                        if (closeElements)
                        {
                            return areCoupledElements;
                        }
                    }

                    break;
                case Key.Down:
                    if (item1.ElementPosition.Y > item2.ElementPosition.Y)
                    {
                        if (closeElements)
                        {
                            return areCoupledElements;
                        }
                    }

                    break;
                case Key.Tab:
                    return true;
                default:
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Matches the exact type or any subclass of a listed type.
        /// </summary>
        private bool IsSupportedType(Type type)
        {
            foreach (Type t in this.supportedTypesForDropDownNavigation)
            {
                if (type.IsSubclassOf(t) || type == t)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Makes the item current and, for an enabled tab or backstage item that is not yet
        /// selected, runs its tip action so its contents become the next layer, unless the ribbon
        /// is minimized. Focus moves to the element in every case.
        /// </summary>
        private void SetCurrentKeyboardNavigationElementAndActivate(KeyTipControl item)
        {
            this.SetCurrentKeyboardNavigationElement(item);

            bool isEnabled = item.Element.IsEnabled;
            if (isEnabled)
            {
                if (item.Type == KeyTipType.TabItem || item.Type == KeyTipType.BackstageItem)
                {
                    RadRibbonBackstageItem backstageItem = item.Element as RadRibbonBackstageItem;
                    RadRibbonTab tab = item.Element as RadRibbonTab;
                    if ((backstageItem != null && !backstageItem.IsSelected) || tab != null && !tab.IsSelected)
                    {
                        if (!this.Ribbon.IsMinimized)
                        {
                            item.Activated();
                        }
                    }
                }
            }

            item.Element.Focus();
        }

        /// <summary>
        /// Uses the template's KeyboardFocused state and falls back to MouseOver when GoToState
        /// reports that the template has no such state.
        /// </summary>
        private void FocusKeyboardNavigationElement()
        {
            if (this.currentKeyboardNavigationElement == null || this.currentKeyboardNavigationElement.Element == null)
            {
                return;
            }

            Control item = this.currentKeyboardNavigationElement.Element as Control;
            if (!VisualStateManager.GoToState(item, "KeyboardFocused", false))
            {
                VisualStateManager.GoToState(item, "MouseOver", false);
            }
        }

        /// <summary>
        /// Without a KeyboardUnfocused state, the control returns to Normal or Disabled, and tabs
        /// always return to Normal.
        /// </summary>
        private void UnfocusKeyboardNavigationElement()
        {
            if (this.currentKeyboardNavigationElement == null || this.currentKeyboardNavigationElement.Element == null)
            {
                return;
            }

            Control item = this.currentKeyboardNavigationElement.Element as Control;
            if (!VisualStateManager.GoToState(item, "KeyboardUnfocused", false))
            {
                string state = item.IsEnabled ? "Normal" : "Disabled";
                if (item is RadRibbonTab)
                {
                    state = "Normal";
                }

                VisualStateManager.GoToState(item, state, false);
            }
        }

        /// <summary>
        /// Rebuilds keyboardTips. With a nested popup open it holds only the current layer.
        /// Otherwise it holds all stacked layers followed by the current one, or, with nothing
        /// stacked, the current layer followed by initialTips.
        /// </summary>
        private void GenerateKeyboardNavigationtips()
        {
            if (this.tips == null)
            {
                return;
            }

            this.keyboardTips.Clear();

            if (this.nestedPopupsStack.Count > 0)
            {
                this.keyboardTips.AddRange(this.tips);
            }
            else
            {
                if (this.tipsStack == null)
                {
                    return;
                }

                // Copying a Stack enumerates it top-first, so the copy is reversed. Popping it
                // yields the oldest layer first: with L0 below L1 on tipsStack, the order becomes
                // L0, L1, then tips.
                Stack<List<KeyTipControl>> tempStack = new Stack<List<KeyTipControl>>(this.tipsStack);
                if (tempStack.Count > 0)
                {
                    while (tempStack.Count > 0)
                    {
                        this.keyboardTips.AddRange(tempStack.Pop());
                    }

                    this.keyboardTips.AddRange(this.tips);
                }
                else
                {
                    this.keyboardTips.AddRange(this.tips);
                    this.keyboardTips.AddRange(this.initialTips);
                }
            }
        }

        /// <summary>
        /// Runs the current element's tip action only when it is an enabled Control.
        /// </summary>
        private void ExecuteCurrentKeyboardNavigationElement()
        {
            if (this.currentKeyboardNavigationElement != null && this.currentKeyboardNavigationElement.Element != null)
            {
                Control ctrl = this.currentKeyboardNavigationElement.Element as Control;
                bool isEnabled = ctrl != null && ctrl.IsEnabled;

                if (isEnabled)
                {
                    this.currentKeyboardNavigationElement.Activated();
                }
            }
        }

        /// <summary>
        /// Used after a popup's tips are collected. The leftmost tip of the current layer becomes
        /// the navigation element.
        /// </summary>
        private void SetFirstControlFromTheStackAsNavigationElement()
        {
            if (this.tips == null)
            {
                return;
            }

            KeyTipControl nextElement = this.tips.OrderBy(x => x.ElementPosition.X).FirstOrDefault();
            if (nextElement != null)
            {
                this.SetCurrentKeyboardNavigationElement(nextElement);
            }
        }

        private void SetCurrentKeyboardNavigationElement(KeyTipControl element)
        {
            this.UnfocusKeyboardNavigationElement();
            this.currentKeyboardNavigationElement = element;
            this.FocusKeyboardNavigationElement();
        }

        /// <summary>
        /// Must run before any tip is added: StartNewLayer creates the tips list that AddKeyTip and
        /// CheckTip require. Focus moves to the ribbon, and the prior focus is restored by
        /// ClearSession.
        /// </summary>
        private void StartSession()
        {
            this.StartNewLayer(false);
            this.CalculateLineInfo();
            this.focusedElement = GetFocusedElement();
            if (this.Ribbon != null)
            {
                this.Ribbon.Focus();
            }
        }

        /// <summary>
        /// Escape from a TextBox ends the session and returns focus to the selected tab. With
        /// stacked layers, Escape steps back one layer, closing the most recent nested popup, and
        /// at the root layer also closes the backstage, if allowed, and the application menu. With
        /// only the root layer it ends the session. A false result leaves the event unhandled.
        /// </summary>
        private bool HandleEscape()
        {
            Control focusedControl = GetFocusedElement();
            if (focusedControl is TextBox)
            {
                if (this.Ribbon != null)
                {
                    Keyboard.Focus(this.Ribbon.SelectedTab);
                    if (this.Ribbon.IsBackstageOpen)
                    {
                        this.Ribbon.IsBackstageOpen = false;
                    }
                }

                this.ClearSession();
                return true;
            }
            else if (this.tipsStack != null && this.tipsStack.Count > 0)
            {
                if (this.canChangeIsKeyboardNavigationActive)
                {
                    this.isKeyboardNavigationActive = false;
                }

                KeyTipControl poppedItem = null;
                if (this.nestedPopupsStack.Count > 0)
                {
                    poppedItem = this.nestedPopupsStack.Pop();
                    if (poppedItem != null && poppedItem.Element != null)
                    {
                        poppedItem.Element.Focus();
                        Popup popup = poppedItem.Element.ChildrenOfType<Popup>().FirstOrDefault();
                        // The nested popup is closed here only in KeyUp activation mode.
                        if (popup != null && GetActivationMode(this.Ribbon) == ActivationMode.KeyUp)
                        {
                            popup.IsOpen = false;
                        }
                    }

                    this.SetCurrentKeyboardNavigationElement(poppedItem);
                }

                this.BackToLayer();
                this.GenerateKeyboardNavigationtips();

                if (this.tipsStack.Count == 0 && this.Ribbon != null)
                {
                    if (this.Ribbon.IsBackstageOpen && this.Ribbon.Backstage.ShouldCloseBackstageOnEscape)
                    {
                        this.Ribbon.IsBackstageOpen = false;
                    }

                    if (this.Ribbon.IsApplicationMenuOpen)
                    {
                        this.Ribbon.IsApplicationMenuOpen = false;
                    }
                }

                return true;
            }
            else if (this.tips != null)
            {
                this.ClearSession();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Empties nestedPopupsStack and closes the first popup under each element. Null entries
        /// are skipped but still popped.
        /// </summary>
        private void CloseAllActivePopups()
        {
            while (this.nestedPopupsStack.Count > 0)
            {
                KeyTipControl poppedItem = this.nestedPopupsStack.Pop();
                if (poppedItem != null && poppedItem.Element != null)
                {
                    Popup popup = poppedItem.Element.ChildrenOfType<Popup>().FirstOrDefault();
                    if (popup != null)
                    {
                        popup.IsOpen = false;
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes every tip of the current layer, then rebuilds its popups from scratch. While
        /// keyboard navigation is active, no letter popups are shown.
        /// </summary>
        private void LayoutTips()
        {
            if (this.tips != null)
            {
                foreach (KeyTipControl tip in this.tips)
                {
                    tip.InitializeChild();
                }

                this.ClosePopUps();

                if (!this.isKeyboardNavigationActive)
                {
                    this.OpenPopUps();
                }
            }
        }

        /// <summary>
        /// Each visible tip gets its own Popup placed relative to the root element. The popups are
        /// tracked for ClosePopUps and HideVisualTips.
        /// </summary>
        private void OpenPopUps()
        {
            foreach (KeyTipControl activeKeyTip in this.tips.Where(x => !x.IsKeyboardNavigationElementOnly))
            {
                Popup popupContainer = new Popup();
                popupContainer.Child = activeKeyTip;
                activeKeyTip.ParentPopup = popupContainer;
                popupContainer.PlacementTarget = this.rootElement;
                popupContainer.AllowsTransparency = true;
                popupContainer.Placement = PlacementMode.Relative;
                popupContainer.IsOpen = true;
                this.openPopups.Add(popupContainer);
            }
        }

        private void ExecuteLayoutTips()
        {
            this.LayoutTips();
        }

        /// <summary>
        /// Loaded priority runs after pending Render-priority work, so containers created by a
        /// just-selected tab or opened menu exist by the time tips are collected.
        /// </summary>
        private void Dispatch(Action action)
        {
            this.Dispatcher.BeginInvoke(action, DispatcherPriority.Loaded);
        }

        private void Dispatch<T>(Action<T> action, T state)
        {
            this.Dispatcher.BeginInvoke(action, DispatcherPriority.Loaded, state);
        }

        /// <summary>
        /// Pushes the current layer, when the stack still exists, and starts an empty one.
        /// </summary>
        private void StartNewLayer(bool rowLayer)
        {
            this.isRowsLayer = rowLayer;

            if (this.tips != null && this.tipsStack != null)
            {
                this.tipsStack.Push(this.tips);
            }

            this.tips = new List<KeyTipControl>();
        }

        /// <summary>
        /// Restores the previous layer's tips, shows them again, and clears the typed prefix.
        /// </summary>
        private void BackToLayer()
        {
            this.PopLastLayer();
            this.LayoutTips();
            this.pressedKeys = string.Empty;
        }

        private void PopLastLayer()
        {
            if (this.tipsStack != null && this.tipsStack.Count > 0)
            {
                this.tips = this.tipsStack.Pop();
            }
        }

        /// <summary>
        /// Builds the root layer: application menu or backstage, the visible tabs, quick access
        /// toolbar items, the minimize and help buttons, and tab-strip extra content. The selected
        /// tab's contents are gathered into initialTips for navigation only. When the backstage is
        /// already open, its access text is replayed as keystrokes.
        /// </summary>
        private void ShowTips()
        {
            if (this.Ribbon == null || this.Ribbon.Visibility == Visibility.Collapsed)
            {
                return;
            }

            this.StartSession();

            KeyTipControl control = null;

            if (this.Ribbon.ApplicationMenu != null)
            {
                Action action = () =>
                {
                    // While navigating, the previously opened layer is dropped instead of stacked,
                    // so switching tabs with arrows does not pile up layers.
                    if (this.isKeyboardNavigationActive)
                    {
                        this.PopLastLayer();
                    }

                    this.StartNewLayer(false);
                    this.Ribbon.IsApplicationMenuOpen = true;

                    Action actionMenu = () =>
                    {
                        this.ProcessChildrenTips(this.Ribbon.ApplicationMenu.ChildrenOfType<FrameworkElement>());
                        this.GenerateKeyboardNavigationtips();
                    };

                    this.Dispatch(actionMenu);
                };

                bool isEmpty = string.IsNullOrEmpty(KeyTipService.GetAccessText(this.Ribbon.ApplicationMenu));
                // Both the menu and the backstage tip sit on the application button, and each
                // takes its letters from the owner's access text in CreateKeyTip.
                control = this.CreateKeyTip(this.Ribbon.ApplicationButtonElement, action, KeyTipType.ApplicationMenu, KeyTipLevel.Level1, isEmpty);
                this.AddKeyTip(control);
            }

            if (this.Ribbon.Backstage != null)
            {
                Action action = () =>
                {
                    Keyboard.Focus(null); //remove focus from selected tab
                    this.Ribbon.IsBackstageOpen = true;
                    this.ShowBackstageItemsTips();
                };

                bool isEmpty = string.IsNullOrEmpty(KeyTipService.GetAccessText(this.Ribbon.Backstage));
                control = this.CreateKeyTip(this.Ribbon.ApplicationButtonElement, action, KeyTipType.Backstage, KeyTipLevel.Level1, isEmpty);
                this.AddKeyTip(control);
            }

            // First tier Tab ITems
            foreach (RadRibbonTab tab in this.Ribbon.GetContainers<RadRibbonTab>().Where(t => !t.IsContextualTab || t.IsContextualTabVisible == true))
            {
                Action action = delegate()
                {
                    if (this.isKeyboardNavigationActive)
                    {
                        this.PopLastLayer();
                    }

                    this.StartNewLayer(true);
                    tab.Focus();
                    tab.IsSelected = true;

                    Action tabAction = () =>
                    {
                        this.ProcessChildrenTips(tab.GetContainers<FrameworkElement>());
                        this.GenerateKeyboardNavigationtips();
                    };

                    this.Dispatch(tabAction);
                };

                bool isItemNameEmpty = string.IsNullOrEmpty(GetAccessText(tab));
                control = this.CreateKeyTip(tab, action, KeyTipType.TabItem, KeyTipLevel.Level1, isItemNameEmpty);
                this.AddKeyTip(control);

                // The first listed tab becomes current until a selected tab, if there is one,
                // replaces it.
                if (this.currentKeyboardNavigationElement == null)
                {
                    this.SetCurrentKeyboardNavigationElement(control);
                }

                if (tab.IsSelected)
                {
                    this.SetCurrentKeyboardNavigationElement(control);
                    this.ProcessChildrenTips(tab.GetContainers<FrameworkElement>(), true);
                }
            }

            if (this.Ribbon.QuickAccessToolBar != null)
            {
                // Toolbar items share Level1 with the tabs when the toolbar sits above the ribbon,
                // and use Level5 otherwise.
                KeyTipLevel quickAccessToolBarLevel = this.Ribbon.QuickAccessToolBarPosition == QuickAccessToolBarPosition.AboveRibbon ? KeyTipLevel.Level1 : KeyTipLevel.Level5;
                foreach (UIElement child in this.Ribbon.QuickAccessToolBar.ChildrenOfType<UIElement>())
                {
                    CheckTip(child, false, quickAccessToolBarLevel);
                }

                var dropDownElement = this.Ribbon.QuickAccessToolBar.DropDownButton;
                if (dropDownElement != null)
                {
                    Action action = delegate()
                    {
                        this.StartNewLayer(false);

                        Action qatDropDownAction = () =>
                        {
                            this.ShowChildrenTips(dropDownElement);
                            this.GenerateKeyboardNavigationtips();
                        };

                        this.Dispatch(qatDropDownAction);
                    };

                    // The drop-down button gets a navigation-only tip with no letter popup.
                    control = this.CreateKeyTip(dropDownElement, action, KeyTipType.QuickAccessItem, quickAccessToolBarLevel, true);
                    this.AddKeyTip(control);
                }
            }

            if (this.Ribbon.MinimizeButton != null && this.Ribbon.MinimizeButtonVisibility == Visibility.Visible)
            {
                RadToggleButton element = this.Ribbon.MinimizeButton;

                Action action = () =>
                {
                    this.Execute(element, false);
                };

                var text = GetAccessText(element);
                var isItemNameEmpty = string.IsNullOrEmpty(text);
                control = this.CreateKeyTip(element, action, KeyTipType.QuickAccessItem, KeyTipLevel.Level1, isItemNameEmpty);
                this.AddKeyTip(control);
            }

            if (this.Ribbon.HelpButton != null && this.Ribbon.HelpButtonVisibility == Visibility.Visible)
            {
                RadButton element = this.Ribbon.HelpButton;

                Action action = () =>
                {
                    this.Execute(element, false);
                };

                var text = GetAccessText(element);
                var isItemNameEmpty = string.IsNullOrEmpty(text);
                control = this.CreateKeyTip(element, action, KeyTipType.QuickAccessItem, KeyTipLevel.Level1, isItemNameEmpty);
                this.AddKeyTip(control);
            }

            if (this.Ribbon.TabStripAdditionalContent != null && this.Ribbon.TabStripAdditionalContent is UIElement)
            {
                this.CheckChildrenTips(this.Ribbon.TabStripAdditionalContent as UIElement, false, KeyTipLevel.Level1);
            }

            if (this.Ribbon.IsBackstageOpen)
            {
                if (!string.IsNullOrEmpty(GetAccessText(this.Ribbon.Backstage)))
                {
                    var backstageAccessKeys = GetAccessText(this.Ribbon.Backstage);
                    // Each character is parsed as a Key name, ignoring case. Any character that
                    // does not parse ends the session and stops the replay.
                    foreach (var keyChar in backstageAccessKeys)
                    {
                        Key userKey;
                        if (Enum.TryParse(keyChar.ToString(), true, out userKey))
                        {
                            this.CheckTips(userKey);
                        }
                        else
                        {
                            this.ClearSession();
                            break;
                        }
                    }
                }
            }

            this.LayoutTips();
        }

        /// <summary>
        /// Does nothing while no session is running.
        /// </summary>
        private void AddKeyTip(KeyTipControl keyTip)
        {
            if (this.tips != null)
            {
                this.tips.Add(keyTip);
            }
        }

        /// <summary>
        /// Checks each visible child's visual children before the child itself, then lays out the
        /// collected tips.
        /// </summary>
        private void ProcessChildrenTips(IEnumerable<FrameworkElement> children, bool shouldAddTipsToKeyboardCollectionOnly = false)
        {
            foreach (FrameworkElement child in children)
            {
                if (child.Visibility == Visibility.Visible)
                {
                    this.CheckChildrenTips(child, shouldAddTipsToKeyboardCollectionOnly);
                    this.CheckTip(child, shouldAddTipsToKeyboardCollectionOnly);
                }
            }

            this.ExecuteLayoutTips();
        }

        /// <summary>
        /// Defers the same scan, checking the child before its children, until the newly selected
        /// content has been built.
        /// </summary>
        private void DispatchedProcessChildrenTips(IEnumerable<FrameworkElement> children, bool shouldAddTipsToKeyboardCollectionOnly = false)
        {
            Action action = () =>
            {
                foreach (FrameworkElement child in children)
                {
                    this.CheckTip(child, shouldAddTipsToKeyboardCollectionOnly);
                    this.CheckChildrenTips(child, shouldAddTipsToKeyboardCollectionOnly);
                }

                this.ExecuteLayoutTips();
            };

            this.Dispatch(action);
        }

        /// <summary>
        /// Opens a new layer at once and fills it with backstage items after dispatch. Only items
        /// with access text get tips. If navigation is already active when the items arrive, the
        /// session ends and the backstage takes focus.
        /// </summary>
        private void ShowBackstageItemsTips()
        {
            this.StartNewLayer(false);
            Action action = () =>
            {
                foreach (RadRibbonBackstageItem closureTab in this.Ribbon.Backstage.GetContainers<RadRibbonBackstageItem>().Where(i => !string.IsNullOrEmpty(KeyTipService.GetAccessText(i))))
                {
                    Action internalAction = () =>
                    {
                        this.StartNewLayer(false);
                        // Selectable items show their content's tips as the next layer. Others are
                        // clicked and end the session.
                        if (closureTab.IsSelectable)
                        {
                            closureTab.IsSelected = true;
                            this.DispatchedProcessChildrenTips(((RadTabControlBase)this.Ribbon.Backstage).GetCurrentContentElement().ChildrenOfType<FrameworkElement>());
                        }
                        else
                        {
                            closureTab.ExecuteClick();
                            this.ClearSession();
                        }
                    };

                    var control = this.CreateKeyTip(closureTab, internalAction, KeyTipType.BackstageItem, KeyTipLevel.Empty, false);
                    this.tips.Add(control);
                }

                this.ExecuteLayoutTips();

                if (this.isKeyboardNavigationActive)
                {
                    this.ClearSession();
                    this.Ribbon.Backstage.Focus();
                }
            };

            this.Dispatch(action);
        }

        /// <summary>
        /// Opens an element reached through a tip. A group chrome runs its dialog launcher command
        /// and ends the session. Any other element is executed with animation turned off. When a
        /// popup appears in its visual subtree, the popup's tips are collected after dispatch and
        /// the owning tip goes onto nestedPopupsStack; otherwise the element's direct children are
        /// checked right away.
        /// </summary>
        private void ShowChildrenTips(UIElement element)
        {
            element.Focus();

            bool internalChecking = false;
            GroupChrome gc = element as GroupChrome;
            if (gc != null)
            {
                internalChecking = true;
                gc.IsPushed = true;

                if (gc.DialogLauncherCommand != null)
                {
                    gc.DialogLauncherCommand.Execute(gc.DialogLauncherCommandParameter);
                }

                this.ClearSession();
            }
            else
            {
                bool isAnimationEnabled = AnimationManager.GetIsAnimationEnabled(element);
                AnimationManager.SetIsAnimationEnabled(element, false);

                // If Execute ends the session, tips becomes null, and the CheckTip calls below add
                // nothing.
                this.Execute(element, internalChecking);

                if (!internalChecking)
                {
                    Action action = null;

                    Popup popup = element.ChildrenOfType<Popup>().FirstOrDefault();

                    if (popup != null)
                    {
                        // May be null when the element has no navigation entry. The null is still
                        // pushed and counts toward the stack size.
                        KeyTipControl keyTipContainer = this.keyboardTips.Where(x => x.Element == element).FirstOrDefault();
                        this.nestedPopupsStack.Push(keyTipContainer);

                        // Clicks inside the popup end the session, and the content is recorded so
                        // DetachHandlers removes the handler again.
                        this.AttachGestureHandlersForPoup(popup.Child);

                        action = () =>
                        {
                            this.CheckChildrenTips(popup.Child, level: KeyTipLevel.Empty);
                            this.LayoutTips();
                            // Animation is restored only after the popup's tips are laid out.
                            AnimationManager.SetIsAnimationEnabled(element, isAnimationEnabled);
                            this.GenerateKeyboardNavigationtips();
                            this.SetFirstControlFromTheStackAsNavigationElement();
                        };
                        this.Dispatch(action);
                    }
                    else
                    {
                        this.CheckChildrenTips(element, level: KeyTipLevel.Level2);
                        this.LayoutTips();
                        AnimationManager.SetIsAnimationEnabled(element, isAnimationEnabled);
                    }
                }
            }
        }

        /// <summary>
        /// Visits only direct visual children that are visible. Deeper levels are reached through
        /// CheckTip recursing back here.
        /// </summary>
        private void CheckChildrenTips(UIElement element, bool shouldAddTipsToKeyboardCollectionOnly = false, KeyTipLevel level = KeyTipLevel.Level2)
        {
            if (element != null && element.Visibility == Visibility.Visible)
            {
                int count = VisualTreeHelper.GetChildrenCount(element);
                for (int i = 0; i < count; i++)
                {
                    UIElement currentItem = VisualTreeHelper.GetChild(element, i) as UIElement;
                    if (currentItem != null && currentItem.Visibility == Visibility.Visible)
                    {
                        this.CheckTip(currentItem, shouldAddTipsToKeyboardCollectionOnly, level);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a tip when the element has AccessText or AltAccessText, or when it is a
        /// supported type not yet tipped in this layer, which gives a navigation-only tip. Any
        /// other element is searched through its children. Activating the tip pushes a new layer
        /// and, after dispatch, opens the element and collects its child tips.
        /// </summary>
        private void CheckTip(UIElement child, bool shouldAddTipsToKeyboardCollectionOnly = false, KeyTipLevel level = KeyTipLevel.Level2)
        {
            if (this.tips == null)
            {
                return;
            }

            string text = GetAccessText(child);
            if (string.IsNullOrEmpty(text))
            {
                text = GetAltAccessText(child);
            }

            bool hasAccessTextSet = !string.IsNullOrEmpty(text);
            bool hasAccessElement = this.IsSupportedType(child.GetType()) && !hasAccessTextSet;

            bool internalChecking = true;
            if (hasAccessElement)
            {
                // Stops a second navigation-only tip for the same element in the current layer.
                internalChecking = this.tips.FirstOrDefault(x => x.Element == child) != null;
            }

            if (hasAccessTextSet || !internalChecking)
            {
                UIElement realElement;
                KeyTipType type;
                if (PreparePropertiesForKeyTipControl(child, internalChecking, ref level, ref text, out realElement, out type))
                {
                    return;
                }

                Action executed = delegate()
                {
                    this.StartNewLayer(false);

                    Action layerAction = () =>
                    {
                        this.ShowChildrenTips(realElement);
                        this.GenerateKeyboardNavigationtips();
                    };

                    this.Dispatch(layerAction);
                };

                KeyTipControl control = this.CreateKeyTip(realElement, executed, type, text, level, hasAccessElement);

                if (shouldAddTipsToKeyboardCollectionOnly)
                {
                    this.initialTips.Add(control);
                }
                else
                {
                    this.tips.Add(control);
                }
            }
            else
            {
                this.CheckChildrenTips(child, shouldAddTipsToKeyboardCollectionOnly, level);
                // Clears any typed prefix after searching the child's subtree.
                this.pressedKeys = string.Empty;
            }
        }

        /// <summary>
        /// Passes empty text, so application menu and backstage tips take their letters from the
        /// owner's AccessText.
        /// </summary>
        private KeyTipControl CreateKeyTip(UIElement element, Action executed, KeyTipType type, KeyTipLevel level = KeyTipLevel.Empty, bool isKeyboardNavigationElementOnly = false)
        {
            return this.CreateKeyTip(element, executed, type, string.Empty, level, isKeyboardNavigationElementOnly);
        }

        private KeyTipControl CreateKeyTip(UIElement element, Action executed, KeyTipType type, string accessText, KeyTipLevel level = KeyTipLevel.Empty, bool isKeyboardNavigationElementOnly = false)
        {
            if (string.IsNullOrEmpty(accessText))
            {
                switch (type)
                {
                    case KeyTipType.ApplicationMenu:
                        accessText = GetAccessText(this.Ribbon.ApplicationMenu);
                        break;
                    case KeyTipType.Backstage:
                        accessText = GetAccessText(this.Ribbon.Backstage);
                        break;
                    default:
                        break;
                }
            }

            // Only row layers receive the line info.
            KeyTipControl control = new KeyTipControl()
            {
                Element = element,
                Activated = executed,
                AccessText = accessText,
                Type = type,
                LineInfo = this.isRowsLayer ? this.lineInfo : null,
                Level = level,
                IsKeyboardNavigationElementOnly = isKeyboardNavigationElementOnly
            };

            control.InvalidatePosition();
            control.VisualRoot = this.rootElement;
            // handledEventsToo is true, so clicking a tip ends the session even when something
            // else already handled the click.
            control.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.ClearSessionHandler), true);

            // Takes the ribbon's theme.
            StyleManager.SetThemeFromParent(control, this.Ribbon);
            return control;
        }

        /// <summary>
        /// Attaches the activation-mode key handler and a session-ending mouse-up handler, both
        /// receiving handled events too. The element is recorded so that detaching and mode changes
        /// can reach it.
        /// </summary>
        private void AttachGestureHandlers(UIElement element)
        {
            if (element != null)
            {
                RoutedEvent activationEvent = GetEventFromActivationMode(GetActivationMode(this.Ribbon));
                this.AttachKeyboardEvents(element, activationEvent);
                element.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.ClearSessionHandler), true);

                if (this.openedRootVisuals != null)
                {
                    this.openedRootVisuals.Add(element);
                }
            }
        }

        /// <summary>
        /// Popup content gets only the mouse handler. Because it is recorded too, later
        /// ActivationMode changes also give it the key handler.
        /// </summary>
        private void AttachGestureHandlersForPoup(UIElement element)
        {
            if (element != null)
            {
                element.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.ClearSessionHandler), true);

                if (this.openedRootVisuals != null)
                {
                    this.openedRootVisuals.Add(element);
                }
            }
        }

        private void AttachKeyboardEvents(UIElement element, RoutedEvent activationEvent)
        {
            element.AddHandler(activationEvent, new KeyEventHandler(this.RibbonKeyUp), true);
        }

        /// <summary>
        /// A fresh delegate is enough for removal, because delegates compare equal by target and
        /// method.
        /// </summary>
        private void DetachKeyboardEvents(UIElement element, RoutedEvent activationEvent)
        {
            element.RemoveHandler(activationEvent, new KeyEventHandler(this.RibbonKeyUp));
        }

        /// <summary>
        /// Climbs while the parent is a FrameworkElement and returns the highest one found, or null
        /// when there is no ribbon.
        /// </summary>
        private UIElement GetRootVisual()
        {
            FrameworkElement current = this.Ribbon;
            while (current != null)
            {
                FrameworkElement parent = VisualTreeHelper.GetParent(current) as FrameworkElement;

                if (parent == null)
                {
                    break;
                }

                current = parent;
            }

            return current;
        }

        /// <summary>
        /// Empty and Level0 have no previous level, and any level not listed, such as Level5, also
        /// maps to Empty.
        /// </summary>
        private static KeyTipLevel GetPreviosLevel(KeyTipLevel level)
        {
            switch (level)
            {
                case KeyTipLevel.Empty:
                    return KeyTipLevel.Empty;
                case KeyTipLevel.Level0:
                    return KeyTipLevel.Empty;
                case KeyTipLevel.Level1:
                    return KeyTipLevel.Level0;
                case KeyTipLevel.Level2:
                    return KeyTipLevel.Level1;
                case KeyTipLevel.Level3:
                    return KeyTipLevel.Level2;
                case KeyTipLevel.Level4:
                    return KeyTipLevel.Level3;
                default:
                    return KeyTipLevel.Empty;
            }
        }

        /// <summary>
        /// Level4 and any level not listed map to Empty.
        /// </summary>
        private static KeyTipLevel GetNextLevel(KeyTipLevel level)
        {
            switch (level)
            {
                case KeyTipLevel.Empty:
                    return KeyTipLevel.Empty;
                case KeyTipLevel.Level0:
                    return KeyTipLevel.Level1;
                case KeyTipLevel.Level1:
                    return KeyTipLevel.Level2;
                case KeyTipLevel.Level2:
                    return KeyTipLevel.Level3;
                case KeyTipLevel.Level3:
                    return KeyTipLevel.Level4;
                case KeyTipLevel.Level4:
                    return KeyTipLevel.Empty;
                default:
                    return KeyTipLevel.Empty;
            }
        }
    }
}
