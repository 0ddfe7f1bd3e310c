using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Browser;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Automation;
using System.Reflection;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.SLExtension
{
    public class ClientServices
    {
        FrameworkElement _root = null;
        Panel _firstPanel = null;
        Popup _adorner = null;
        Rectangle _highlightElement = null;
        Dictionary<string, bool> _knownControlTypes = null;
        Dictionary<Type, string> _newTypesCache = new Dictionary<Type, string>();
        List<Popup> _popups = new List<Popup>();
        Assembly _webUIPopupTracker;
        Assembly _radControlPopupTracker;

        public bool TreeChanged { get; set; }
        public string ElementType { get; set; }

        public FrameworkElement ElementFromReference(AutomationReference reference)
        {
            EnsureRoot();
            DependencyObject el = null;
            
            // NOTE: We search for the object starting from the root visual, since
            // that contains all the child windows and popups (possibly).
            DependencyObject search = reference.ObjectName == GlobalInfo.VISUAL_TREE_ROOT
                                        ? _root : _root.FindName(reference.ObjectName);
            
            // Search just in case it's not 00 (root).
            if (search == null)
            {
                search = FindVisualElement(_root, reference.ObjectName);
            }

            // We have to be careful about this. A call with a fully valid path
            // will always hit the 'else {}' block below, which stops looking for
            // element references in subtrees besides the primary one.
            if (!String.IsNullOrEmpty(reference.Path))
            {
                el = ElementFromPath(search, reference.Path);
            }
            else
            {
                el = search;
            }
            
            // Null whenever the resolved object is not a FrameworkElement.
            return el as FrameworkElement;
        }

        public void Highlight(AutomationReference reference, bool clear)
        {
            if (clear)
            {
                // Fails if no serialization has created the adorner yet.
                _adorner.IsOpen = false;
                return;
            }

            FrameworkElement el = ElementFromReference(reference);
            Rect rect = GetRectangle(reference);

            // The highlight extends 2 pixels on each side, so it is 4 larger in each dimension. A
            // 100x20 element at (10,10) gets a 104x24 highlight at (8,8).
            _adorner.HorizontalOffset = rect.Left - 2;
            _adorner.VerticalOffset = rect.Top - 2;
            _highlightElement.Width = rect.Width + 4;
            _highlightElement.Height = rect.Height + 4;
            _adorner.IsOpen = true;
        }

        public Rect GetRectangle(AutomationReference reference)
        {
            return GetRectangle(ElementFromReference(reference));
        }

        /// <summary>
        /// Returns the rectangle for the specified element calculating its position
        /// relative to the second reference element.
        /// </summary>
        /// <param name="reference">The element whose rectangle to calculate.</param>
        /// <param name="relativeTo">The element that will serve as the point of reference.</param>
        /// <returns>A Rect class instance representing the rectangle of the specified object.
        /// Note: The rectangle's position will be relative to the value of the 'relativeTo'
        /// element.
        /// </returns>
        public Rect GetRectangle(AutomationReference reference, AutomationReference relativeTo)
        {
            return GetRectangle(ElementFromReference(reference), ElementFromReference(relativeTo), true);
        }

        /// <summary>
        /// Climbs the visual tree until it finds the topmost element or stops at the first Popup.
        /// That gives the frame that GetRectangle coordinates are relative to.
        /// </summary>
        FrameworkElement FindSubtreeRoot(FrameworkElement el)
        {
            if (el == null) return null;

            FrameworkElement myParent = VisualTreeHelper.GetParent(el) as FrameworkElement;
            if (myParent == null)
            {
                return el;
            }
            else
            {
                if (myParent is Popup)
                {
                    return myParent;
                }

                return FindSubtreeRoot(myParent);
            }
        }

        public Rect GetRectangle(FrameworkElement el)
        {
            return GetRectangle(el, true);
        }

        public Rect GetRectangle(FrameworkElement el, bool applyClipping)
        {
            // NOTE: This method only returns the *on-screen* coordinates of the element. If wanted, 
            // it can be extended to return the full 'virtualized' version of the control.
            FrameworkElement subTreeRoot = FindSubtreeRoot(el);
            return GetRectangle(el, 
                                subTreeRoot ??
                                _root, 
                                applyClipping);
        }

        /// <summary>
        /// Transforms all four corners and takes their bounding box, so rotated or skewed elements
        /// still get an axis-aligned rectangle. A collapsed element or root yields Rect.Empty,
        /// which Paths bypass because they are handled first.
        /// </summary>
        public Rect GetRectangle(FrameworkElement el, FrameworkElement root, bool applyClipping)
        {
            EnsureRoot();
            if (root == null) root = _root;

            Rect rect;
            GeneralTransform mainTransform;
            Point topLeft, bottomRight;
            double left;
            double right;
            double top;
            double bottom;

            // Check to make sure the control is not a special kind
            // that needs additional processing to get its rect.
            // At this time only Paths need this checking.
            if (el is System.Windows.Shapes.Path)
            {
                // Get the bounds of the rect.
                rect = (el as System.Windows.Shapes.Path).Data.Bounds;

                // Get the transformation matrix to convert from local
                // coordinates to screen coords.
                mainTransform = ((System.Windows.Shapes.Path)el).GeometryTransform;

                // Apply the matrix to the rects boundaries.
                topLeft = mainTransform.Transform(new Point(rect.Left, rect.Top));
                bottomRight = mainTransform.Transform(new Point(rect.Left + rect.Width,
                                                                rect.Top + rect.Height));

                // Apply the transform up the visual tree.
                topLeft = TransformToRoot(topLeft, el, root);
                bottomRight = TransformToRoot(bottomRight, el, root);

                // Left, Top, Right, Bottom of the rect.
                left = Math.Min(topLeft.X, bottomRight.X);
                right = Math.Max(topLeft.X, bottomRight.X);
                top = Math.Min(topLeft.Y, bottomRight.Y);
                bottom = Math.Max(topLeft.Y, bottomRight.Y);

                return new Rect(left, top, right - left, bottom - top);
            }

            if (el.Visibility == Visibility.Collapsed ||
                root.Visibility == Visibility.Collapsed)
            {
                return Rect.Empty;
            }

            Point p0 = TransformToRoot(new Point(0, 0), el, root);
            Point p1 = TransformToRoot(new Point(el.ActualWidth, 0), el, root);
            Point p2 = TransformToRoot(new Point(0, el.ActualHeight), el, root);
            Point p3 = TransformToRoot(new Point(el.ActualWidth, el.ActualHeight), el, root);

            Point[] p = new Point[] { p0, p1, p2, p3 };

            double minx = p.Min(pp => pp.X);
            double miny = p.Min(pp => pp.Y);
            double maxx = p.Max(pp => pp.X);
            double maxy = p.Max(pp => pp.Y);

            Rect size = new Rect(new Point(minx, miny), new Point(maxx, maxy));
            // We really need to apply the clipping at the end, since this would result
            // in somewhat odd rectangles otherwise.
            if (applyClipping)
            {
                // Clipping happens in layout space.
                FrameworkElement parent = VisualTreeHelper.GetParent(el) as FrameworkElement;
                while (parent != null)
                {
                    if (parent.Clip != null)
                    {
                        // This recursive call clips the parent against its own ancestors as well.
                        Rect pr = GetRectangle(parent);
                        Rect prClone = new Rect(size.X, size.Y, size.Width, size.Height);
                        prClone.Intersect(pr);

                        if (!prClone.IsEmpty)
                        {
                            size = prClone;
                        }
                    }

                    parent = VisualTreeHelper.GetParent(parent) as FrameworkElement;
                }
            }

            return size;
        }

        /// <summary>
        /// Maps a local point of el into coordinates relative to subTreeRoot. When that root is the
        /// content of a popup that is not a ChildWindow, the popup's offset and margin are then
        /// added, and the result is mapped into the root visual's space. The subtree root's own
        /// margin is added last.
        /// </summary>
        Point TransformToRoot(Point p, FrameworkElement el, FrameworkElement subTreeRoot)
        {
            Point result = new Point(p.X, p.Y);

            GeneralTransform t1 = el.TransformToVisual(subTreeRoot);

            GeneralTransform t2 = new MatrixTransform();
            double dX = 0;
            double dY = 0;

            // NOTE: Important notice about Popups and ChildWindows for posterity:
            // (introduced in Silverlight 2 + SP1)
            // There are parts of Popup's code that work of the basis that each child window
            // inside a Popup control is parented by Popup (i.e. it acquires the Popup quality
            // and members), because this makes the initial positioning easier when creating
            // child windows inside popups.
            // This has a few caveats. When calling Window.Close(), for instance, the close
            // operation is halted until the parenting is altered. For code, which is
            // part of Popup, this is done quite nicely. The 'Parent' property of the window
            // returns NULL, while there is no crash if we call Window.Close() from inside
            // it's own event handler.
            // When other 3rd party UI controls become aware of this 'temporary' parenting
            // of child windows inside popups, they begin to use
            //  'object parent = GetTemplatedParent(...) ?? GetParent()'
            // which ultimately screws up the Parenting on such a window. In that case
            // the window no longer has proper dimensions, placement is wrong etc.
            // If, however, one creates a window already defined in XAML inside a Popup,
            // everything works as expected. That of, course, still doesn't change the
            // fact that the TemplatedParent and Parent are Popup and the Windows-knows-all
            // TemplatedParent property becomes null). This breaks our algorithm since we
            // rely on the path from the client to the Root element. THis was not a problem
            // before since all child windows resided in _root and all popups, unless embedded
            // in a child window, resided in _root too.
            // The workaround to the problem is simple. If we see null TemplatedParent,
            // we check if the Parent is a popup and act accordingly. This means childwindows
            // opened via one of the Show() methods and Telerik popups work as they should.
            if (subTreeRoot.Parent is Popup &&
                    !ReflectionUtils.InheritsFrom(subTreeRoot, "System.Windows.Controls.ChildWindow"))
            {
                Popup pu = subTreeRoot.Parent as Popup;

                // Another tricky point - the 'ControlCenter' has a popup which resides in _root,
                // hence the Argument exception in TransfromToVisual(). So we catch this so we don't
                // crash the communication.
                try
                {
                    // When the transform throws, t2 stays the identity, and only the offsets and
                    // margins are applied.
                    t2 = pu.TransformToVisual(_root);
                }
                catch (ArgumentException)
                {

                }

                // The popup is parenting the control, so we can get the position
                // of the popup and apply it directly.
                dX = pu.HorizontalOffset;
                dY = pu.VerticalOffset;

                // Popup margins.
                dX += pu.Margin.Left;
                dY += pu.Margin.Top;
            }

            // Order matters: el to subtree root first, then the popup offsets, then the
            // popup-to-root transform, then the root margin.
            result = t1.Transform(result);
            result.X += dX;
            result.Y += dY;

            // subTreeRoot's Margin.
            result = t2.Transform(result);
            result.X += subTreeRoot.Margin.Left;
            result.Y += subTreeRoot.Margin.Top;

            return result;
        }

        public object InvokeMethod(AutomationReference reference, AutomationMethod method)
        {
            object obj = ObjectFromReference(reference);
            MethodInfo methodInfo = obj.GetType().GetMethod(method.Name);
            object ret = methodInfo.Invoke(obj, method.Parameters);

            return ret;
        }

        public object GetRealProperty(AutomationReference reference, AutomationProperty property)
        {
            if (property.IsAttachedProperty)
            {
                object objAttach = ObjectFromReference(reference);
                return GetAttachedPropertyValue(property, objAttach);
            }

            object obj;
            PropertyInfo propInfo = GetPropertyInfo(reference, property, out obj);
            if (propInfo == null)
            {
                throw new NoSuchPropertyException(
                    String.Format("Property '{0}' does not exist on the element", property.Name));
            }

            return propInfo.GetValue(obj, null);
        }

        public void SetRealProperty(AutomationReference reference, AutomationProperty property, object value)
        {
            if (property.IsAttachedProperty)
            {
                throw new NotSupportedException("Setting attached properties is not supported.");
            }

            object obj = null;
            PropertyInfo propInfo = GetPropertyInfo(reference, property, out obj);
            if (propInfo == null)
            {
                throw new NoSuchPropertyException(
                    String.Format("Property '{0}' does not exist on the element", property.Name));
            }

            if (propInfo.PropertyType.IsEnum)
            {
                // Enum values are parsed case-insensitively from their string form, so the client
                // can send names instead of numbers.
                propInfo.SetValue(obj, Enum.Parse(propInfo.PropertyType, value.ToString(), true), null);
            }
            else
            {
                propInfo.SetValue(obj, value, null);
            }
        }

        /// <summary>
        /// Retrieves a string value which contains the text of the visual element by
        /// composing the text of all its children in a recursive manner.
        /// <param name="reference">The reference of an object, which is expected to be a type of text container.</param>
        /// Note: This should work for all standard text elements such as TextBlock or TextBox.
        /// </summary>
        public string GetTextRecursive(AutomationReference reference)
        {
            object obj = ObjectFromReference(reference);
            if (obj == null) return null;
            // A string comes back unchanged when the reference points at a string property.
            if (obj is String) return (string)obj;

            StringBuilder sb = new StringBuilder();
            GetTextRecursiveInt(obj, sb);

            return sb.ToString();
        }

        private void GetTextRecursiveInt(object obj, StringBuilder sb)
        {
            DependencyObject depObj = obj as DependencyObject;
            if (depObj == null) return;

            if (depObj is TextBlock)
            {
                sb.Append((depObj as TextBlock).Text);
                return;
            }
            else
            {
                // Recurse.
                int childCount = VisualTreeHelper.GetChildrenCount(depObj);
                for (int i = 0; i < childCount; i++)
                {
                    GetTextRecursiveInt(VisualTreeHelper.GetChild(depObj, i), sb);
                }
            }
        }

        /// <summary>
        /// Retrieves a value indicating whether the control or one of its parents
        /// returns a collapsed or visible status. There is no finer granularity than
        /// that - returning a stricter boolean value.
        /// 
        /// The reason for this is that running as few queries as possible, preferably just
        /// one. this way, when we ask for a visibility we do exactly that, without invoking
        /// further calls to the client for more information. We can retrieve/cache all
        /// regular properties of a element in a single query, except visibility, since we
        /// cannot calculate this information without the original element and hence would
        /// be left skipping over and over again.
        /// </summary>
        public Visibility GetVisibility(AutomationReference reference)
        {
            FrameworkElement father = ElementFromReference(reference);

            if (father.Visibility == Visibility.Collapsed)
            {
                return Visibility.Collapsed;
            }

            while ((father = VisualTreeHelper.GetParent(father) as FrameworkElement) != null)
            {
                if (father.Visibility == Visibility.Collapsed) return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        /// <summary>
        /// Returns the ViewportOffset for a VirtualizingStackPanel control
        /// </summary>
        public int GetVirtualizedViewportOffset(AutomationReference reference)
        {
            VirtualizingStackPanel vsp = ElementFromReference(reference) as VirtualizingStackPanel;
            if (vsp == null) throw new ArgumentException("Argument must be a VirtualizingStackPanel", "reference");

            double viewportheight = vsp.ViewportHeight;
            double viewportoffset = vsp.VerticalOffset;

            // VerticalOffset on a virtualizing panel counts items, not pixels, which is why it is
            // rounded to an item index.
            DependencyObject liveitem = vsp.ItemContainerGenerator.ContainerFromIndex((int)Math.Round(viewportoffset));
            int index = 0;

            // Find the item in the children
            for (index = 0; index < vsp.Children.Count; index++)
            {
                if (vsp.Children[index] == liveitem)
                {
                    break;
                }
            }

            if (index < vsp.Children.Count)
            {
                return index;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Ensures the specified element is in view. Will scroll as many ScrollViewers
        /// as required to guarantee the perceived visibility of the element.
        /// </summary>
        /// <param name="reference">The reference of the element to bring into view.</param>
        public void RecursiveScrollToVisible(AutomationReference reference)
        {
            FrameworkElement el = ElementFromReference(reference);
            RecursiveScrollToVisible(el);
        }

        /// <summary>
        /// Does nothing when the element has no ScrollContentPresenter ancestor.
        /// </summary>
        public void RecursiveScrollToVisible(FrameworkElement element)
        {
            if (element == null) return;

            ScrollContentPresenter svtp = null;
            UIElement svcont = VisualTreeHelper.GetParent(element) as UIElement;
            while (svcont != null && !(svcont is ScrollContentPresenter))
            {
                svcont = VisualTreeHelper.GetParent(svcont) as UIElement;
            }

            if (svcont is ScrollContentPresenter) 
                svtp = svcont as ScrollContentPresenter;

            if (svtp != null) RecursiveScrollToVisible(element, svtp);
        }

        /// <summary>
        /// Scrolls the container only when the element sticks out on exactly one side of an axis.
        /// If the element overflows both sides, or is larger than the viewport, that axis is left
        /// alone. It then repeats with each enclosing ScrollContentPresenter up the tree.
        /// </summary>
        private void RecursiveScrollToVisible(FrameworkElement element, ScrollContentPresenter container)
        {
            if (element == null || container == null) return;

            // Clipping is turned off so the element's full extent is compared, not just its
            // visible part.
            Rect rect = GetRectangle(container, false);
            Rect orig = rect;
            rect.Union(GetRectangle(element, false));

            // The union equals the container's rectangle only when the element already lies fully
            // inside it.
            if (rect != orig)
            {
                // Calculate the scroll offsets required.
                double hOff = 0;
                double vOff = 0;

                // Each value is how far the element sticks out past that edge of the container, or
                // 0 when it does not.
                double xleft = orig.Left - rect.Left;
                double xright = rect.Right - orig.Right;
                double ytop = orig.Top - rect.Top;
                double ybottom = rect.Bottom - orig.Bottom;

                if (xleft > 0 && xright == 0) hOff = -xleft;
                else if (xright > 0 && xleft == 0) hOff = xright;

                if (ytop > 0 && ybottom == 0) vOff = -ytop;
                else if (ybottom > 0 && ytop == 0) vOff = ybottom;

                container.SetHorizontalOffset(container.HorizontalOffset + hOff);
                container.SetVerticalOffset(container.VerticalOffset + vOff);
            }

            // If this continue, then on the next pass container is the parent of the
            // current container - moving up the tree.
            UIElement parent = VisualTreeHelper.GetParent(container) as UIElement;
            while (parent != null && !(parent is ScrollContentPresenter))
            {
                parent = VisualTreeHelper.GetParent(parent) as UIElement;
            }

            if (parent is ScrollContentPresenter) RecursiveScrollToVisible(element, parent as ScrollContentPresenter);
        }

        // Used by a few functions dependent on 'reference'.
        private PropertyInfo GetPropertyInfo(AutomationReference reference, 
            AutomationProperty property,  out object parentObject)
        {
            parentObject = ObjectFromReference(reference);

            try
            {
                return parentObject.GetType().GetProperty(property.Name);
            }
            catch(System.Reflection.AmbiguousMatchException)
            {
                Type t = parentObject.GetType();
                PropertyInfo propInfo;
                while (t != null)
                {
                    propInfo = t.GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                    if (propInfo != null) return propInfo;
                    t = t.BaseType;
                }
                return null;
            }
        }

        /// <summary>
        /// For a property reference, the chain of properties is followed from the element, and each
        /// step reads from the previous result. A null value part way along makes the next step
        /// throw.
        /// </summary>
        private object ObjectFromReference(AutomationReference reference)
        {
            FrameworkElement el = ElementFromReference(reference);
            object obj;

            if (reference.IsProperty)
            {
                obj = el;

                foreach (AutomationProperty prop in reference.Properties)
                {
                    // With Silverlight 2 RC0, JIT processes attachable property getters like this:
                    // 'ProgressBar.GetOrientation (element);'
                    // instead of 'element.Orientation' and thus avoid the InvalidAttributeException.
                    // We cannot, therefore, simply do the elegant thing and invoke a getter if it exists.

                    // If a property with this name exists, get it normally.
                    // Else if it's a custom control, find the attachable property getter and 
                    // set obj appropriately.
                    if (prop.IsAttachedProperty)
                    {
                        obj = GetAttachedPropertyValue(prop, obj);
                    }
                    else
                    {
                        obj = obj.GetType().GetProperty(prop.Name).GetValue(obj, null);
                    }
                }
            }
            else
            {
                obj = el;
            }

            return obj;
        }

        /// <summary>
        /// Names are matched case-insensitively and duplicates are ignored. Empty entries between
        /// ';' separators are dropped.
        /// </summary>
        public void SetKnownControlTypes(string types)
        {
            string[] parts = types.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            _knownControlTypes = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            foreach (string part in parts)
            {
                if (!_knownControlTypes.ContainsKey(part))
                    _knownControlTypes.Add(part, true);
            }
        }

        public string SerializeAllVisualTrees()
        {
            EnsureRoot();

            StringBuilder mainSb = new StringBuilder();
            StringBuilder localSb = new StringBuilder();

            List<Popup> popups = new List<Popup>();
            SerializeNode(_root, localSb, popups);
            // A new list is built and swapped in with one reference assignment, so
            // ElementFromPoint never iterates a list that is still being filled.
            _popups = popups; // atomic

            mainSb.AppendFormat("@@{0}@@{1}", localSb.Length, localSb.ToString());

            IList<FrameworkElement> children = GetChildWindows();
            if (children != null)
            {
                foreach (FrameworkElement fe in children)
                {
                    // The shared builder is cleared per tree so each frame's length counts only
                    // that tree.
                    localSb.Length = 0;

                    // Make sure the window is open before we add it.
                    if (IsChildWindowOpen(fe))
                    {
                        SerializeNode(fe, localSb, null);
                        mainSb.AppendFormat("@@{0}@@{1}", localSb.Length, localSb.ToString());
                    }
                }
            }

            IList<Popup> pops = GetPopups();
            if (pops != null)
            {
                foreach (Popup pu in pops)
                {
                    localSb.Length = 0;

                    // Popups under the root visual were already written as part of the root tree.
                    // Writing them again would duplicate their nodes.
                    if (pu.IsOpen && IsDetachedFromRootVisual(pu))
                    {
                        SerializeNode(pu, localSb, null);
                        mainSb.AppendFormat("@@{0}@@{1}", localSb.Length, localSb.ToString());
                    }
                }
            }

            return mainSb.ToString();
        }

        /// <summary>
        /// A null element or one with no visual parent counts as detached, because it cannot be
        /// reached from the root visual.
        /// </summary>
        private bool IsDetachedFromRootVisual(FrameworkElement fe)
        {
            if(fe == null) return true;

            FrameworkElement parent = VisualTreeHelper.GetParent(fe) as FrameworkElement;
            if(parent == null) return true;

            while (parent != null)
            {
                if (parent == Application.Current.RootVisual)
                {
                    return false;
                }

                parent = VisualTreeHelper.GetParent(parent) as FrameworkElement;
            }

            return true;
        }

        public string SerializeVisualTree()
        {
            EnsureRoot();

            StringBuilder sb = new StringBuilder();

            List<Popup> popups = new List<Popup>();
            // This is a safer way to operate since we cannot be sure such
            // storage operations are atomic.
            SerializeNode(_root, sb, popups);
            _popups = popups;

            return sb.ToString();
        }

        public string SerializeVisualTree(AutomationReference root)
        {
            EnsureRoot();

            StringBuilder sb = new StringBuilder();

            SerializeNode(ElementFromReference(root), sb, null);

            return sb.ToString();
        }

        /// <summary>
        /// Returns hash codes in the same form as the Uid attribute written by serialization, so
        /// the caller can match them against the tree.
        /// </summary>
        public List<string> ElementsFromPoint(Point p)
        {
            List<string> result = new List<string>();

            IEnumerable<UIElement> uies = 
                VisualTreeHelper.FindElementsInHostCoordinates(p, 
                    Application.Current.RootVisual);

            foreach (UIElement uie in uies)
            {
                if (uie is FrameworkElement)
                {
                    if (uie.Visibility != Visibility.Collapsed)
                    {
                        string id = uie.GetHashCode().ToString();
                        result.Add(id);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Searches open child windows first, then open popups from the tracker, then popups seen
        /// in the last serialization, and finally the root visual. The first group with any hit
        /// wins. A Canvas with a zero size, or whose parent Canvas has a zero size, is skipped in
        /// the first three groups only. When the topmost hit is a see-through shape, the element
        /// beneath it is returned instead.
        /// </summary>
        public FrameworkElement ElementFromPoint(Point p)
        {
            IList<FrameworkElement> subTreeRoots;
            
            // Check child windows.
            subTreeRoots = GetChildWindows();
            if (subTreeRoots != null)
            {
                subTreeRoots = subTreeRoots.Where(cw => IsChildWindowOpen(cw)).ToList();

                foreach (FrameworkElement subTreeRoot in subTreeRoots)
                {
                    IEnumerable<UIElement> uies = VisualTreeHelper.FindElementsInHostCoordinates(p, subTreeRoot);
                    List<UIElement> newUies = new List<UIElement>(uies.Where(uie =>
                                                 uie is FrameworkElement &&
                                                 uie.Visibility != Visibility.Collapsed &&
                                                 (!(uie is Canvas) || (((FrameworkElement)uie).ActualHeight != 0 && ((FrameworkElement)uie).ActualWidth != 0 && (!(((FrameworkElement)uie).Parent is Canvas) || (((FrameworkElement)((FrameworkElement)uie).Parent).ActualWidth != 0 && ((FrameworkElement)((FrameworkElement)uie).Parent).ActualHeight != 0))))));

                    // A translucent overlay shape on top should not hide the element under it from
                    // the caller.
                    if (newUies.Count > 1 && newUies[0] is Shape && IsTransparent((Shape)newUies[0]))
                    {
                        return (FrameworkElement)newUies[1];
                    }
                    else if (newUies.Count > 0)
                    {
                        return (FrameworkElement)newUies[0];
                    }
                }
            }

            // Check popups.
            IList<Popup> pops = GetPopups();
            if (pops != null)
            {
                List<Popup> newpops = 
                    pops.Where(pp => pp.IsOpen).ToList();

                foreach (Popup pu in newpops)
                {
                    IEnumerable<UIElement> uies =
                        VisualTreeHelper.FindElementsInHostCoordinates(p, pu);

                    List<UIElement> newUies = new List<UIElement>(uies.Where(uie =>
                                                 uie is FrameworkElement &&
                                                 uie.Visibility != Visibility.Collapsed &&
                                                 (!(uie is Canvas) || (((FrameworkElement)uie).ActualHeight != 0 && ((FrameworkElement)uie).ActualWidth != 0 && (!(((FrameworkElement)uie).Parent is Canvas) || (((FrameworkElement)((FrameworkElement)uie).Parent).ActualWidth != 0 && ((FrameworkElement)((FrameworkElement)uie).Parent).ActualHeight != 0))))));

                    if (newUies.Count > 1 && newUies[0] is Shape && IsTransparent((Shape)newUies[0]))
                    {
                        return (FrameworkElement)newUies[1];
                    }
                    else if (newUies.Count > 0)
                    {
                        return (FrameworkElement)newUies[0];
                    }
                }
            }

            foreach (Popup htr in _popups)
            {
                if (htr.IsOpen && htr.Child != null)
                {
                    IEnumerable<UIElement> fwuies = VisualTreeHelper.FindElementsInHostCoordinates(p, htr.Child);

                    List<UIElement> fuies = new List<UIElement>(fwuies.Where(uie =>
                                                 uie is FrameworkElement &&
                                                 uie.Visibility != Visibility.Collapsed &&
                                                 (!(uie is Canvas) || (((FrameworkElement)uie).ActualHeight != 0 && ((FrameworkElement)uie).ActualWidth != 0 && (!(((FrameworkElement)uie).Parent is Canvas) || (((FrameworkElement)((FrameworkElement)uie).Parent).ActualWidth != 0 && ((FrameworkElement)((FrameworkElement)uie).Parent).ActualHeight != 0))))));

                    if (fuies.Count > 1 && fuies[0] is Shape && IsTransparent((Shape)fuies[0]))
                    {
                        return (FrameworkElement)fuies[1];
                    }
                    else if (fuies.Count > 0)
                    {
                        return (FrameworkElement)fuies[0];
                    }
                }
            }
            
            IEnumerable<UIElement> uies2 = VisualTreeHelper.FindElementsInHostCoordinates(p, Application.Current.RootVisual);

            IEnumerable<UIElement> newUies2 = uies2.Where(uie =>
                                                 uie is FrameworkElement &&
                                                 uie.Visibility != Visibility.Collapsed);

            List<UIElement> hitElements = new List<UIElement>(newUies2);
            if (hitElements.Count > 1 && hitElements[0] is Shape && IsTransparent((Shape)hitElements[0]))
            {
                return (FrameworkElement)hitElements[1];
            }
            else if (hitElements.Count > 0)
            {
                return (FrameworkElement)hitElements[0];
            }
            return null;
        }

        /// <summary>
        /// Only the shape's opacity and a SolidColorBrush fill are checked. A gradient or image
        /// fill counts as opaque.
        /// </summary>
        private bool IsTransparent(Shape s)
        {
            if (s.Opacity < 1d) return true;
            if (s.Fill is SolidColorBrush)
            {
                SolidColorBrush brush = s.Fill as SolidColorBrush;
                if (brush.Opacity < 1d)
                    return true;
                if (brush.Color.A < 255)
                    return true;
            }
            return false;
        }

        public int GetHashCodeForElement(AutomationReference reference)
        {
            object obj = ObjectFromReference(reference);
            return obj.GetHashCode();
        }

        void EnsureRoot()
        {
            // The root visual is re-read on every call because the application can replace it.
            _root = (FrameworkElement)Application.Current.RootVisual;
        }

        /// <summary>
        /// Depth-first and case-insensitive, returning the first match. Children are only explored
        /// below FrameworkElements, and names inside a different namescope can still be found.
        /// </summary>
        DependencyObject FindVisualElement(DependencyObject root, string name)
        {
            if (root is FrameworkElement)
            {
                FrameworkElement fe = root as FrameworkElement;
                if (fe.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    return fe;
                }
                else
                {
                    int childrenCount = VisualTreeHelper.GetChildrenCount(root);
                    for (int i = 0; i < childrenCount; i++)
                    {
                        DependencyObject el = FindVisualElement(VisualTreeHelper.GetChild(root, i), name);
                        if (el != null) return el;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Writes a pseudo-XML open tag, the children and a close tag. A popup's Child is emitted
        /// as an extra nested element, because the popup itself has no visual children to walk.
        /// Open popups reached from the root are collected into popups when the list is non-null.
        /// </summary>
        void SerializeNode(DependencyObject root, StringBuilder sb, List<Popup> popups)
        {
            sb.Append(GetXmlFromNode(root, false));

            // Save the first panel encountered during a naive depth-first
            // enumeration, this contains the root element which is our
            // main tree.
            if (root is Panel && _firstPanel == null)
                InitializeAdornerPanel(root);

            DependencyObject tempRoot;
            if (root is Popup)
            {
                if (popups != null)
                    popups.Add(root as Popup);
                tempRoot = (root as Popup).Child;
                // A popup without content is walked as itself so both tags are still emitted.
                if (tempRoot == null)
                {
                    tempRoot = root;
                }
                else
                {
                    sb.Append(GetXmlFromNode(tempRoot, false));
                }
            }
            else
            {
                tempRoot = root;
            }

            int childrenCount = VisualTreeHelper.GetChildrenCount(tempRoot);

            for (int i = 0; i < childrenCount; i++)
            {
                VisualTreeHelper.GetChild(tempRoot, i);

                SerializeNode(VisualTreeHelper.GetChild(tempRoot, i), sb, popups);
            }

            // Closes the popup's Child before the popup so the tags stay properly nested.
            if (root is Popup && tempRoot != root)
            {
                sb.Append(GetXmlFromNode(tempRoot, true));
            }
            sb.Append(GetXmlFromNode(root, true));
        }

        /// <summary>
        /// True when an ItemsControl has more items than visual children, as happens when items are
        /// virtualized or not yet realized.
        /// </summary>
        bool UseItemsControl(DependencyObject obj)
        {
            if (obj is ItemsControl)
            {
                int childrenCount = VisualTreeHelper.GetChildrenCount(obj);

                int itemCount = (obj as ItemsControl).Items.Count;
                if (itemCount > childrenCount)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Emits either "&lt;/Type&gt;" or an opening tag with optional Name, AutomationId and
        /// BaseType attributes, plus a Uid attribute holding the element's hash code. Path segments
        /// and point lookups match against that hash code. A TextBlock's text follows its opening
        /// tag.
        /// </summary>
        string GetXmlFromNode(DependencyObject element, bool isClosing)
        {
            string typeName = element.GetType().Name;
            
            // Cache base types that haven't been seen before.
            string baseType = _knownControlTypes == null || _knownControlTypes.ContainsKey(typeName) ?
                String.Empty : GetKnownBaseControl(element.GetType());

            string name = String.Empty;
            string automationId = String.Empty;
            if (element is FrameworkElement)
            {
                name = element.GetValue(FrameworkElement.NameProperty).ToString();
                try
                {
                    automationId = AutomationProperties.GetAutomationId(element);
                }
                catch (Exception)
                {
                    // Not supported in SL RC0. Applications created with pre-RC0 should still not experience
                    // a crash when live-tapping.
                }
            }
            
            if (isClosing)
            {
                return String.Format("</{0}>", typeName);
            }

            // Check for TextBlock - we need to store this information in order
            // to easily allow retrieval of the text inside it.
            string text = String.Empty;
            if (element is TextBlock)
            {
                text = element.GetValue(TextBlock.TextProperty).ToString();

                // Only '&' and '<' are escaped, which is enough for text content. Replacing '&'
                // first keeps it from re-escaping the '&' produced by the '<' replacement.
                text = text.Replace("&", "&amp;");
                text = text.Replace("<", "&lt;");
            }

            // Automation properties like Name, AutmationId are not set
            // unless actually parsed from XAML. Changing AutmationId
            // programmatically eventually gets us down the Name track eventually,
            // and this is not the desired beahviour.

            return String.Format(
                            "<{0}{1}{2}{5}{4}>{3}",
                                typeName,
                                String.IsNullOrEmpty(name) ? "" : String.Format(" Name='{0}'", name),
                                String.IsNullOrEmpty(automationId) ? "" : String.Format(" AutomationId='{0}'", automationId), 
                                text,
                                String.Format(" Uid='{0}'", element.GetHashCode().ToString()),
                                String.IsNullOrEmpty(baseType) ? "" : String.Format(" BaseType='{0}'", baseType));
        }

        /// <summary>
        /// Maps a type to the nearest ancestor whose name is in the known list, or to the type's
        /// own name if none is known. Results are cached per Type, and the cache is not cleared
        /// when SetKnownControlTypes changes the list.
        /// </summary>
        private string GetKnownBaseControl(Type control)
        {
            if (_newTypesCache.ContainsKey(control))
                return _newTypesCache[control];

            string name = control.Name;
            Type baseType = control.BaseType;

            // If none of the base types is known,
            // we continue as if it's really a FrameworkElement.
            while (baseType != null)
            {
                if (_knownControlTypes.ContainsKey(baseType.Name))
                    break;

                baseType = baseType.BaseType;
            }

            if (baseType != null)
                name = baseType.Name;

            _newTypesCache.Add(control, name);
            return name;
        }

        /// <summary>
        /// Walks a '/'-separated path whose segments are "name:index:uid". Each step first tries
        /// the child at that index, then falls back to a child of the previous node with a matching
        /// uid, and finally to a breadth-first search of the whole subtree for the last segment's
        /// uid. Any fallback sets TreeChanged so the caller knows the tree moved since it was
        /// serialized.
        /// </summary>
        DependencyObject ElementFromPath(DependencyObject root, string path)
        {
            DependencyObject lastCursor = null;
            string nodeName = null;
            int uid = 0;
            string[] parts = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            DependencyObject cursor = root;

            foreach (string part in parts)
            {
                lastCursor = cursor;

                int index = SplitPathSegment(part, out nodeName, out uid);
                // An index of -1 marks a segment that names a subtree root by uid instead of a
                // child position. It may be the starting root itself, an open child window or a
                // popup, and on a match the walk restarts from that element.
                if (index == -1) // Child Window & Popup root code path.
                {
                    // The starting root's own segment consumes no step, so the walk stays on the
                    // root.
                    if (root.GetHashCode() == uid) continue;

                    bool found = false;
                    foreach (FrameworkElement child in GetChildWindows())
                    {
                        // We need only compare the ObjectNames - whether the window is open
                        // or any of its other properties have changed is of no concern at this time.
                        if (child.GetHashCode() == uid)
                        {
                            // Set the root to the child window and try again.
                            root = child;
                            cursor = root;
                            found = true;
                            break;
                        }
                    }

                    if (found) continue;

                    foreach (Popup htr in GetPopups())
                    {
                        if (htr.GetHashCode() == uid)
                        {
                            root = htr;
                            cursor = root;
                            found = true;
                            break;
                        }
                    }

                    if (found) continue;
                }

                // A popup's content is its Child rather than a visual child, so stepping into a
                // popup ignores the index.
                if (cursor is Popup)
                {
                    cursor = (cursor as Popup).Child;
                }
                else
                {
                    // A -1 segment that matched no known subtree root cannot be resolved by
                    // position, so the walk fails here.
                    if (index == -1)
                    {
                        throw new ElementNotFoundException();
                    }

                    // An index past the current child count means children were removed or
                    // reordered. The uid is then looked for among the children instead.
                    if (VisualTreeHelper.GetChildrenCount(cursor) <= index)
                    {
                        // Popup roots won't make it here.
                        cursor = FindCorrectChild(cursor, uid);
                    }
                    else
                    {
                        cursor = VisualTreeHelper.GetChild(cursor, index);
                    }
                }

                // Leaving with a null cursor hands off to the whole-subtree uid search below.
                if (cursor == null) break;

                // The index can still land on a different element after siblings are inserted.
                // Comparing the hash code catches this, and the uid match among the previous
                // node's children is preferred.
                if (cursor.GetHashCode() != uid)
                {
                    TreeChanged = true;
                    DependencyObject correctChild = FindCorrectChild(lastCursor, uid);
                    if (correctChild != null) cursor = correctChild;
                }
            }

            // We need to keep the temporary ref, otherwise we'll never know
            // which type to fail with.
            if (cursor == null)
            {
                TreeChanged = true;
                // Only the last segment's uid is searched. Intermediate nodes are ignored, so the
                // element is still found if it moved elsewhere under the same root.
                SplitPathSegment(parts[parts.Length - 1], out nodeName, out uid);
                cursor = FindElementByUid(root, uid);
                if (cursor == null)
                {
                    // ElementType is set before throwing so the caller can report what kind of
                    // element was missing.
                    ElementType = nodeName;
                    throw new ElementNotFoundException();
                }
            }

            return cursor;
        }

        /// <summary>
        /// Returns only a direct child whose hash code equals uid, or null. It never searches
        /// deeper.
        /// </summary>
        private static DependencyObject FindCorrectChild(DependencyObject cursor, int uid)
        {
            DependencyObject correctChild = null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(cursor); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(cursor, i);
                if (child.GetHashCode() == uid)
                {
                    correctChild = child;
                    break;
                }
            }
            return correctChild;
        }

        /// <summary>
        /// Breadth-first, so when hash codes collide the match closest to root wins.
        /// </summary>
        private DependencyObject FindElementByUid(DependencyObject root, int uid)
        {
            Queue<DependencyObject> queue = new Queue<DependencyObject>();
            queue.Enqueue(root);

            while (queue.Count > 0)
            {
                DependencyObject obj = queue.Dequeue();
                if (obj.GetHashCode() == uid) return obj;

                int childrenCount = VisualTreeHelper.GetChildrenCount(obj);

                for (int i = 0; i < childrenCount; i++)
                {
                    queue.Enqueue(VisualTreeHelper.GetChild(obj, i));
                }
            }

            return null;
        }

        /// <summary>
        /// A segment must have at least three ':'-separated fields. For "Button:2:123456" it
        /// returns index 2, sets nodeName to "Button" and uid to 123456. Fewer fields throw
        /// IndexOutOfRangeException, and non-numeric fields throw FormatException.
        /// </summary>
        int SplitPathSegment(string segment, out string nodeName, out int uid)
        {
            string[] parts = segment.Split(new char[] { ':' });
            nodeName = parts[0];
            uid = Convert.ToInt32(parts[2]);

            return Convert.ToInt32(parts[1]);
        }

        void InitializeAdornerPanel(DependencyObject panel)
        {
            _firstPanel = panel as Panel;
            CreateHighlightElement();
        }

        // NOTE: One could add code to draw SVG-similar geometry over an element so that
        // relations between elements could be visualized, but I don't see how that would
        // be useful at this point...
        void CreateHighlightElement()
        {
            _highlightElement = new Rectangle();
            _highlightElement.Stroke = new SolidColorBrush(Colors.Black);
            _highlightElement.StrokeDashArray.Add(2);
            _highlightElement.IsHitTestVisible = false;
            _highlightElement.Width = 0;
            _highlightElement.Height = 0;
            _highlightElement.Fill = new SolidColorBrush(Color.FromArgb(100, 255, 0, 0));
            _highlightElement.StrokeThickness = 1;

            _adorner = new Popup();
            _adorner.Child = _highlightElement;
        }

        /// <summary>
        /// Returns "[Name:Type; ...]", keeping only the most derived declaration of each property
        /// name as it walks up the base types.
        /// </summary>
        internal string GetPropertyList(AutomationReference reference)
        {
            FrameworkElement el = ElementFromReference(reference);
            List<PropertyInfo> allProps = new List<PropertyInfo>();
            
            Type t = el.GetType();
            while (t != null)
            {
                PropertyInfo[] pis = t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                foreach (PropertyInfo pi in pis)
                {
                    if (!allProps.Any(prop => prop.Name == pi.Name))
                        allProps.Add(pi);
                }

                t = t.BaseType;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            for (int i = 0; i < allProps.Count; i++)
            {
                sb.AppendFormat("{0}:{1}", allProps[i].Name, GetTypeName(allProps[i].PropertyType));
                if (i < allProps.Count - 1)
                    sb.Append("; ");
            }
            sb.Append("]");

            return sb.ToString();
        }

        private string GetTypeName(Type t)
        {
            if (t.IsGenericType)
            {
                StringBuilder sb = new StringBuilder();
                // The '`n' arity suffix is removed and the arguments are written recursively. A
                // List of int becomes "System.Collections.Generic.List<System.Int32>".
                sb.AppendFormat("{0}.{1}<", t.Namespace, t.Name.Substring(0, t.Name.IndexOf('`')));
                Type[] genArgs = t.GetGenericArguments();
                for (int i = 0; i < genArgs.Length; i++)
                {
                    sb.Append(GetTypeName(genArgs[i]));
                    if (i < genArgs.Length - 1)
                    {
                        sb.Append(", ");
                    }
                }
                sb.Append(">");

                return sb.ToString();
            }
            else
            {
                return t.FullName;
            }
        }

        /// <summary>
        /// When the runtime offers VisualTreeHelper.GetOpenPopups, child windows are reached
        /// through popups instead, so this list is left empty. Otherwise windows are gathered from
        /// whichever tracker assemblies are loaded.
        /// </summary>
        IList<FrameworkElement> GetChildWindows()
        {
            List<FrameworkElement> cws = new List<FrameworkElement>();

            // Uber hack.
            if (typeof(VisualTreeHelper).GetMethod("GetOpenPopups", BindingFlags.Public | BindingFlags.Static) != null)
            {
                return cws;
            }

            // The lookup is cached. An assembly missing now is searched for again on each later
            // call until found.
            InitPopupTrackerAssembly();

            if (_radControlPopupTracker != null)
            {
                Type tracker = _radControlPopupTracker.GetType("Telerik.WebUI.PopupTracker");
                if (tracker != null)
                {
                    MethodInfo mi = tracker.GetMethod("GetChildWindows", BindingFlags.Public | BindingFlags.Static);
                    if (mi != null)
                    {
                        cws.AddRange(mi.Invoke(null, null) as IList<FrameworkElement>);
                    }
                }
            }

            if (_webUIPopupTracker != null)
            {
                Type tracker = _webUIPopupTracker.GetType("Telerik.WebUI.PopupTracker");
                if (tracker != null)
                {
                    MethodInfo mi = tracker.GetMethod("GetChildWindows", BindingFlags.Public | BindingFlags.Static);
                    if (mi != null)
                    {
                        cws.AddRange(mi.Invoke(null, null) as IList<FrameworkElement>);
                    }
                }
            }


            return cws;
        }

        private void InitPopupTrackerAssembly()
        {
            // Get all assemblies in the client document that have the PopupTracker.
            if (_webUIPopupTracker == null)
            {
                _webUIPopupTracker = ReflectionUtils.GetAssemblies().FirstOrDefault(
                            a => a.FullName.StartsWith("Telerik.WebUI.PopupTracker,")) as Assembly;

            }

            if (_radControlPopupTracker == null)
            {
                _radControlPopupTracker = ReflectionUtils.GetAssemblies().FirstOrDefault(
                            a => a.FullName.StartsWith("Telerik.Windows.Controls,")) as Assembly;

            }
        }

        /// <summary>
        /// When GetOpenPopups exists, its result is returned directly and the trackers are skipped.
        /// Otherwise tracker results are combined and may contain the same popup twice.
        /// </summary>
        IList<Popup> GetPopups()
        {
            List<Popup> pops = new List<Popup>();

            // Uber hack.
            MethodInfo mi1 = typeof(VisualTreeHelper).GetMethod("GetOpenPopups", BindingFlags.Public | BindingFlags.Static);
            if (mi1 != null)
            {
                var pops1 = mi1.Invoke(null, null) as IList<Popup>;
                return pops1;
            }

            InitPopupTrackerAssembly();

            if (_radControlPopupTracker != null)
            {
                Type tracker = _radControlPopupTracker.GetType("Telerik.WebUI.PopupTracker");
                if (tracker != null)
                {
                    MethodInfo mi = tracker.GetMethod("GetPopups", BindingFlags.Public | BindingFlags.Static);
                    if (mi != null)
                    {
                        pops.AddRange(mi.Invoke(null, null) as IList<Popup>);
                    }
                }
            }
            if (_webUIPopupTracker != null)
            {
                Type tracker = _webUIPopupTracker.GetType("Telerik.WebUI.PopupTracker");
                if (tracker != null)
                {
                    MethodInfo mi = tracker.GetMethod("GetPopups", BindingFlags.Public | BindingFlags.Static);
                    if (mi != null)
                    {
                        pops.AddRange(mi.Invoke(null, null) as IList<Popup>);
                    }
                }
            }

            return pops;
        }

        /// <summary>
        /// Treated as open only when the window has a nonzero size and DialogResult is null. A
        /// window without that property also counts as open once it has a size.
        /// </summary>
        bool IsChildWindowOpen(FrameworkElement window)
        {
            // Supported also in RC0+.
            bool? dr = null;
            dr = ReflectionUtils.GetProperty(window, "DialogResult") as bool?;

            return window.ActualHeight != 0 && window.ActualWidth != 0 && dr == null;
            // Returns NULL if we don't have such a property, too.
        }


        /// <summary>
        /// The getter is located by the "Get" + Name convention on the owner type. For an attached
        /// property named Row it calls the static GetRow method with the object.
        /// </summary>
        private object GetAttachedPropertyValue(AutomationProperty property, 
            object obj)
        {
            string fullType = property.AttachedPropertyOwner;
            Type owner = ReflectionUtils.GetType(fullType);
            if (owner == null)
                throw new NoSuchPropertyException(String.Format("Unable to find attached property owner class '{0}'", fullType));

            MethodInfo mi = owner.GetMethod("Get" + property.Name);
            if (mi == null)
                throw new NoSuchPropertyException(String.Format("Property getter '{0}' not available on attached property owner class '{1}'",
                    "Get" + property.Name, fullType));

            return mi.Invoke(null, new object[] { obj });
        }
    }
}
