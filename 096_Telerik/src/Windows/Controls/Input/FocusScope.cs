/*
 * Keeps an ordered list of focusable controls under one root element and moves focus among them,
 * wrapping at either end and raising the RadFocusManager got-focus and lost-focus routed events on
 * those controls. Controls join the list when loaded and leave it when unloaded, through handlers
 * attached once per control, and the current control is a node of that list. The
 * isKeyboardFocusWithin flag records whether the scope holds focus: FocusInternal sets it, the
 * root's lost-focus handlers clear it, and it decides whether focus and got-focus are raised
 * again. Tab on the root leaves the scope for a sibling of the root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Telerik.Windows.Controls.Input
{
    internal class FocusScope
    {
        /// <summary>
        /// Tab order of the scope: controls in the order they were loaded or added, without
        /// duplicates.
        /// </summary>
        private readonly LinkedList<Control> focusableElements;
        private readonly UIElement root;
        private bool isKeyboardFocusWithin = false;
        /// <summary>
        /// Current node in focusableElements, or null; RemoveFocusableElement keeps it pointing
        /// into the list.
        /// </summary>
        private LinkedListNode<Control> focusedElement;
        /// <summary>
        /// Last control FocusInternal focused; keeps got-focus from being raised twice for the same
        /// control while the scope keeps focus.
        /// </summary>
        private Control previousFocusedElement;
        /// <summary>
        /// Controls whose Loaded and Unloaded handlers are attached; entries stay after removal, so
        /// a reloaded control is re-added by its Loaded handler without attaching the handlers
        /// twice.
        /// </summary>
        private HashSet<Control> attachedToFocusableElementEvents;

        /// <summary>
        /// Handlers go onto the root at construction; the list starts empty, and nothing is focused
        /// until a control is added and focus is requested.
        /// </summary>
        public FocusScope(UIElement root)
        {
            this.root = root;
            this.focusableElements = new LinkedList<Control>();
            this.attachedToFocusableElementEvents = new HashSet<Control>();
            this.previousFocusedElement = null;
            this.focusedElement = null;

            this.root.KeyDown += this.Root_KeyDown;
            this.root.GotFocus += this.Root_GotFocus;
            this.root.LostFocus += this.Root_LostFocus;
            this.root.MouseLeftButtonDown += this.Root_MouseLeftButtonDown;
            this.root.GotKeyboardFocus += this.Root_GotKeyboardFocus;
            this.root.LostKeyboardFocus += this.Root_LostKeyboardFocus;
        }


        /// <summary>
        /// Raises lost-focus on the current control, then moves to the next node and wraps to the
        /// first: with A, B, C and C current, Next is null, so A gets focus. With no current node
        /// it starts at the first, and with an empty list nothing is focused.
        /// </summary>
        public void FocusNextElement()
        {
            if (this.focusedElement != null)
            {
                OnLostFocus(this.focusedElement.Value);
            }

            this.focusedElement = this.focusedElement != null ? this.focusedElement.Next : null;

            if (this.focusedElement == null)
            {
                this.focusedElement = this.focusableElements.First;
            }

            this.FocusInternal();
        }

        /// <summary>
        /// Mirror of FocusNextElement: moves backward and wraps to the last node.
        /// </summary>
        public void FocusPreviousElement()
        {
            if (this.focusedElement != null)
            {
                OnLostFocus(this.focusedElement.Value);
            }

            this.focusedElement = this.focusedElement != null ? this.focusedElement.Previous : null;

            if (this.focusedElement == null)
            {
                this.focusedElement = this.focusableElements.Last;
            }

            this.FocusInternal();
        }

        /// <summary>
        /// Does nothing when the control is already current and the scope holds focus; Find returns
        /// null for a control not in the list, and FocusInternal then falls back to the first node.
        /// </summary>
        public void Focus(Control element)
        {
            if (this.focusedElement == null || !this.isKeyboardFocusWithin || this.focusedElement.Value != element)
            {
                this.focusedElement = this.focusableElements.Find(element);
                this.FocusInternal();
            }
        }

        /// <summary>
        /// Refocuses the current control, or the first one when none is current.
        /// </summary>
        public void Focus()
        {
            this.FocusInternal();
        }

        /// <summary>
        /// A control that is not loaded yet only gets its handlers here; its Loaded handler adds it
        /// later, and calling this again from that handler finds the handlers already attached.
        /// </summary>
        public void AddFocusableElement(Control element)
        {
            if (element.IsLoaded)
            {
                this.AddFocusableElementInternal(element);
            }
            this.AttachToEvents(element);
        }
        
        public void RemoveFocusableElement(Control element)
        {
            // The current node moves on before removal, and focus with it only while the scope has
            // keyboard focus; if it was the only element the node is cleared after removal.
            if (this.focusedElement != null && this.focusedElement.Value == element)
            {
                if (this.isKeyboardFocusWithin)
                {
                    this.FocusNextElement();
                }
                else
                {
                    this.focusedElement = this.focusedElement.Next ?? this.focusableElements.First;
                }
            }
            // LinkedList.Remove removes the first node holding the control and does nothing when
            // the control is absent.
            this.focusableElements.Remove(element);
            if (this.focusedElement != null && this.focusedElement.List == null)
            {
                this.focusedElement = null;
            }
        }

        private static void OnGotFocus(Control element)
        {
            element.RaiseEvent(new RadRoutedEventArgs(RadFocusManager.GotFocusEvent));
        }

        private static void OnLostFocus(Control element)
        {
            element.RaiseEvent(new RadRoutedEventArgs(RadFocusManager.LostFocusEvent));
        }

        /// <summary>
        /// The Contains check keeps repeated Loaded events from adding a control twice; it scans
        /// the whole list.
        /// </summary>
        private void AddFocusableElementInternal(Control element)
        {
            if (!this.focusableElements.Contains(element))
            {
                this.focusableElements.AddLast(element);
            }
        }

        private bool HasAttachedToFocusableElement(Control element)
        {
            return this.attachedToFocusableElementEvents.Contains(element);
        }

        private void AddToAttachedFocusableElements(Control element)
        {
            this.attachedToFocusableElementEvents.Add(element);
        }

        /// <summary>
        /// Falls back to the first node when none is current. Calls Focus on the control only when
        /// it lacks keyboard focus or the scope had lost focus, and raises got-focus only when the
        /// control changed or the scope is regaining focus; the flag is then set and the control
        /// recorded even if Focus did not take.
        /// </summary>
        private void FocusInternal()
        {
            if (this.focusedElement == null)
            {
                this.focusedElement = this.focusableElements.First;
            }

            if (this.focusedElement != null)
            {
                if (!FocusManagerHelper.IsKeyboardFocused(this.focusedElement.Value) || !this.isKeyboardFocusWithin)
                {
                    this.focusedElement.Value.Focus();

                    if (this.previousFocusedElement != this.focusedElement.Value || !this.isKeyboardFocusWithin)
                    {
                        OnGotFocus(this.focusedElement.Value);
                    }
                }

                this.isKeyboardFocusWithin = true;
                this.previousFocusedElement = this.focusedElement.Value;
            }
        }

        private void AttachToEvents(Control focusableElement)
        {
            if (focusableElement != null && !this.HasAttachedToFocusableElement(focusableElement))
            {
                focusableElement.Loaded += this.FocusableElement_Loaded;
                focusableElement.Unloaded += this.FocusableElement_Unloaded;
                this.AddToAttachedFocusableElements(focusableElement);
            }
        }

        /// <summary>
        /// Every Tab reaching the root is handled here, so Tab always leaves the scope for a
        /// sibling of the root instead of moving inside the list; Shift reverses the direction.
        /// </summary>
        private void Root_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                if (KeyboardModifiers.IsShiftDown)
                {
                    this.FocusPreviousElementOutsideTheFocusScope();
                }
                else
                {
                    this.FocusNextElementOutsideTheFocusScope();
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// GotFocus bubbles up from descendants: when focus lands on something other than the
        /// current control, a control marked focusable for RadFocusManager becomes current, and
        /// anything else has focus pulled back to the current control.
        /// </summary>
        private void Root_GotFocus(object sender, RoutedEventArgs e)
        {
            var originalElement = e.OriginalSource as DependencyObject;

            if (originalElement != null)
            {
                if (this.focusedElement == null || originalElement != this.focusedElement.Value)
                {
                    if (RadFocusManager.GetFocusable(originalElement))
                    {
                        this.Focus((Control)originalElement);
                    }
                    else
                    {
                        this.FocusInternal();
                    }
                }
            }
        }

        /// <summary>
        /// Acts only once focus has left the root entirely: raises lost-focus on the source control
        /// when it is marked focusable, and clears the flag so the next FocusInternal refocuses and
        /// raises got-focus.
        /// </summary>
        private void Root_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!FocusManagerHelper.IsKeyboardFocusWithin(this.root))
            {
                Control control = e.OriginalSource as Control;

                if (control != null && RadFocusManager.GetFocusable(control))
                {
                    OnLostFocus(control);
                }

                this.isKeyboardFocusWithin = false;
            }
        }

        /// <summary>
        /// Tries the root's visual siblings after the root in child order and stops at the first
        /// that takes focus; if none does, it tries every sibling but the root from the start. With
        /// children X, root, Y: first Y, then X and Y. A root with no visual parent does nothing.
        /// </summary>
        private void FocusNextElementOutsideTheFocusScope()
        {
            var parent = VisualTreeHelper.GetParent(this.root);

            if (parent != null)
            {
                int childrenCount = VisualTreeHelper.GetChildrenCount(parent);

                // Stays true until the root is passed, so the first pass skips siblings before the
                // root.
                bool startFocusing = true;
                var result = false;

                for (int i = 0; i < childrenCount; i++)
                {
                    var child = VisualTreeHelper.GetChild(parent, i);

                    if (child == this.root)
                    {
                        startFocusing = false;
                    }
                    else if (!startFocusing)
                    {
                        if (result = TryFocusElement(child, FocusNavigationDirection.First))
                        {
                            break;
                        }
                    }
                }

                if (!result)
                {
                    for (int i = 0; i < childrenCount; i++)
                    {
                        var child = VisualTreeHelper.GetChild(parent, i);

                        if (child != this.root && TryFocusElement(child, FocusNavigationDirection.First))
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same search in reverse child order, moving focus to the last focusable element inside
        /// the chosen sibling.
        /// </summary>
        private void FocusPreviousElementOutsideTheFocusScope()
        {
            var parent = VisualTreeHelper.GetParent(this.root);

            if (parent != null)
            {
                int childrenCount = VisualTreeHelper.GetChildrenCount(parent);

                bool startFocusing = true;
                var result = false;

                for (int i = childrenCount - 1; i >= 0; i--)
                {
                    var child = VisualTreeHelper.GetChild(parent, i);

                    if (child == this.root)
                    {
                        startFocusing = false;
                    }
                    else if (!startFocusing)
                    {
                        if (result = TryFocusElement(child, FocusNavigationDirection.Last))
                        {
                            break;
                        }
                    }
                }

                if (!result)
                {
                    for (int i = childrenCount - 1; i >= 0; i--)
                    {
                        var child = VisualTreeHelper.GetChild(parent, i);

                        if (child != this.root && TryFocusElement(child, FocusNavigationDirection.Last))
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unloading removes the control from the list, moving the current node on when it pointed
        /// at that control.
        /// </summary>
        private void FocusableElement_Unloaded(object sender, RoutedEventArgs e)
        {
            this.RemoveFocusableElement((Control)sender);
        }

        private void FocusableElement_Loaded(object sender, RoutedEventArgs e)
        {
            this.AddFocusableElement((Control)sender);
        }

        /// <summary>
        /// A left click on the root that no child has handled refocuses the current control.
        /// </summary>
        private void Root_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// A Control is first asked to focus itself; when it is not a Control, or that fails, focus
        /// is moved into the element's subtree in the given direction. Success means keyboard focus
        /// ended up within the element.
        /// </summary>
        private static bool TryFocusElement(DependencyObject element, FocusNavigationDirection direction)
        {
            var elem = element as FrameworkElement;

            if (elem != null)
            {
                Control control = elem as Control;

                if (control == null || !control.Focus())
                {
                    if (!elem.MoveFocus(new TraversalRequest(direction)))
                    {
                        return false;
                    }
                }

                return elem.IsKeyboardFocusWithin;
            }

            return false;
        }

        /// <summary>
        /// Reacts only while the scope considers itself unfocused, so focus entering the root is
        /// redirected to the current control.
        /// </summary>
        private void Root_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!this.isKeyboardFocusWithin)
            {
                this.FocusInternal();
            }
        }

        /// <summary>
        /// Same as Root_LostFocus, but driven by the keyboard-focus event and the root's
        /// IsKeyboardFocusWithin.
        /// </summary>
        private void Root_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!this.root.IsKeyboardFocusWithin)
            {
                Control control = e.OriginalSource as Control;

                if (control != null && RadFocusManager.GetFocusable(control))
                {
                    OnLostFocus(control);
                }

                this.isKeyboardFocusWithin = false;
            }
        }
    }
}
