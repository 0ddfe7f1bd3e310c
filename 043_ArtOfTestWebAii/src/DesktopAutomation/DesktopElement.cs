/*
 * Wraps one UI Automation element and exposes its properties, tree navigation, scrolling, screen
 * capture and searching. All COM work goes through a single static IUIAutomation created once per
 * process. Navigation uses its raw view walker, so every element in the raw tree is reachable, not
 * just control-view ones. Wrappers made by navigation carry this element's host, which Capture
 * needs for the window bitmap; the static factories start with no host until ChangeHost sets one.
 * The ITargetElement members read structure from the live tree, and the node-building members of
 * that contract do nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Interop.UIAutomationClient;
using ArtOfTest.Common;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing.Imaging;
using ArtOfTest.WebAii.DesktopAutomation.Controls;

namespace ArtOfTest.WebAii.DesktopAutomation
{
    /// <summary>
    /// Instances are cheap wrappers: two DesktopElement objects can refer to the same native
    /// element, so compare them with PointsToSameAs rather than by reference.
    /// </summary>
    public class DesktopElement : ITargetElement
    {
        /// <summary>
        /// Null for elements made by the static factories until ChangeHost assigns one; Capture
        /// then returns a 1x1 bitmap.
        /// </summary>
        private IAutomationHost host;
        /// <summary>
        /// The property getters tolerate null here and return null, 0 or false, while navigation,
        /// focus and scrolling pass it straight to UI Automation.
        /// </summary>
        protected IUIAutomationElement nativeElement;
        /// <summary>
        /// Created once in the constructor and bound to this element, so searches through Find
        /// start here.
        /// </summary>
        protected DesktopFind find;
        /// <summary>
        /// Markup description built on first use by the ITargetElement.ParsedElement getter and
        /// then reused.
        /// </summary>
        private ParsedElement parsedElement;

        /// <summary>
        /// Shared by every instance and every search; created once when the class is first used.
        /// </summary>
        internal static IUIAutomation Automation = InitializeAutomation();

        #region ctor

        /// <summary>
        /// No validation: a null native element is accepted and then reads as empty through the
        /// property getters.
        /// </summary>
        internal DesktopElement(IUIAutomationElement nativeElement, IAutomationHost host)
        {
            this.host = host;
            this.nativeElement = nativeElement;
            find = new DesktopFind(this);
        }

        #endregion

        #region Element Properties

        /// <summary>
        /// Gives the rest of the assembly the raw COM element, for calls the wrapper does not
        /// expose.
        /// </summary>
        internal IUIAutomationElement NativeElement { get { return nativeElement; } }
        /// <summary>
        /// <see cref="IAutomationHost"/> that owns this element
        /// </summary>
        public IAutomationHost Host { get { return host; } }
        
        /// <summary>
        /// exposes the functionality to find elements by certains criterias
        /// </summary>
        public DesktopFind Find { get { return find; } }
        /// <summary>
        /// string. The UI Automation identifier of the element.
        /// </summary>
        public virtual string AutomationId => nativeElement?.CurrentAutomationId;
        /// <summary>
        /// string. Name of class defining the element, as assigned by the control developer. If the Name property of the UIAutomationElement object denotes an invoke object then the Name property text is used as the control's class name rather than the actual class name.
        /// </summary>
        public virtual string ClassName => nativeElement?.GetCurrentPropertyValue(UIA_PropertyIds.UIA_ClassNamePropertyId) as string;
        /// <summary>
        /// int. Identifier of the type of control represented by the element.
        /// </summary>
        public virtual int ControlType => nativeElement?.CurrentControlType ?? 0;
        /// <summary>
        /// string. Localized description of the control type. For example a text box of class "Edit" might have a LocalizedControlType of "text box".
        /// </summary>
        public virtual string LocalizedControlType => nativeElement?.CurrentLocalizedControlType;
        /// <summary>
        /// bool -  Although the element may not appear on screen, it still may be enabled, indicating that it maintains full functionality.
        /// </summary>
        public virtual bool IsEnabled => nativeElement != null && nativeElement.CurrentIsEnabled != 0;
        /// <summary>
        /// string. The name of the element as reported by the UIA provider.
        /// </summary>
        public virtual string Name => nativeElement?.GetCurrentPropertyValue(UIA_PropertyIds.UIA_NamePropertyId) as string;
        /// <summary>
        /// int. ID of process hosting the element. The ID is consistent across all processes on the desktop.
        /// </summary>
        public virtual int ProcessId => nativeElement?.CurrentProcessId ?? 0;
        /// <summary>
        /// string. UI Automation run-time identification of the element. This property is used by Automation Properties
        /// </summary>
        public virtual string RuntimeId => ElementRuntimeIdToString();
        /// <summary>
        /// string. Name of the framework providing the UI Automation element. Use of this property will indicate if the element is implemented on Windows Automation API, Microsoft Active Accessibility, etc.
        /// </summary>
        public virtual string FrameworkId => nativeElement?.CurrentFrameworkId;
        /// <summary>
        /// bool. Although the element may not be able to accept the input focus, it may at some other time. For example, the element may be temporarily disabled.
        /// </summary>
        public virtual bool IsKeyboardFocusable => nativeElement != null && nativeElement.CurrentIsKeyboardFocusable != 0;
        /// <summary>
        /// bool. Element has Keyboard Focus
        /// </summary>
        public virtual bool HasKeyboardFocus => nativeElement != null && nativeElement.CurrentHasKeyboardFocus != 0;
        /// <summary>
        /// bool. Element is not visible on the screen.
        /// </summary>
        public virtual bool IsOffscreen => nativeElement != null && nativeElement.CurrentIsOffscreen != 0;
        /// <summary>
        /// string. Help info for the element.
        /// </summary>
        public virtual string HelpText => nativeElement?.CurrentHelpText;

        #endregion

        #region private methods

        /// <summary>
        /// Walks up the raw tree starting with the element itself and returns the first one that
        /// supports the scroll pattern, or null after passing the root. Because the element is
        /// checked first, a scrollable element is treated as its own container.
        /// </summary>
        private IUIAutomationElement GetScrollableParent(IUIAutomationElement element)
        {
            var walker = Automation.RawViewWalker;
            while (element != null)
            {
                var pattern = element.GetCurrentPattern(UIA_PatternIds.UIA_ScrollPatternId);
                if (pattern is IUIAutomationScrollPattern)
                {
                    return element;
                }
                element = walker.GetParentElement(element);
            }

            return null;
        }

        /// <summary>
        /// Converts UI Automation's left/top/right/bottom edges to X/Y/Width/Height in screen
        /// pixels, e.g. left 10, top 20, right 110, bottom 70 gives (10, 20, 100, 50).
        /// </summary>
        private Rectangle GetScreenRectangle(IUIAutomationElement element)
        {
            var nativeRectangle = element.CurrentBoundingRectangle;
            var rectangle = new Rectangle
            {
                X = nativeRectangle.left,
                Y = nativeRectangle.top,
                Width = nativeRectangle.right - nativeRectangle.left,
                Height = nativeRectangle.bottom - nativeRectangle.top
            };
            return rectangle;
        }

        /// <summary>
        /// Formats the runtime ID as dot-separated uppercase hex in brackets, e.g. {42, 1234}
        /// becomes "[2A.4D2]". A failed COM call, a null native element or an empty ID all give
        /// null, so reading RuntimeId does not throw from here.
        /// </summary>
        private string ElementRuntimeIdToString()
        {
            int[] val = null;
            try
            {
                val = nativeElement.GetRuntimeId();
            }
            catch
            {
            }

            if (val == null || val.Length == 0)
            {
                return null;
            }
            IEnumerable<string> strings = from id in val
                                            select id.ToString("X");
            return "[" + string.Join(".", strings) + "]";
        }

        /// <summary>
        /// Re-points only this wrapper; elements already returned by navigation keep the host they
        /// were created with.
        /// </summary>
        internal void ChangeHost(IAutomationHost host)
        {
            this.host = host;
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// Checks if this element can be accessed.
        /// </summary>
        /// <returns>true if element exists; otherwise - false</returns>
        public bool Exists()
        {
            // The property read forces a live COM call, so a stale element throws there; the
            // sibling check then confirms the element is still listed under its parent. Any
            // exception from either step is reported as false.
            try
            {
                if (nativeElement == null)
                {
                    return false;
                }

                nativeElement.GetCurrentPropertyValue(UIA_PropertyIds.UIA_ControlTypePropertyId);

                // Compares native identity, since GetChildren creates fresh wrapper objects that
                // never equal this one by reference.
                return GetParent().GetChildren().Any(child => child.PointsToSameAs(this));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Move the focus to element
        /// </summary>
        public void SetFocus()
        {
            // Unlike the property getters there is no null check, so a missing native element
            // surfaces as an exception.
            NativeElement.SetFocus();
        }

        /// <summary>
        /// Scroll to this element to make it visible
        /// </summary>
        public void ScrollToVisible(ScrollOption scrollOption)
        {
            // Returns without scrolling when neither the element nor any ancestor supports the
            // scroll pattern.
            var parent = GetScrollableParent(nativeElement);
            if (parent == null)
            {
                return;
            }
            var scrollPattern = parent.GetCurrentPattern(UIA_PatternIds.UIA_ScrollPatternId) as IUIAutomationScrollPattern;
            var parentRectangle = GetScreenRectangle(parent);
            var childRectangle = GetScreenRectangle();
            // -1 is UI Automation's no-scroll value, so an axis that cannot scroll is left where
            // it is.
            double horizontalPercent = -1;
            if (scrollPattern.CurrentHorizontallyScrollable != 0)
            {
                // Pixel distance from the container's left edge to the child's left edge, held
                // under the name verticalOffset.
                var verticalOffset = childRectangle.Left - parentRectangle.Left;
                // Scrollable pixel range: the visible width is ViewSize percent of the content, so
                // width / ViewSize * 100 is the full content width and subtracting the visible
                // width leaves the range. With width 200 and view size 50 that is 400 - 200 = 200
                // pixels.
                var pixelsToScrollToPercent = parentRectangle.Width / scrollPattern.CurrentHorizontalViewSize * 100 - parentRectangle.Width;
                // Converts the pixel offset into percent of that range, e.g. 100 px / 200 * 100 =
                // 50 points to add.
                var percentToScroll = (verticalOffset / pixelsToScrollToPercent) * 100;
                // Adding to the current percent keeps the move relative; starting at 10 the
                // example lands on 60 before clamping.
                horizontalPercent = scrollPattern.CurrentHorizontalScrollPercent + percentToScroll;
                // The result is clamped to the 0..100 range.
                horizontalPercent = Math.Max(Math.Min(horizontalPercent, 100), 0);
            }
            double verticalPercent = -1;
            if (scrollPattern.CurrentVerticallyScrollable != 0)
            {
                // Vertical pixel distance the content must move so the child sits as scrollOption
                // asks; a positive value scrolls further down.
                int horizontalOffset;
                switch (scrollOption)
                {
                    // Top aligns the top edges, Bottom aligns the bottom edges, and any other
                    // option centres the child in the container.
                    case ScrollOption.Top:
                        horizontalOffset = childRectangle.Top - parentRectangle.Top;
                        break;
                    case ScrollOption.Bottom:
                        horizontalOffset = childRectangle.Bottom - parentRectangle.Bottom;
                        break;
                    default:
                        // have to align center of the parent and the child
                        horizontalOffset = childRectangle.Top + childRectangle.Height / 2 - parentRectangle.Top - parentRectangle.Height / 2;
                        break;
                }

                // Same pixel-range conversion as the horizontal axis, using height and the
                // vertical view size.
                var pixelsToScrollToPercent = parentRectangle.Height / scrollPattern.CurrentVerticalViewSize * 100 - parentRectangle.Height;
                var percentToScroll = (horizontalOffset / pixelsToScrollToPercent) * 100;
                verticalPercent = scrollPattern.CurrentVerticalScrollPercent + percentToScroll;
                // The result is clamped to the 0..100 range here as well.
                verticalPercent = Math.Max(Math.Min(verticalPercent, 100), 0);
            }
            // Both axes are applied in one call; each is a clamped percentage or -1.
            scrollPattern.SetScrollPercent(horizontalPercent, verticalPercent);
        }

        /// <summary>
        /// Returns element screen rectangle
        /// </summary>
        public Rectangle GetScreenRectangle()
        {
            // Screen coordinates, not relative to the host window; Capture converts them.
            return GetScreenRectangle(nativeElement);
        }

        /// <summary>
        /// Returns all immediate child elements
        /// </summary>
        public virtual IEnumerable<DesktopElement> GetChildren()
        {
            // Raw view, so elements hidden from the control and content views are included.
            var treeWalker = Automation.RawViewWalker;

            // Lazy iterator: the tree is walked only as the caller enumerates, and each child is a
            // new wrapper sharing this element's host.
            var child = treeWalker.GetFirstChildElement(nativeElement);
            while (child != null)
            {
                yield return new DesktopElement(child, host);
                child = treeWalker.GetNextSiblingElement(child);
            }
        }

        /// <summary>
        /// Returns immediate next element
        /// </summary>
        public virtual DesktopElement GetNextSibling()
        {
            // Null at the end of the sibling list; otherwise a new wrapper with this element's
            // host.
            var sibling = Automation.RawViewWalker.GetNextSiblingElement(nativeElement);
            if (sibling == null)
            {
                return null;
            }
            return new DesktopElement(sibling, host);
        }

        /// <summary>
        /// Returns immediately previous element
        /// </summary>
        public virtual DesktopElement GetPreviousSibling()
        {
            // Same as GetNextSibling, in the other direction.
            var sibling = Automation.RawViewWalker.GetPreviousSiblingElement(nativeElement);
            if (sibling == null)
            {
                return null;
            }
            return new DesktopElement(sibling, host);
        }

        /// <summary>
        /// Returns immediate parent element
        /// </summary>
        public virtual DesktopElement GetParent()
        {
            // Null once the desktop root is reached.
            var sibling = Automation.RawViewWalker.GetParentElement(nativeElement);
            if (sibling == null)
            {
                return null;
            }
            return new DesktopElement(sibling, host);
        }

        /// <summary>
        /// Determines whether underlying native elements are identical
        /// </summary>
        public bool PointsToSameAs(DesktopElement element)
        {
            // Any exception is reported as not equal.
            try
            {
                if (element == null)
                {
                    return false;
                }
                // CompareElements returns a nonzero BOOL when both refer to the same UI element.
                return Automation.CompareElements(nativeElement, element.nativeElement) != 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Creates an instance of typed <see cref="DesktopControl"/>
        /// </summary>
        /// <typeparam name="T">type of control</typeparam>
        public T As<T>() where T : DesktopControl
        {
            // T needs a public parameterless constructor. Any exception from creating it or from
            // AssignElement reaches the caller, and CastIncludingAncestors relies on that to move
            // up a level.
            var control = Activator.CreateInstance(typeof(T)) as T;
            control.AssignElement(this);
            return control;
        }

        /// <summary>
        /// Creates an instance of typed <see cref="DesktopControl"/> from this element or, failing that, from its nearest ancestor that can be converted
        /// </summary>
        public T CastIncludingAncestors<T>(int depth = 5) where T : DesktopControl
        {
            // Counts the levels tried: depth 5 tries this element plus up to four ancestors, and
            // depth 0 throws at once.
            int x = 0;

            DesktopElement elm = this;//Self


            while (elm != null && x < depth)
            {
                try
                {
                    return elm.As<T>();
                }
                catch (System.Exception)
                {
                    // A failed conversion of any kind moves one level up; a null parent ends the
                    // loop and leads to the exception below.
                    elm = elm.GetParent();
                    x++;
                }
            }

            throw new ArgumentException("Current element and its parents cannot be converted to specified control");

        }


        /// <summary>
        /// Waits until a predicate is true
        /// </summary>
        /// <param name="predicate">function to control waiting for</param>
        /// <param name="delay">delay between each check in milliseconds</param>
        /// <param name="timeout">timeout in milliseconds. Must be equal or more than ping delay. Otherwise output will be returned after first check of a predicate.</param>
        public bool WaitFor(Func<bool> predicate, int delay = 500, int timeout = 2500)
        {
            // Delegates to DesktopWait.For with the same delay and timeout, both in milliseconds.
            return DesktopWait.For(predicate, delay, timeout);
        }

        /// <summary>
        /// Waits until element stops moving
        /// </summary>
        public bool WaitForNoMotion(int checkInterval = 500, int timeout = 2500)
        {
            // The baseline is taken at call time. Each check compares the current rectangle with
            // the previous sample and keeps the new one, so the wait succeeds once the element has
            // not moved between two consecutive checks.
            Rectangle elementRect = GetScreenRectangle();
            return WaitFor(() =>
            {
                var newElementRect = GetScreenRectangle();
                if (elementRect == newElementRect)
                {
                    return true;
                }
                elementRect = newElementRect;
                return false;
            }, checkInterval, timeout);
        }

        #endregion

        #region Properties part #2
        /// <summary>
        /// Maps the control-type ID to a fixed English name. Unknown IDs, and the 0 returned when
        /// there is no native element, both give "Custom". ITargetElement uses this for the markup
        /// description and the string form.
        /// </summary>
        public string ControlTypeName
        {
            get
            {
                switch (ControlType)
                {
                    case UIA_ControlTypeIds.UIA_AppBarControlTypeId:
                        return "AppBar";
                    case UIA_ControlTypeIds.UIA_ButtonControlTypeId:
                        return "Button";
                    case UIA_ControlTypeIds.UIA_CalendarControlTypeId:
                        return "Calendar";
                    case UIA_ControlTypeIds.UIA_CheckBoxControlTypeId:
                        return "CheckBox";
                    case UIA_ControlTypeIds.UIA_ComboBoxControlTypeId:
                        return "ComboBox";
                    case UIA_ControlTypeIds.UIA_CustomControlTypeId:
                        return "Custom";
                    case UIA_ControlTypeIds.UIA_DataGridControlTypeId:
                        return "DataGrid";
                    case UIA_ControlTypeIds.UIA_DataItemControlTypeId:
                        return "DataItem";
                    case UIA_ControlTypeIds.UIA_DocumentControlTypeId:
                        return "Document";
                    case UIA_ControlTypeIds.UIA_EditControlTypeId:
                        return "Edit";
                    case UIA_ControlTypeIds.UIA_GroupControlTypeId:
                        return "Group";
                    case UIA_ControlTypeIds.UIA_HeaderControlTypeId:
                        return "Header";
                    case UIA_ControlTypeIds.UIA_HeaderItemControlTypeId:
                        return "HeaderItem";
                    case UIA_ControlTypeIds.UIA_HyperlinkControlTypeId:
                        return "Hyperlink";
                    case UIA_ControlTypeIds.UIA_ImageControlTypeId:
                        return "Image";
                    case UIA_ControlTypeIds.UIA_ListControlTypeId:
                        return "List";
                    case UIA_ControlTypeIds.UIA_ListItemControlTypeId:
                        return "ListItem";
                    case UIA_ControlTypeIds.UIA_MenuBarControlTypeId:
                        return "MenuBar";
                    case UIA_ControlTypeIds.UIA_MenuControlTypeId:
                        return "Menu";
                    case UIA_ControlTypeIds.UIA_MenuItemControlTypeId:
                        return "MenuItem";
                    case UIA_ControlTypeIds.UIA_PaneControlTypeId:
                        return "Pane";
                    case UIA_ControlTypeIds.UIA_ProgressBarControlTypeId:
                        return "ProgressBar";
                    case UIA_ControlTypeIds.UIA_RadioButtonControlTypeId:
                        return "RadioButton";
                    case UIA_ControlTypeIds.UIA_ScrollBarControlTypeId:
                        return "ScrollBar";
                    case UIA_ControlTypeIds.UIA_SemanticZoomControlTypeId:
                        return "SemanticZoom";
                    case UIA_ControlTypeIds.UIA_SeparatorControlTypeId:
                        return "Separator";
                    case UIA_ControlTypeIds.UIA_SliderControlTypeId:
                        return "Slider";
                    case UIA_ControlTypeIds.UIA_SpinnerControlTypeId:
                        return "Spinner";
                    case UIA_ControlTypeIds.UIA_SplitButtonControlTypeId:
                        return "SplitButton";
                    case UIA_ControlTypeIds.UIA_StatusBarControlTypeId:
                        return "StatusBar";
                    case UIA_ControlTypeIds.UIA_TabControlTypeId:
                        return "Tab";
                    case UIA_ControlTypeIds.UIA_TabItemControlTypeId:
                        return "TabItem";
                    case UIA_ControlTypeIds.UIA_TableControlTypeId:
                        return "Table";
                    case UIA_ControlTypeIds.UIA_TextControlTypeId:
                        return "Text";
                    case UIA_ControlTypeIds.UIA_ThumbControlTypeId:
                        return "Thumb";
                    case UIA_ControlTypeIds.UIA_TitleBarControlTypeId:
                        return "TitleBar";
                    case UIA_ControlTypeIds.UIA_ToolBarControlTypeId:
                        return "ToolBar";
                    case UIA_ControlTypeIds.UIA_ToolTipControlTypeId:
                        return "ToolTip";
                    case UIA_ControlTypeIds.UIA_TreeControlTypeId:
                        return "Tree";
                    case UIA_ControlTypeIds.UIA_TreeItemControlTypeId:
                        return "TreeItem";
                    case UIA_ControlTypeIds.UIA_WindowControlTypeId:
                        return "Window";
                    default:
                        return "Custom";
                }
            }
        }

        /// <summary>
        /// Crops this element out of the host's window capture. It returns a 1x1 placeholder when
        /// there is no host, when the element is not wholly inside the window rectangle, or when
        /// the capture is smaller than the window. The caller owns the result and must dispose it.
        /// </summary>
        public Bitmap Capture()
        {
            if (host == null)
            {
                return new Bitmap(1, 1);
            }
            var windowRectangle = host.GetWindowRectangle();
            var elementRectangle = GetScreenRectangle();
            if (!windowRectangle.Contains(elementRectangle))
            {
                return new Bitmap(1, 1);
            }
            // Moves the element into window-relative coordinates, e.g. window at (100, 50) and
            // element at (130, 80) gives (30, 30) in the bitmap.
            elementRectangle.Offset(-windowRectangle.X, -windowRectangle.Y);
            using (var sourceBitmap = host.Capture())
            {
                // Keeps the crop within a capture that covers the whole window.
                if (sourceBitmap.Height < windowRectangle.Height || sourceBitmap.Width < windowRectangle.Width)
                {
                    return new Bitmap(1, 1);
                }
                return Utils.CropBitmap(sourceBitmap, elementRectangle);
            }
        }

        #endregion

        /// <summary>
        /// Tries CUIAutomation8 first; a COMException when creating it falls back to the base
        /// CUIAutomation.
        /// </summary>
        private static IUIAutomation InitializeAutomation()
        {
            try
            {
                return new CUIAutomation8();
            }
            catch (COMException)
            {
                return new CUIAutomation();
            }
        }

        /// <summary>
        /// FromScreenCoordinates returns check boxes, radio buttons and edit boxes as hit, without
        /// searching for a smaller descendant.
        /// </summary>
        private static bool IsSimpleControl(int controlType)
        {
            switch (controlType)
            {
                case UIA_ControlTypeIds.UIA_CheckBoxControlTypeId:
                case UIA_ControlTypeIds.UIA_RadioButtonControlTypeId:
                case UIA_ControlTypeIds.UIA_EditControlTypeId:
                    return true;
            }
            return false;
        }

        #region Static constructors

        /// <summary>
        /// Wraps the desktop root, with no host.
        /// </summary>
        public static DesktopElement FromDesktopRoot()
        {
            return new DesktopElement(Automation.GetRootElement(), null);
        }

        /// <summary>
        /// Wraps the element for a window handle, with no host until ChangeHost sets one.
        /// </summary>
        public static DesktopElement FromWindowHandle(IntPtr handle)
        {            
            return new DesktopElement(Automation.ElementFromHandle(handle), null);
        }

        /// <summary>
        /// Starts from UI Automation's hit-test element, then searches its whole subtree for the
        /// smallest on-screen element whose rectangle contains the point.
        /// </summary>
        public static DesktopElement FromScreenCoordinates(int x, int y)
        {
            var nativePoint = new Interop.UIAutomationClient.tagPOINT { x = x, y = y };
            var element = new DesktopElement(Automation.ElementFromPoint(nativePoint), null);
            if (IsSimpleControl(element.ControlType))
            {
                return GetVisibleElementOrParent(element);
            }

            // The predicate captures minArea and lowers it on each accepted element, so every
            // accepted element is strictly smaller than all before it. LastOrDefault drains the
            // lazy search, so the last one yielded is the smallest.
            var minArea = int.MaxValue;
            // Example: the hit element at 800x600 is accepted (480000) and a child at 100x30 is
            // accepted (3000). A later sibling at 200x50 is rejected because 10000 is not below
            // 3000, so the 100x30 child is returned. Equal areas keep the earlier element, and
            // zero-size or offscreen elements are skipped.
            var innerMatch = element.Find.AllByMatch(child =>
            {
                if (child.IsOffscreen)
                {
                    return false;
                }

                var childRectange = child.GetScreenRectangle();
                var childArea = childRectange.Height * childRectange.Width;
                if (childArea > 0 && childRectange.Contains(x, y) && childArea < minArea)
                {
                    minArea = childArea;
                    return true;
                }
                return false;
            }, int.MaxValue).LastOrDefault();

            // The search includes the hit element itself, so this is null only when even that
            // element is offscreen, has no area or does not contain the point.
            if (innerMatch != null)
            {
                return innerMatch;
            }

            return GetVisibleElementOrParent(element);
        }

        /// <summary>
        /// Returns the element if it is on screen, otherwise its nearest ancestor that is; if every
        /// ancestor is offscreen, the original element is returned.
        /// </summary>
        private static DesktopElement GetVisibleElementOrParent(DesktopElement element)
        {
            if (element.IsOffscreen)
            {
                for (var parent = element.GetParent(); parent != null; parent = parent.GetParent())
                {
                    if (!parent.IsOffscreen)
                    {
                        return parent;
                    }
                }
            }

            return element;
        }

        #endregion

        #region ITargetElement

        /// <summary>
        /// Fixed values for the target-element contract: desktop technology, depth 0 and never a
        /// test region.
        /// </summary>
        TechnologyType ITargetElement.TechnologyType => TechnologyType.Desktop;

        int ITargetElement.Depth => 0;

        bool ITargetElement.IsTestRegion => false;

        /// <summary>
        /// Built once on first access and then reused, so later changes to the element's name or
        /// class are not reflected.
        /// </summary>
        ParsedElement ITargetElement.ParsedElement
        {
            get
            {
                if (parsedElement == null)
                {
                    // Produces markup like <Button ClassName='...' Name='...' />, with the values
                    // inserted as read.
                    parsedElement = new ParsedElement(ParsedElementType.Markup, $"<{ControlTypeName} ClassName='{ClassName}' Name='{Name}' />", false);
                }
                return parsedElement;
            }
        }

        IAutomationHost ITargetElement.Host => host;

        /// <summary>
        /// The expression decides whether this element matches.
        /// </summary>
        bool ITargetElement.Match(IFindExpression findExpr)
        {
            return findExpr.Match(this);
        }

        /// <summary>
        /// This and the other empty members keep no structure: children and parent are read from
        /// the live UI Automation tree on each call.
        /// </summary>
        void ITargetElement.SetDepth(int depth)
        {
        }

        void ITargetElement.AddChildNode(ITargetElement child)
        {
        }

        void ITargetElement.SetClosingTag(ITargetElement closingElement)
        {
        }

        /// <summary>
        /// Turns the lazy child sequence into an array, creating wrappers for all children at once.
        /// </summary>
        ITargetElement[] ITargetElement.GetChildren()
        {
            var children = GetChildren().ToArray();
            return children;
        }

        ITargetElement ITargetElement.GetParent()
        {
            return GetParent();
        }

        /// <summary>
        /// Desktop elements report no host parent.
        /// </summary>
        ITargetElement ITargetElement.GetHostParent()
        {
            return null;
        }

        void ITargetElement.SetParent(ITargetElement parent)
        {
        }

        void ITargetElement.Refresh()
        {
        }

        /// <summary>
        /// Object hash of this wrapper, so two wrappers over the same native element normally
        /// differ; PointsToSameAs compares native identity.
        /// </summary>
        int ITargetElement.GetUniqueHashCode()
        {
            return GetHashCode();
        }

        Rectangle ITargetElement.GetRectangle()
        {
            return GetScreenRectangle();
        }

        Bitmap ITargetElement.Capture()
        {
            return Capture();
        }

        /// <summary>
        /// Stores the capture as PNG bytes together with the running OS version. The bitmap from
        /// Capture is disposed once encoded, and a 1x1 placeholder is encoded the same way.
        /// </summary>
        ElementImage ITargetElement.CaptureImage()
        {
            var image = new ElementImage();
            image.OsVersion = Environment.OSVersion.Version;
            using (var imageStream = new MemoryStream())
            {
                using (var bitmap = Capture())
                {
                    bitmap.Save(imageStream, ImageFormat.Png);
                    image.Image = imageStream.ToArray();
                }
            }

            return image;
        }

        /// <summary>
        /// The short string form is just the control type name, e.g. "Button".
        /// </summary>
        string ITargetElement.GetStringPresentation()
        {
            return ControlTypeName;
        }

        #endregion
    }
}
