/*
 * Resolves AutomationReference objects to elements of a live XAML visual tree and serves
 * automation requests on them: bounds, reflected property and method access, displayed text,
 * scrolling into view, hit-testing and tree serialization. Paths are slash-separated
 * type:index:uid segments, where uid is the element's Uid or else its hash code, the same value
 * serialization writes. Nearly all UI access runs in delegates passed to
 * _techSpecific.DispatcherInvoke with the owning element's Dispatcher, and these delegates often
 * dispatch again. EnsureRoot refreshes _root before lookups, and serializing fills _popups and
 * creates the highlight adorner on the first Panel, which ElementFromPoint and Highlight later
 * use.
 */
using System;
using System.Linq;
using System.Windows;
using System.Threading;
using System.Reflection;
using System.Text;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Threading;
using ArtOfTest.WebAii.Silverlight;
using shapes = System.Windows.Shapes;
using FrameworkElement = System.Windows.FrameworkElement;
using AutomationProperty = ArtOfTest.WebAii.Silverlight.AutomationProperty;

namespace Telerik.TestingFramework.XamlExtension
{
	/// <summary>
	/// Every field below persists between calls on one instance, so the result of a call can depend
	/// on which serialization, SetKnownControlTypes or Highlight call ran before it.
	/// </summary>
	class ClientServices
	{
		internal ClientServices(TechSpecific techSpecific)
		{
			_techSpecific = techSpecific;
		}

		/// <summary>
		/// Filled lazily by GetKnownBaseControl with one entry per runtime type. Entries are never
		/// removed, so a type keeps the base name computed from the known-type list that was in
		/// force the first time it was serialized.
		/// </summary>
		private readonly Dictionary<Type, string> _newTypesCache = new Dictionary<Type, string>();
		/// <summary>
		/// Replaced as a whole by SerializeAllVisualTrees and SerializeVisualTree(), never merged.
		/// ElementFromPoint scans it as its second source of popups, so it holds the popups met
		/// during the most recent full serialization.
		/// </summary>
		private List<Popup> _popups = new List<Popup>();
		/// <summary>
		/// Reassigned from _techSpecific on each EnsureRoot call. It is the default coordinate root
		/// for rectangles, the start of name lookups and the tree serialized as the main tree.
		/// </summary>
		private FrameworkElement _root;
		/// <summary>
		/// Set to the first Panel met during serialization. Once it is non-null, SerializeNode no
		/// longer calls InitializeAdornerPanel, so the adorner and highlight rectangle are created
		/// at most once per instance.
		/// </summary>
		private Panel _firstPanel;
		/// <summary>
		/// Null until a serialization has met a Panel. Highlight dereferences it directly, so a
		/// serialization that reaches a Panel must run before the first Highlight call.
		/// </summary>
		private Popup _adorner;
		private shapes.Rectangle _highlightElement;
		/// <summary>
		/// Case-insensitive set of type names filled by SetKnownControlTypes; only the keys matter.
		/// While it is null, GetXmlFromNode writes no BaseType attribute at all.
		/// </summary>
		private Dictionary<string, bool> _knownControlTypes;
		private readonly TechSpecific _techSpecific;

		internal TechSpecific TechSpecific
		{
			get { return _techSpecific; }
		}

		/// <summary>
		/// Set to true by ElementFromPath whenever a path segment's uid did not match and a repair
		/// search was needed. Nothing in this class sets it back to false, so callers must clear it
		/// before a lookup if they want a per-lookup answer.
		/// </summary>
		public bool TreeChanged { get; set; }
		/// <summary>
		/// Written only by ElementFromPath, with the node name of the last path segment, just
		/// before it throws ElementNotFoundException because even the uid search failed.
		/// </summary>
		public string ElementType { get; set; }

		/// <summary>
		/// Resolves in two stages: a start element chosen by ObjectName, then the optional Path
		/// beneath it. maxUiBlockingTime is passed to the dispatcher calls for the name and path
		/// lookups. Example: ObjectName "grid1" with Path "/Button:2:42" takes child index 2 of
		/// grid1 and checks that its uid is "42". Anything that is not a FrameworkElement comes
		/// back as null.
		/// </summary>
		public FrameworkElement ElementFromReference(AutomationReference reference, int maxUiBlockingTime = 600000)
		{
			// Refreshing the root on every call means later lookups start from whatever root
			// _techSpecific currently reports.
			EnsureRoot();

			DependencyObject element = null;
			DependencyObject parentElement = null;
			// The VISUAL_TREE_ROOT marker skips name lookup and starts at the root itself; any
			// other name goes through FindName on the root's dispatcher.
			if (reference.ObjectName == GlobalInfo.VISUAL_TREE_ROOT)
				parentElement = _root;
			else
				_techSpecific.DispatcherInvoke(_root.Dispatcher, maxUiBlockingTime, new Action(() => parentElement = (DependencyObject)_root.FindName(reference.ObjectName)));

			// FindName only resolves names registered in the root's namescope, so elements such as
			// template parts are not returned. The fallback walks the visual tree and compares
			// Name case-insensitively.
			if (parentElement == null)
				parentElement = FindVisualElement(_root, reference.ObjectName);

			// An empty path means the named element itself is the target.
			if (!string.IsNullOrEmpty(reference.Path))
				element = ElementFromPath(parentElement, reference.Path, maxUiBlockingTime);
			else
				element = parentElement;

			return element as FrameworkElement;
		}

		/// <summary>
		/// With clear set the adorner is only closed. Otherwise the target rectangle is converted
		/// to window coordinates and the adorner is placed with a 2 pixel margin on every side: a
		/// rectangle at (10,20) sized 100x30 gives offsets (8,18) and a 104x34 highlight.
		/// </summary>
		public void Highlight(AutomationReference reference, bool clear)
		{
			_techSpecific.DispatcherInvoke(
				_adorner.Dispatcher,
				new Action(() =>
				           	{
				           		if (clear)
				           			_adorner.IsOpen = false;
				           		else
				           		{
                                    // These calls run inside the adorner's dispatcher delegate and
                                    // dispatch again themselves, so they nest on that dispatcher.
                                    FrameworkElement fe = ElementFromReference(reference);
                                    Rect r = GetRectangle(reference);
				           			r = _techSpecific.OffsetRectangleToWindow(fe, r);
				           			_adorner.HorizontalOffset = r.Left - 2;
				           			_adorner.VerticalOffset = r.Top - 2;
				           			_highlightElement.Width = r.Width + 4;
				           			_highlightElement.Height = r.Height + 4;
				           			_adorner.IsOpen = true;
				           		}
				           	})
				);
		}

        /// <summary>
        /// Bounds relative to the element's subtree root (the topmost FrameworkElement ancestor or
        /// the nearest Popup), clipped by ancestors and then passed through FixRectangle.
        /// </summary>
        public Rect GetRectangle(AutomationReference reference)
        {
            return GetRectangle(ElementFromReference(reference));
        }

        /// <summary>
        /// Same as the overload above, but the time limit also bounds the element lookup and the
        /// measurement.
        /// </summary>
        public Rect GetRectangle(AutomationReference reference, int maxUiBlockingTime)
        {
            var el = ElementFromReference(reference, maxUiBlockingTime);
            return GetRectangle(el, maxUiBlockingTime);
        }

        /// <summary>
        /// Bounds of one element in the coordinate space of another, with ancestor clipping
        /// applied. Unlike the overloads above, FixRectangle is not applied.
        /// </summary>
        public Rect GetRectangle(AutomationReference reference, AutomationReference relativeTo)
        {
            return GetRectangle(ElementFromReference(reference), ElementFromReference(relativeTo), true);
        }

        /// <summary>
        /// Climbs the visual parents one level per recursive call, each level through its own
        /// dispatcher call. The climb stops at the first parent that is not a FrameworkElement,
        /// returning the current element, or at a Popup parent, returning the Popup.
        /// </summary>
        private FrameworkElement FindSubtreeRoot(FrameworkElement el)
        {
            if (el == null) return null;
            return (FrameworkElement)_techSpecific.DispatcherInvoke(
                el.Dispatcher,
                new Func<FrameworkElement>(() =>
                {
                    FrameworkElement parent = VisualTreeHelper.GetParent(el) as FrameworkElement;
                    if (parent == null) return el;
                    if (parent is Popup) return parent;

                    return FindSubtreeRoot(parent);
                })
            );
        }

        /// <summary>
        /// Window-relative bounds; a reference that resolves to nothing yields Rect.Empty.
        /// </summary>
        public Rect GetScreenRectangle(AutomationReference reference)
        {
            return GetScreenRectangle(ElementFromReference(reference));
        }

        /// <summary>
        /// First measures in subtree-root coordinates through GetRectangle(el), then offsets to the
        /// window. An empty rectangle, for example from an invisible element, is returned unchanged
        /// and skips the window offset.
        /// </summary>
        public Rect GetScreenRectangle(FrameworkElement el)
        {
            if (el == null)
                return Rect.Empty;

            var result = (Rect)_techSpecific.DispatcherInvoke(
                el.Dispatcher,
                new Func<Rect>(() =>
                {
                    Rect adjustedRectInRoot = GetRectangle(el);
                    if (adjustedRectInRoot.IsEmpty)
                        return adjustedRectInRoot;

                    return _techSpecific.OffsetRectangleToWindow(el, adjustedRectInRoot);
                })
            );

            return result;
        }

        /// <summary>
        /// Clipped bounds relative to the subtree root, then FixRectangle. FixRectangle needs the
        /// element as well as the rectangle, which is why it is applied here and not in
        /// GetRectangleDispatched. An empty rectangle skips the fix.
        /// </summary>
        public Rect GetRectangle(FrameworkElement el, int maxUiBlockingTime = 600000)
        {
            if (null == el)
                return Rect.Empty;

            return (Rect)_techSpecific.DispatcherInvoke(
                el.Dispatcher,
                maxUiBlockingTime,
                new Func<Rect>(() =>
                {
                    Rect unadjustedRect = GetRectangle(el, true);

                    // Applying the tech specific clipping fix requires additional info.
                    if (!unadjustedRect.IsEmpty)
                        return _techSpecific.FixRectangle(el, unadjustedRect);
                    else
                        return unadjustedRect;
                })
            );
        }

        /// <summary>
        /// A null subtree root falls back to _root, so elements with no FrameworkElement parent are
        /// measured against the main root.
        /// </summary>
        public Rect GetRectangle(FrameworkElement el, bool applyClipping)
        {
            FrameworkElement elementRoot = FindSubtreeRoot(el);
            return GetRectangle(el, elementRoot ?? _root, applyClipping);
        }

        /// <summary>
        /// A null root also falls back to _root, after EnsureRoot has refreshed it.
        /// </summary>
        public Rect GetRectangle(FrameworkElement el, FrameworkElement root, bool applyClipping)
        {
            EnsureRoot();
            if (root == null) root = _root;

            return GetRectangleDispatched(el, root, applyClipping);
        }

        /// <summary>
        /// Computes the axis-aligned bounds of el in root coordinates. A Path uses its geometry
        /// bounds; any other element maps the four corners of (0,0)-(ActualWidth,ActualHeight) and
        /// takes the minimum and maximum. Example: if TransformToRoot applies a 90 degree rotation
        /// about the origin, a 100x50 element's corners become (0,0), (0,100), (-50,0), (-50,100),
        /// giving the rectangle (-50,0) sized 50x100. Ancestors are then walked to apply Viewbox
        /// handling and clipping.
        /// </summary>
        private Rect GetRectangleDispatched(FrameworkElement el, FrameworkElement root, bool applyClipping)
        {
            return (Rect)_techSpecific.DispatcherInvoke(
                el.Dispatcher,
                new Func<Rect>(() =>
                {
                    // A Path returns straight from this branch, so it gets no visibility check and
                    // no ancestor clipping or Viewbox handling.
                    if (el is shapes.Path)
                    {
                        var pathBounds = (el as System.Windows.Shapes.Path).Data.Bounds;
                        var transform = ((System.Windows.Shapes.Path)el).GeometryTransform;

                        // The bounds corners go through the shape's GeometryTransform first, then
                        // TransformToRoot, and Min/Max below reorder them. Example: if top-left
                        // maps to (80,10) and bottom-right to (20,40), the result is (20,10) sized
                        // 60x30.
                        var topLeft = transform.Transform(new Point(pathBounds.Left, pathBounds.Top));
                        var bottomRight = transform.Transform(new Point(pathBounds.Left + pathBounds.Width, pathBounds.Top + pathBounds.Height));

                        // Move them to the root coordinates
                        topLeft = _techSpecific.TransformToRoot(topLeft, el, root, _root);
                        bottomRight = _techSpecific.TransformToRoot(bottomRight, el, root, _root);

                        //Create new bounds from these points
                        double boundsMinX = Math.Min(topLeft.X, bottomRight.X);
                        double boundsMaxX = Math.Max(topLeft.X, bottomRight.X);

                        double boundsMinY = Math.Min(topLeft.Y, bottomRight.Y);
                        double boundsMaxY = Math.Max(topLeft.Y, bottomRight.Y);

                        return new Rect(boundsMinX, boundsMinY, boundsMaxX - boundsMinX, boundsMaxY - boundsMinY);
                    }

                    // An invisible element or coordinate root gives Rect.Empty, which callers such
                    // as GetScreenRectangle and GetRectangle(el, int) pass through unchanged.
                    if (!_techSpecific.IsVisible(el) || !_techSpecific.IsVisible(root))
                        return Rect.Empty;

                    Point topLeftCorner = _techSpecific.TransformToRoot(new Point(0, 0), el, root, _root);
                    Point topRightCorner = _techSpecific.TransformToRoot(new Point(el.ActualWidth, 0), el, root, _root);
                    Point bottomLeftCorner = _techSpecific.TransformToRoot(new Point(0, el.ActualHeight), el, root, _root);
                    Point bottomRightCorner = _techSpecific.TransformToRoot(new Point(el.ActualWidth, el.ActualHeight), el, root, _root);

                    // Taking min and max over all four mapped corners keeps the width and height
                    // positive under flips and encloses the whole element under rotation.
                    double left = new[] { topLeftCorner, topRightCorner, bottomLeftCorner, bottomRightCorner }.Min(p => p.X);
                    double top = new[] { topLeftCorner, topRightCorner, bottomLeftCorner, bottomRightCorner }.Min(p => p.Y);

                    double right = new[] { topLeftCorner, topRightCorner, bottomLeftCorner, bottomRightCorner }.Max(p => p.X);
                    double bottom = new[] { topLeftCorner, topRightCorner, bottomLeftCorner, bottomRightCorner }.Max(p => p.Y);

                    var rect = new Rect(new Point(left, top), new Point(right, bottom));

                    // Parent clips are only applied until a parent that is not a FrameworkElement is crossed.
                    bool canClip = true;
                    // If the direct visual parent is not a FrameworkElement, the walk skips one
                    // level to the grandparent and turns clipping off for every level above.
                    DependencyObject parentObject = VisualTreeHelper.GetParent(el);
                    FrameworkElement parent = parentObject as FrameworkElement;
                    if (parent == null && parentObject != null)
                    {
                        canClip = false;
                        parent = VisualTreeHelper.GetParent(parentObject) as FrameworkElement;
                    }

                    // The walk continues to the top of the visual tree, not just to root, so
                    // clipping and Viewbox handling can come from ancestors above the chosen
                    // coordinate root.
                    while (parent != null)
                    {
                        // Any Viewbox ancestor replaces whatever rect holds at that point,
                        // including clipping applied by lower ancestors. The rect is recomputed
                        // from only the top-left and bottom-right corners, mapped straight to
                        // _root and ignoring the root parameter.
                        if (parent is Viewbox)
                        {
                            GeneralTransform transform = el.TransformToVisual(_root);
                            topLeftCorner = transform.Transform(new Point(0, 0));
                            bottomRightCorner = transform.Transform(new Point(el.ActualWidth, el.ActualHeight));

                            // In right-to-left layout the X values are shifted left by the width
                            // of the root's content, or of the root itself when it is not a
                            // ContentControl with FrameworkElement content. Example: an X of 300
                            // with content 1000 wide becomes -700.
                            if (_root.FlowDirection == FlowDirection.RightToLeft)
                            {
                                var contentControl = _root as ContentControl;
                                var frameworkContent = contentControl !=  null ? contentControl.Content as FrameworkElement : null;
                                if (contentControl != null && frameworkContent != null)
                                {
                                    topLeftCorner = new Point(topLeftCorner.X - frameworkContent.ActualWidth, topLeftCorner.Y);
                                    bottomRightCorner = new Point(bottomRightCorner.X - frameworkContent.ActualWidth, bottomRightCorner.Y);
                                }
                                else
                                {
                                    topLeftCorner = new Point(topLeftCorner.X - _root.ActualWidth, topLeftCorner.Y);
                                    bottomRightCorner = new Point(bottomRightCorner.X - _root.ActualWidth, bottomRightCorner.Y);
                                }
                            }
                            
                            rect = new Rect(topLeftCorner, bottomRightCorner);
                        }

                        // Only the clipping ancestor's own bounds are used, measured through
                        // GetRectangle(parent) (clipped, fixed and relative to its own subtree
                        // root), not the shape of its Clip geometry. Example: rect (0,0) 100x100
                        // and ancestor (50,50) 200x200 give (50,50) 50x50.
                        if (applyClipping && parent.Clip != null && canClip)
                        {
                            Rect cr = GetRectangle(parent);
                            // Rect is a struct and Intersect changes it in place, so a copy is
                            // intersected. An empty intersection is dropped, which means an
                            // element lying wholly outside the clip keeps its unclipped bounds
                            // instead of becoming empty.
                            var intersectionRect = new Rect(rect.X, rect.Y, rect.Width, rect.Height);
                            intersectionRect.Intersect(cr);

                            if (!intersectionRect.IsEmpty)
                                rect = intersectionRect;
                        }

                        // The same one-level skip over a non-FrameworkElement visual applies here,
                        // and it turns clipping off for the remaining ancestors.
                        parentObject = VisualTreeHelper.GetParent(parent);
                        parent = parentObject as FrameworkElement;

                        if (parent == null && parentObject != null)
                        {
                            canClip = false;
                            parent = VisualTreeHelper.GetParent(parentObject) as FrameworkElement;
                        }
                    }

                    return rect;
                }
                )
            );
        }

        /// <summary>
        /// The target can be the element or the end of a property chain. Overloads are chosen by
        /// name alone if there is exactly one method. Otherwise the first overload with the right
        /// parameter count is kept as a fallback and replaced by the first overload whose parameter
        /// types equal the arguments' exact runtime types. Example: with M(int) then M(string) and
        /// the argument "a", M(int) is held first, then M(string) matches and wins. A parameter
        /// declared as a base type never counts as a match.
        /// </summary>
        public object InvokeMethod(AutomationReference reference, AutomationMethod method)
        {
            object parentObj = ObjectFromReference(reference);
            MethodInfo mi = null;

            //NOTE: does not support method overloads with mixed param counts (not many overloads are like this)
            var methodsWithThatName = parentObj.GetType().GetMethods().Where(m => m.Name == method.Name);
            if (methodsWithThatName.Count() == 1)
            {
                mi = methodsWithThatName.FirstOrDefault();
            }
            else
            {
                foreach (var methodInfo in methodsWithThatName)
                {
                    ParameterInfo[] paramInfos = methodInfo.GetParameters();
                    if (paramInfos.Length == method.Parameters.Length)
                    {
                        bool typesMatch = true;
                        for (int i = 0; i < paramInfos.Length; i++)
                        {
                            if (paramInfos[i].ParameterType != method.Parameters[i].GetType())
                            {
                                typesMatch = false;
                                break;
                            }
                        }
                        if (mi == null)
                            mi = methodInfo;
                        if (typesMatch)
                        {
                            mi = methodInfo;
                            break;
                        }
                    }
                }
            }

            // Reached when no public method has the name, or no overload has the argument count.
            if (mi == null)
                throw new ArgumentException(string.Format("Unable to find method with name {0} taking {1} params of the specifed type!", method.Name, method.Parameters.Count()));

            //Update the parameters (we are not using a generic array because not much is serializable,
            //e.g. we will fail if Rect is passed because serializer does not know knows how to serialize it).
            object[] parameters = null;
            // parameters refers to the same array as method.Parameters, so the decimal-to-double
            // conversion below changes the caller's AutomationMethod. The conversion runs after
            // overload selection, so a decimal argument never gives an exact type match for a
            // double parameter and relies on the count-based fallback.
            if (method.Parameters != null)
            {
                parameters = method.Parameters;
                for (int i = 0; i < parameters.Count(); i++)
                {
                    // Only convert one way. Converting the other way is getting us in trouble with double
                    // vs float params for methods like object.Arrange(x, y, width, height), because it
                    // will use the last overload and provide us with incorrect results.
                    if(parameters[i] is decimal)
                    {
                        double dblValue = Convert.ToDouble(parameters[i]);
                        parameters[i] = dblValue;
                    }
                }
            }

            //Invoke the method
            object ret = null;
            // For a target that is not a DependencyObject this is null, and it is passed to
            // DispatcherInvoke as is.
            Dispatcher dispatcher = (parentObj as DependencyObject)?.Dispatcher;

            _techSpecific.DispatcherInvoke(
                dispatcher,
                new Action(() =>
                           	{
                                // Exceptions thrown by the invoked method reach the caller wrapped
                                // in TargetInvocationException, as MethodInfo.Invoke does.
                                ret = mi.Invoke(parentObj, parameters);
                           	})
            );
            return ret;
        }
        
        /// <summary>
        /// Attached properties are read through a static Get&lt;Name&gt; method on their owner
        /// type. Others go through the PropertyInfo found by GetPropertyInfo and are read on the
        /// dispatcher _techSpecific returns for the resolved object, which may be a plain value
        /// reached through a property chain.
        /// </summary>
        public object GetRealProperty(AutomationReference reference, AutomationProperty property)
        {
            if (property.IsAttachedProperty)
            {
                object element = ObjectFromReference(reference);
                return GetAttachedPropertyValue(property, element);
            }

            //We can't use Type.GetProperty(name, flags) because it won't find all properties.
            PropertyInfo pi = GetPropertyInfo(reference, property, out object parentObj);
            // A null PropertyInfo means the name matched no public instance property on the
            // resolved object's type chain.
            if(pi == null)
                throw new NoSuchPropertyException(string.Format("Property '{0}' does not exist on the element",property.Name));

            Dispatcher dispatcher = _techSpecific.GetDispatcher(parentObj);

            return _techSpecific.DispatcherInvoke(
                dispatcher,
                new Func<object>(() =>
                				 	{
                				 		return pi.GetValue(parentObj, null);
                				 	})
                				 );
        }

        /// <summary>
        /// Attached properties go through a static Set&lt;Name&gt; method. A resolved object that
        /// is not a DependencyObject is set directly on the calling thread; a DependencyObject is
        /// set through its own dispatcher.
        /// </summary>
        public void SetRealProperty(AutomationReference reference, AutomationProperty property, object value)
        {
            if (property.IsAttachedProperty)
            {
                SetAttachedPropertyValue(reference, property, value);
                return;
            }

            //We can't use Type.GetProperty(name, flags) because it won't find all properties.
            object parentObj = null;
            // parentObj is the object the property chain in the reference ends on, so the property
            // set can belong to a nested object and not to the element itself.
            PropertyInfo pi = GetPropertyInfo(reference, property, out parentObj);
            if (pi == null)
                throw new NoSuchPropertyException(string.Format("Property '{0}' does not exist on the element", property.Name));

            if (!(parentObj is DependencyObject))
            {
                SetValue(pi, parentObj, value);
            }
            else
            {
                Dispatcher dispatcher = ((DependencyObject)parentObj).Dispatcher;
                _techSpecific.DispatcherInvoke(
                    dispatcher,
                    new Action(() =>
                               	 	{
                               	 		SetValue(pi, parentObj, value);
                               	 	})
                );
            }
        }

        /// <summary>
        /// Enum properties accept any value whose ToString parses case-insensitively with
        /// Enum.Parse, so "collapsed" or a numeric string both work for Visibility. Other values
        /// are passed unchanged, and PropertyInfo.SetValue throws ArgumentException when the type
        /// does not fit; there is no decimal-to-double conversion here as in InvokeMethod.
        /// </summary>
        private void SetValue(PropertyInfo propertyInfo, object parentObj, object value)
        {
            if (propertyInfo.PropertyType.IsEnum)
            {
                propertyInfo.SetValue(parentObj, Enum.Parse(propertyInfo.PropertyType, value.ToString(), true), null);
            }
            else
            {
                propertyInfo.SetValue(parentObj, value, null);
            }
        }

        /// <summary>
        /// The target may be a plain value reached through a property chain: null returns null, a
        /// string returns itself and an enum returns its name. Anything else that is not a
        /// DependencyObject, such as an int, yields an empty string, because GetTextRecursiveInt
        /// ignores it.
        /// </summary>
        public string GetTextRecursive(AutomationReference reference)
        {
            object element = ObjectFromReference(reference);
            if (element == null)
                return null;

            if (element is string)
                return (string) element;

            Type enumeration = element.GetType();
            if (enumeration.IsEnum)
                return element.ToString();

            var sb = new StringBuilder();
            GetTextRecursiveInt(element, sb);
            return sb.ToString();
        }

        /// <summary>
        /// On the owning thread text is extracted directly. From another thread the extraction is
        /// queued with BeginInvoke and this call waits up to 3000 ms for _signal, then returns
        /// whether or not the delegate has finished, so sb can be partial when it returns.
        /// </summary>
        private void GetTextRecursiveInt(object obj, StringBuilder sb)
        {
            var dobj = obj as DependencyObject;
            if (dobj == null)
                return;

            if (!dobj.CheckAccess())
            {
                // A new event is created per call and stored in the shared _signal field; the
                // queued delegate sets whichever event the field holds when it finishes.
                _signal = new AutoResetEvent(false);

                dobj.Dispatcher.BeginInvoke(
                        (Action) (() =>
                                      	{
                                      		ExtractText(dobj, sb);
                                			
                                      		if (_signal != null)
                                      			_signal.Set();
                                      	})
                );

                _signal.WaitOne(3000);
                return;
            }

            ExtractText(dobj, sb);
        }

        /// <summary>
        /// Run text is appended directly; every other inline is passed to ExtractText. Only
        /// Hyperlink is handled there. Other inlines are not visuals, so GetVisualChildrenCountSafe
        /// yields 0 for them and they contribute no text.
        /// </summary>
        private void ExtractInlines(InlineCollection inlines, StringBuilder sb)
        {
            if (inlines != null && inlines.Count > 0)
            {
                foreach (var il in inlines)
                {
                    if (il is Run)
                    {
                        sb.Append(((Run)il).Text);
                    }
                    else
                    {
                        ExtractText(il, sb);
                    }
                }
            }
        }

        /// <summary>
        /// This is the special text extraction method, providing available data from known controls.
        /// </summary>
        /// <param name="dobj"></param>
        /// <param name="sb"></param>
        private void ExtractText(DependencyObject dobj, StringBuilder sb)
        {
            // Checks run in a fixed order: TextBlock, ToolTip, ContentPresenter, Hyperlink, then
            // visual children. A TextBlock tries its Text, then an evaluation of its Text binding
            // against its DataContext, then its Inlines. A ToolTip or ContentPresenter with null
            // content does not return early and falls through to the visual-children walk at the
            // end.
            if (dobj is TextBlock)
            {
                var tb = (TextBlock)dobj;
                if (!string.IsNullOrEmpty(tb.Text))
                {
                    sb.Append(tb.Text);
                    return;
                }
                else
                {
                    // TextBlock whose text is bound to another dependancy object. e.g. another TextBlock.Text or another TextBox.Text
                    if (tb.DataContext != null)
                    {
                        BindingExpression b = tb.GetBindingExpression(TextBlock.TextProperty);
                        if (b != null)
                        {
                            if (b.ParentBinding != null)
                            {
                                // BindingEvaluator is a helper class which helps get the value by evaluating the bindings.
                                BindingEvaluator be = new BindingEvaluator(b.ParentBinding);
                                be.DataContext = tb.DataContext;

                                var text = be.Value?.ToString();
                                // An empty or null binding result falls through to the inline walk
                                // below rather than ending extraction.
                                if (!string.IsNullOrEmpty(text))
                                {
                                    sb.Append(text);
                                    return;
                                }
                            }
                        }
                    }
                }

                ExtractInlines(tb.Inlines, sb);
                return;
            }

            if (dobj is ToolTip)
            {
                var tt = dobj as ToolTip;
                // The tooltip is opened to materialize its content, and is closed again on
                // every path.
                tt.IsOpen = true;

                try
                {
                    // The null check on tt comes after tt is already known to be a ToolTip, so it
                    // only matters for Content.
                    if (tt != null && tt.Content != null)
                    {
                        // Content could be a string or a dependency object
                        if (tt.Content is DependencyObject)
                        {
                            // Content that is a DependencyObject but not a UIElement is not walked
                            // itself; the ToolTip's own visual children are searched instead.
                            if (!(tt.Content is UIElement))
                            {
                                ExtractTextFromDependancyObject(tt, sb);
                                return;
                            }

                            ExtractText(tt.Content as DependencyObject, sb);
                            return;
                        }
                        else if(tt.Content != null)
                        {
                            sb.Append(tt.Content.ToString());
                            return;
                        }
                    }
                }
                finally
                {
                    tt.IsOpen = false;
                }
            }
            else if (dobj is ContentPresenter)
            {
                var cp = dobj as ContentPresenter;
                // Content could be a string or a dependency object
                if (cp.Content is DependencyObject)
                {
                    // As with ToolTip, non-UIElement content is skipped in favour of the
                    // presenter's visual children, while UIElement content is searched directly.
                    if (!(cp.Content is UIElement))
                    {
                        ExtractTextFromDependancyObject(cp, sb);
                        return;
                    }

                    ExtractText(cp.Content as DependencyObject, sb);
                    return;
                }

                else if (cp.Content != null)
                {
                    sb.Append(cp.Content.ToString());
                    return;
                }
            }
            else if (dobj is Hyperlink)
            {
                var hl = dobj as Hyperlink;
                ExtractInlines(hl.Inlines, sb);
                return;
            }


            // Elements of every other type, and ToolTip or ContentPresenter cases that did not
            // return, contribute the concatenated text of their visual children.
            ExtractTextFromDependancyObject(dobj, sb);
            return;
        }

        /// <summary>
        /// Reports Collapsed when the element or any FrameworkElement ancestor is Collapsed,
        /// otherwise Visible. Hidden is not checked, so a Hidden element is reported as Visible.
        /// Example: Visible element, Visible parent, Collapsed grandparent gives Collapsed.
        /// </summary>
        public Visibility GetVisibility(AutomationReference reference)
        {
            var fe = ElementFromReference(reference);

            return (Visibility)_techSpecific.DispatcherInvoke(
                fe.Dispatcher,
                new Func<Visibility>(() =>
				                         	{
				                         		if (fe.Visibility == Visibility.Collapsed)
				                         			return Visibility.Collapsed;

				                         		// The climb stops at the first parent that is not a
				                         		// FrameworkElement, so ancestors above such a parent
				                         		// are not considered.
				                         		while (VisualTreeHelper.GetParent(fe) is FrameworkElement)
				                         		{
				                         			fe = VisualTreeHelper.GetParent(fe) as FrameworkElement;
				                         			if (fe.Visibility == Visibility.Collapsed)
				                         				return Visibility.Collapsed;
				                         		}
				                         		return Visibility.Visible;
				                         	})
                );
        }

        /// <summary>
        /// Uses the panel's VerticalOffset, rounded, as an item index, fetches that item's
        /// container and returns its position among the realized Children. Math.Round rounds halves
        /// to even, so 12.5 gives index 12 and 13.5 gives 14. The result is -1 when the container
        /// is not among Children, for example when it is not realized, and 0 when there is no
        /// ItemContainerGenerator.
        /// </summary>
        public int GetVirtualizedViewportOffset(AutomationReference reference)
        {
            var panel = ElementFromReference(reference) as VirtualizingStackPanel;
            if(panel == null)
                throw new ArgumentException("Argument must be a VirtualizingStackPanel","reference");

            return (int)_techSpecific.DispatcherInvoke(
                panel.Dispatcher,
                new Func<int>(
                    () =>
                    	{
                            // We should not use Children... because most likely after scrolling the first item
                            // on the list will not be the actually displayed one. The offset is measured inward,
                            // i.e. if we have 10K items in the viewport and scroll down 12 rows the first 12 will
                            // be taken away from the visual tree and the viewport offeset would return 12.
                            var igen = panel.ItemContainerGenerator as ItemContainerGenerator;
                            if (igen == null) return 0;

                            var rootVisual = igen.ContainerFromIndex((int) Math.Round(panel.VerticalOffset));

                            int i = 0;
                            for (i = 0; i < panel.Children.Count; i++)
                            {
                                if (panel.Children[i] == rootVisual)
                                    break;
                            }

                            if (i < panel.Children.Count)
                                return i;
                            return -1;
                        }
                        )
                );
        }

        /// <summary>
        /// Scrolls every scroll container enclosing the element, innermost first, until the element
        /// lies within each one's viewport.
        /// </summary>
        public void RecursiveScrollToVisible(AutomationReference reference)
        {
            var fe = ElementFromReference(reference);
            RecursiveScrollToVisible(fe);
        }

        /// <summary>
        /// The upward search stops only at an IScrollInfo, such as a scrolling panel or a
        /// ScrollContentPresenter; a ScrollViewer is reached only by the outward walks in the
        /// overloads below. The work runs only when the delegate is on the element's own thread.
        /// </summary>
        public void RecursiveScrollToVisible(FrameworkElement element)
        {
            _techSpecific.DispatcherInvoke(
                element.Dispatcher,
                new Action(() =>
				{
					if (element == null)
						return;

					FrameworkElement container = null;
					if (element.Dispatcher.CheckAccess())
					{
						var v = VisualTreeHelper.GetParent(element) as UIElement;
						while (v != null && !(v is IScrollInfo))
						{
							v = VisualTreeHelper.GetParent(v) as UIElement;
						}

						if (v is IScrollInfo || v is ScrollViewer)
							container = (FrameworkElement)v;

						if (container != null)
							RecursiveScrollToVisible(element, container);
					}
				}
				)
            );
        }

        /// <summary>
        /// Chooses the overload by container kind; IScrollInfo is tested first, so an object that
        /// is both is treated as IScrollInfo.
        /// </summary>
        private void RecursiveScrollToVisible(FrameworkElement element, FrameworkElement container)
        {
            if (element == null || container == null)
                return;

            if (container is IScrollInfo)
            {
                RecursiveScrollToVisible(element, (IScrollInfo)container);
            }
            else if (container is ScrollViewer)
            {
                RecursiveScrollToVisible(element, (ScrollViewer)container);
            }
        }

        /// <summary>
        /// Returns how far to scroll so the element falls inside the container. A ScrollViewer is
        /// first replaced by the ScrollContentPresenter found by following first children, so the
        /// viewport is measured. Both rectangles are unclipped. An axis scrolls only when the
        /// element sticks out on exactly one side; sticking out on both sides gives 0. Example:
        /// viewport (0,0) 200x100 and element (50,120) 40x20 give union bottom 140, bottom overflow
        /// 40, top overflow 0, so the offset is (0,40).
        /// </summary>
        private Point FindScrollOffset(FrameworkElement element, FrameworkElement container)
        {
            Point offset = new Point(0, 0);
            if (element == null || container == null)
                return offset;

            if (container is ScrollViewer)
            {
                var v = VisualTreeHelper.GetChild(container, 0) as UIElement;
                while (v != null && !(v is ScrollContentPresenter))
                {
                    if (VisualTreeHelper.GetChildrenCount(v) > 0)
                        v = VisualTreeHelper.GetChild(v, 0) as UIElement;
                    else
                        v = null;
                }

                if (v != null && v is ScrollContentPresenter)
                    container = (FrameworkElement)v;
            }

            var containerRectangle = GetRectangle(container, false);
            var unionRectangle = containerRectangle;

            // This is important for crossbrowser rendering when the element is to the left of the container.
            // Use 'false' param value to ensure that offscreen shapes are not clipped.
            unionRectangle.Union(GetRectangle(element, false));

            // An element fully inside the container leaves the union equal to the container and
            // the offset at (0,0).
            if (unionRectangle != containerRectangle)
            {
                //The horizontal offset
                double left = containerRectangle.Left - unionRectangle.Left;
                double right = unionRectangle.Right - containerRectangle.Right;
                double hOffset = 0;
                if (left > 0 && right == 0)
                    hOffset = -left;
                else if (right > 0 && left == 0)
                    hOffset = right;

                //The vertical offset
                double top = containerRectangle.Top - unionRectangle.Top;
                double bottom = unionRectangle.Bottom - containerRectangle.Bottom;
                double vOffset = 0;
                if (top > 0 && bottom == 0)
                    vOffset = -top;
                else if (bottom > 0 && top == 0)
                    vOffset = bottom;

                offset.X = hOffset;
                offset.Y = vOffset;
            }

            return offset;
        }

        /// <summary>
        /// The offset is added to the current offsets, then the walk moves to the next enclosing
        /// ScrollViewer or IScrollInfo, where FindScrollOffset measures the element again after
        /// this scroll.
        /// </summary>
        private void RecursiveScrollToVisible(FrameworkElement element, ScrollViewer container)
        {
            if (element == null || container == null)
                return;
            Point offset = FindScrollOffset(element, container);
            if (offset != new Point())
            {
                container.ScrollToHorizontalOffset(container.HorizontalOffset + offset.X);
                container.ScrollToVerticalOffset(container.VerticalOffset + offset.Y);
            }
            var v = VisualTreeHelper.GetParent(container) as UIElement;
            while (v != null && !(v is IScrollInfo) && !(v is ScrollViewer))
            {
                v = VisualTreeHelper.GetParent(v) as UIElement;
            }

            if (v is IScrollInfo || v is ScrollViewer)
                RecursiveScrollToVisible(element, (FrameworkElement)v);
        }

        /// <summary>
        /// Same outward walk as the ScrollViewer overload, scrolling through the IScrollInfo offset
        /// setters instead.
        /// </summary>
        private void RecursiveScrollToVisible(FrameworkElement element, IScrollInfo container)
        {
            if (element == null || container == null)
                return;
            Point offset = FindScrollOffset(element, (FrameworkElement)container);
            if (offset != new Point())
            {
                container.SetHorizontalOffset(container.HorizontalOffset + offset.X);
                container.SetVerticalOffset(container.VerticalOffset + offset.Y);
            }

            var v = VisualTreeHelper.GetParent((FrameworkElement)container) as UIElement;
            while (v != null && !(v is IScrollInfo) && !(v is ScrollViewer))
            {
                v = VisualTreeHelper.GetParent(v) as UIElement;
            }

            if (v is IScrollInfo || v is ScrollViewer)
                RecursiveScrollToVisible(element, (FrameworkElement)v);
        }

        /// <summary>
        /// Type.GetProperty(name) throws AmbiguousMatchException when the name resolves to more
        /// than one property, such as a derived property hiding a base one with a different type.
        /// The fallback walks from the most derived type upward with DeclaredOnly and returns the
        /// first declaration found, which is the most derived one. Null is returned when no type
        /// declares the name.
        /// </summary>
        private PropertyInfo GetPropertyInfo(AutomationReference reference, AutomationProperty property, out object parentObject)
        {
            parentObject = ObjectFromReference(reference);

            try
            {
                return parentObject.GetType().GetProperty(property.Name);
            }
            catch (AmbiguousMatchException)
            {
                for (Type type = parentObject.GetType(); type != null; type = type.BaseType)
                {
                    var pi = type.GetProperty(
                        property.Name,
                        BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance );

                    if (pi != null)
                    {
                        return pi;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Starts at the resolved element and, for property references, applies each
        /// AutomationProperty in order on the element's dispatcher, each result feeding the next
        /// step. Example: properties [DataContext, Name] yield element.DataContext.Name, and an
        /// Items step with Index 2 yields Items[2].
        /// </summary>
        private object ObjectFromReference(AutomationReference reference)
        {
            object parentObject;
            FrameworkElement vic = ElementFromReference(reference);
            if (reference.IsProperty)
            {
                parentObject = vic;
                _techSpecific.DispatcherInvoke(
                    vic.Dispatcher,
                    new Action(() =>
                               	 	{
                               	 		foreach (AutomationProperty prop in reference.Properties)
                               	 		{
                               	 			parentObject = GetObject(prop, parentObject);
                               	 		}
                               	 	})
                );
            }
            else
                parentObject = vic;

            return parentObject;
        }

        /// <summary>
        /// Replaces any previous list. Entries are split on ';' with empty entries dropped, and
        /// duplicates in any casing are kept once: "Button;button;;Grid" gives Button and Grid.
        /// Both GetXmlFromNode and GetKnownBaseControl read this set.
        /// </summary>
        public void SetKnownControlTypes(string types)
        {
            var separators = ";".ToCharArray();
            var tmpCtrlTypes = types.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            _knownControlTypes = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

            foreach (var ctrlType in tmpCtrlTypes)
            {
                if (!_knownControlTypes.ContainsKey(ctrlType))
                {
                    _knownControlTypes.Add(ctrlType, true);
                }
            }
        }

        public string SerializeAllVisualTrees()
        {
            EnsureRoot();

            var sb = new StringBuilder();

            // Main visual tree.
            var mainVisualTree = new StringBuilder();
            var popups = new List<Popup>();
            SerializeNode(_root, mainVisualTree, popups);
            // Only popups seen in the main tree are kept in _popups; popups serialized as
            // additional trees below are not added.
            _popups = popups;

            sb.AppendFormat("@@{0}@@{1}", mainVisualTree.Length, mainVisualTree.ToString());

            // Additional visual trees.
            var additionalVisualTrees = GetPopups();
            if (additionalVisualTrees != null)
            {
                foreach (var additionalVisualTree in additionalVisualTrees)
                {
                    // The builder is reused for each additional tree by resetting its length.
                    mainVisualTree.Length = 0;

                    var popup = additionalVisualTree as Popup;
                    // Closed popups are skipped; entries that are not Popup objects always go on
                    // to the detached check.
                    if (popup != null && !popup.IsOpen)
                        continue;

                    // Popups attached to the root visual are already serialized as part of the main visual tree.
                    if (IsDetachedFromRootVisual(additionalVisualTree))
                    {
                        SerializeNode(additionalVisualTree, mainVisualTree, null);
                        sb.AppendFormat("@@{0}@@{1}", mainVisualTree.Length, mainVisualTree.ToString());
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Only forwards to _techSpecific, which decides whether an element lies outside the main
        /// visual tree.
        /// </summary>
        private bool IsDetachedFromRootVisual(FrameworkElement fe)
        {
            return _techSpecific.IsDetachedFromRootVisual(fe);
        }

        /// <summary>
        /// Main tree only, with no length framing, and it refreshes _popups just as
        /// SerializeAllVisualTrees does.
        /// </summary>
        public string SerializeVisualTree()
        {
            EnsureRoot();

            var sb = new StringBuilder();
            var popups = new List<Popup>();
            SerializeNode(_root, sb, popups);
            _popups = popups;

            return sb.ToString();
        }

        /// <summary>
        /// Serializes the subtree under the referenced element and leaves _popups unchanged.
        /// </summary>
        public string SerializeVisualTree(AutomationReference root)
        {
            EnsureRoot();

            var sb = new StringBuilder();
            SerializeNode(ElementFromReference(root), sb, null);

            return sb.ToString();
        }

        /// <summary>
        /// Returns hash codes of the visible FrameworkElements under the point, in the order
        /// FindElementsUnderPoint gives them. These match the serialized Uid values and
        /// GetHashCodeForElement only for elements without a Uid set, since GetUidByElement prefers
        /// Uid.
        /// </summary>
        public List<string> ElementsFromPoint(Point p)
        {
            var result = new List<string>();
            var elements =  _techSpecific.FindElementsUnderPoint(p, null);

            foreach (UIElement uie in elements)
            {
                var fe = uie as FrameworkElement;
                if (fe == null || !_techSpecific.IsVisible(uie))
                    continue;

                string localHash = uie.GetHashCode().ToString();
                result.Add(localHash);
            }

            return result;
        }

        /// <summary>
        /// Searches in priority order: open popups reported by _techSpecific, then open popups
        /// recorded in _popups by the last serialization, then the main tree. Within a popup the
        /// first hit wins, or the second when the first is a transparent Shape, and the first popup
        /// with any hit ends the search.
        /// </summary>
        public FrameworkElement ElementFromPoint(Point p)
        {
            // Check the popups.
            var popups = GetPopups();
            if (popups != null)
            {
                // Get all open popups.
                var openPopups = popups.Where(pp => _techSpecific.IsPopupOpen(pp)).ToList();
                foreach (var openPopup in openPopups)
                {
                    // A Canvas is kept only if its own ActualWidth and ActualHeight are non-zero
                    // and, when its logical Parent is a Canvas, that parent's are too. Any other
                    // visible FrameworkElement is kept.
                    var uielement = new List<UIElement>(_techSpecific.FindElementsUnderPoint(p, openPopup).
                                                               Where(
                                                                   uie =>
                                                                   uie is FrameworkElement && _techSpecific.IsVisible(uie) &&
                                                                   (!(uie is Canvas) || (((FrameworkElement) uie).ActualHeight != 0 &&
                                                                                        ((FrameworkElement) uie).ActualWidth != 0 &&
                                                                                        (!(((FrameworkElement) uie).Parent is Canvas) ||
                                                                                         (((FrameworkElement)
                                                                                           ((FrameworkElement) uie).Parent)
                                                                                              .ActualWidth != 0 &&
                                                                                          ((FrameworkElement)
                                                                                           ((FrameworkElement) uie).Parent)
                                                                                              .ActualHeight != 0))))));
                    if (uielement.Count > 1 && uielement[0] is Shape && IsTransparent((Shape) uielement[0]))
                        return (FrameworkElement) uielement[1];
                    if (uielement.Count > 0)
                        return (FrameworkElement) uielement[0];
                }
            }

            foreach (var popup in _popups)
            {
                if (popup.IsOpen && popup.Child != null)
                {
                    var popupsUIEelements = new List<UIElement>(_techSpecific.FindElementsUnderPoint(p, popup.Child).
                                                                       Where(
                                                                           uie =>
                                                                           uie is FrameworkElement && _techSpecific.IsVisible(uie) &&
                                                                           (!(uie is Canvas) || (((FrameworkElement) uie).ActualHeight != 0 &&
                                                                                                ((FrameworkElement) uie).ActualWidth != 0 &&
                                                                                                (!(((FrameworkElement) uie).Parent is Canvas) ||
                                                                                                 (((FrameworkElement)
                                                                                                   ((FrameworkElement) uie).Parent)
                                                                                                      .ActualWidth != 0 &&
                                                                                                  ((FrameworkElement)
                                                                                                   ((FrameworkElement) uie).Parent)
                                                                                                      .ActualHeight != 0))))));
                    if (popupsUIEelements.Count > 1 && popupsUIEelements[0] is Shape && IsTransparent((Shape)popupsUIEelements[0]))
                        return (FrameworkElement)popupsUIEelements[1];
                    if (popupsUIEelements.Count > 0)
                        return (FrameworkElement)popupsUIEelements[0];
                }
            }

            // In the main tree, hits that are ancestors of other hits are dropped first, then hits
            // covered by a higher sibling in some Canvas ancestor and hits that are not hit-test
            // visible. IsTopElement rejects anything that is not a FrameworkElement, so the Cast
            // cannot fail.
            var allelements = _techSpecific.FindElementsUnderPoint(p,  null);
            var endElements = FilterParentElements(allelements.ToList());

            var elements = endElements.Where(uie => IsTopElement(uie, endElements) && uie.IsHitTestVisible).Cast<FrameworkElement>().ToList();

            if (elements.Count > 1 && elements[0] is Shape)
            {
                if (IsTransparent((Shape)elements[0]))
                    return elements[1];
            }
            
            // Starting from the first candidate, a later one replaces it only if it has a non-zero
            // size, is smaller in either dimension and is a direct visual child of the current
            // pick.
            FrameworkElement parentElement = null;
            if (elements.Count > 0)
            {
                parentElement = elements[0];
                for (int i = 1; i < elements.Count; i++)
                {
                    var element = elements[i];
                    if (element.RenderSize.Height == 0)
                        continue;
                    if (element.RenderSize.Width == 0)
                        continue;
                    if (element.RenderSize.Height < parentElement.RenderSize.Height ||
                        element.RenderSize.Width < parentElement.RenderSize.Width)
                    {
                        if (VisualTreeHelper.GetParent(element) == parentElement)
                            parentElement = element;
                    }
                }

                return parentElement;
            }

            return null;
        }

        /// <summary>
        /// For every hit, walks its FrameworkElement ancestors and removes them from a copy of the
        /// list, so only the deepest hits remain in their original order. Example: hits [TextBlock,
        /// Border, Grid], where Border and Grid enclose the TextBlock, leave [TextBlock]. The
        /// ancestor walk stops at the first parent that is not a FrameworkElement.
        /// </summary>
        private List<UIElement> FilterParentElements(List<UIElement> elements)
        {
            var newElements = new List<UIElement>(elements);

            foreach (UIElement uie in elements)
            {
                var fe = uie as FrameworkElement;
                if (fe != null)
                {
                    var pe = VisualTreeHelper.GetParent(fe) as FrameworkElement;
                    while (pe != null)
                    {
                        if (newElements.Contains(pe))
                            newElements.Remove(pe);
                        fe = pe;
                        pe = VisualTreeHelper.GetParent(fe) as FrameworkElement;
                    }
                }
            }
            return newElements;
        }

        /// <summary>
        /// Returns false if, under any Canvas ancestor, a sibling on the path is drawn above this
        /// element's branch. A sibling counts when it is in elements, is visible and has a higher
        /// ZIndex, or an equal ZIndex and a later position in Children. The comparison follows a
        /// running top, so with siblings A and B at ZIndex 0 and positions 0 and 1, both hit, only
        /// B is on top. Ancestors that are not Canvases impose nothing.
        /// </summary>
        private bool IsTopElement(UIElement element, IEnumerable<UIElement> elements)
        {
            var fe = element as FrameworkElement;
            if (fe == null || !_techSpecific.IsVisible(element))
                return false;

            var parentFe = VisualTreeHelper.GetParent(fe) as FrameworkElement;
            while(parentFe != null)
            {
                var parentCanvas = parentFe as Canvas;
                if (parentCanvas != null)
                {
                    UIElement top = fe;
                    for (int i = 0; i < parentCanvas.Children.Count; ++i)
                    {
                        UIElement tmpChild = parentCanvas.Children[i];
                        // The sibling must itself be in elements, which after FilterParentElements
                        // holds only the deepest hits, so a sibling container whose children were
                        // hit does not count here.
                        if(tmpChild != top && 
                            elements.Contains(tmpChild) &&
                            _techSpecific.IsVisible(tmpChild) &&
                            ((Canvas.GetZIndex(tmpChild) == Canvas.GetZIndex(top) && parentCanvas.Children.IndexOf(tmpChild) > parentCanvas.Children.IndexOf(top)) ||
                            Canvas.GetZIndex(tmpChild) > Canvas.GetZIndex(top)))
                        {
                            top = tmpChild;
                        }
                    }
                    if (top != fe)
                        return false;
                }
                fe = parentFe;
                parentFe = VisualTreeHelper.GetParent(fe) as FrameworkElement;
            }

            return true;
        }

        /// <summary>
        /// Searches under one given root with no Canvas size filtering and no Z-order check: the
        /// first visible FrameworkElement hit, or the second when the first is a transparent Shape.
        /// </summary>
        internal FrameworkElement ElementFromPoint(UIElement root, Point p)
        {
            var elements = new List<UIElement>(_techSpecific.FindElementsUnderPoint(p, root).
                                                                Where(
                                                                    uie =>
                                                                    uie is FrameworkElement && _techSpecific.IsVisible(uie)));
            if (elements.Count > 1 && elements[0] is Shape && IsTransparent((Shape)elements[0]))
                return (FrameworkElement)elements[1];
            if (elements.Count > 0)
                return (FrameworkElement)elements[0];
            return null;
        }

        /// <summary>
        /// A shape counts as transparent when its own Opacity is below 1 or it has a
        /// SolidColorBrush fill with opacity below 1 or alpha below 255. Example: the highlight
        /// fill with alpha 100 would count as transparent. Any other brush type, or no fill, counts
        /// as opaque.
        /// </summary>
        private bool IsTransparent(Shape s)
        {
            if (s.Opacity < 1)
                return true;

            if (s.Fill is SolidColorBrush)
            {
                var b = s.Fill as SolidColorBrush;
                if (b.Opacity < 1)
                    return true;

                if (b.Color.A < 255)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Hash of the resolved object, which may be a property value rather than the element when
        /// the reference follows a property chain.
        /// </summary>
        public int GetHashCodeForElement(AutomationReference reference)
        {
            return ObjectFromReference(reference).GetHashCode();
        }

        private void EnsureRoot()
        {
            _root = _techSpecific.EnsureRoot();
        }

        /// <summary>
        /// Depth-first, pre-order search comparing Name case-insensitively, with each level run
        /// through its own dispatcher call. Only FrameworkElements are matched and descended into;
        /// any other node returns null without its children being visited.
        /// </summary>
        private DependencyObject FindVisualElement(DependencyObject root, string name)
        {
            return (DependencyObject)_techSpecific.DispatcherInvoke(
                root.Dispatcher,
                new Func<DependencyObject>(() =>
				                               	{
				                               		if (root is FrameworkElement)
				                               		{
				                               			var fe = root as FrameworkElement;
				                               			if (fe.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
				                               				return fe;

				                               			int nCount = VisualTreeHelper.GetChildrenCount(root);
				                               			for (int i = 0; i < nCount; i++)
				                               			{
				                               				DependencyObject o =
				                               					FindVisualElement(VisualTreeHelper.GetChild(root, i), name);
				                               				if (o != null)
				                               					return o;
				                               			}
				                               		}
				                               		return null;
				                               	})
                );
        }

        /// <summary>
        /// Writes the node's opening tag, its visual children recursively, then its closing tag.
        /// For a Popup the Child gets an extra opening and closing tag inside the Popup's, and its
        /// children are enumerated. Example: Popup &gt; Border &gt; TextBlock "Hi" gives "&lt;Popup
        /// ..&gt;&lt;Border ..&gt;&lt;TextBlock
        /// ..&gt;Hi&lt;/TextBlock&gt;&lt;/Border&gt;&lt;/Popup&gt;". Every Popup met is added to
        /// popups when that list is non-null.
        /// </summary>
        private void SerializeNode(DependencyObject root, StringBuilder sb, List<Popup> popups)
        {
            _techSpecific.DispatcherInvoke(
                root.Dispatcher,
                new Action(() =>
				                  	{
				                  		sb.Append(GetXmlFromNode(root, false));
				                  		// The adorner is created on the first Panel met in
				                  		// pre-order, and only once per instance.
				                  		if (root is Panel && _firstPanel == null)
				                  			InitializeAdornerPanel(root);

				                  		DependencyObject objectToEnumerateChildrenOf;
				                  		if (root is Popup)
				                  		{
				                  			if (popups != null)
				                  				popups.Add((Popup) root);

				                  			objectToEnumerateChildrenOf = ((Popup) root).Child;

				                  			// A Popup with no Child has its own visual children
				                  			// enumerated instead and gets no extra Child tags.
				                  			if (objectToEnumerateChildrenOf == null)
				                  				// The popup has no visual tree.
				                  				objectToEnumerateChildrenOf = root;
				                  			else
				                  				sb.Append(GetXmlFromNode(objectToEnumerateChildrenOf, false));
				                  		}
				                  		else
				                  			objectToEnumerateChildrenOf = root;

				                  		int childrenCount = VisualTreeHelper.GetChildrenCount(objectToEnumerateChildrenOf);
				                  		for (int i = 0; i < childrenCount; i++)
				                  		{
				                  			var node = VisualTreeHelper.GetChild(objectToEnumerateChildrenOf, i);
				                  			if (node != null)
				                  				SerializeNode(node, sb, popups);
				                  		}

				                  		if (root is Popup && objectToEnumerateChildrenOf != root)
				                  			sb.Append(GetXmlFromNode(objectToEnumerateChildrenOf, true));

				                  		sb.Append(GetXmlFromNode(root, true));
				                  	}
				                  )
            );
        }

        /// <summary>
        /// The opening tag holds Name, AutomationId and BaseType when present, and always holds
        /// Uid; TextBlock text follows the tag. Only that TextBlock text is escaped, and only its
        /// &amp; and &lt; characters. Closing tags contain just the type name, which is the runtime
        /// type's short Name.
        /// </summary>
        private string GetXmlFromNode(DependencyObject element, bool isClosing)
        {
            return (string) _techSpecific.DispatcherInvoke(
                element.Dispatcher,
                new Func<string>(() =>
				                 	 	{
				                 	 		string type = element.GetType().Name;
				                 	 		// BaseType is written only when a known list is set
				                 	 		// and the type's own name is not in it.
				                 	 		string baseType = _knownControlTypes == null || _knownControlTypes.ContainsKey(type)
				                 	 		                  	? string.Empty
				                 	 		                  	: GetKnownBaseControl(element.GetType());

				                 	 		string fwElemSbName = string.Empty;
				                 	 		string automationId = string.Empty;

				                 	 		if (element is FrameworkElement)
				                 	 		{
				                 	 			object name = element.GetValue(FrameworkElement.NameProperty);
				                 	 			if (name != null)
				                 	 				fwElemSbName = name.ToString();

				                 	 			//We are wrapping automation id in try/catch because
				                 	 			//it sometimes raises this exception:
				                 	 			//Cannot use the identifier provided. It either references an item that is not a child of the current element, or the property requested is not supported.
				                 	 			try
				                 	 			{
				                 	 				automationId = AutomationProperties.GetAutomationId(element);
				                 	 			}
				                 	 			catch (Exception)
				                 	 			{
				                 	 			}
				                 	 		}

				                 	 		if (isClosing)
				                 	 		{
				                 	 			return string.Format("</{0}>", type);
				                 	 		}

				                 	 		string text = string.Empty;
				                 	 		if (element is TextBlock)
				                 	 		{
				                 	 			text = element.GetValue(TextBlock.TextProperty).ToString();
				                 	 			text = text.Replace("&", "&amp;");
				                 	 			text = text.Replace("<", "&lt;");
				                 	 		}
			                 	 		
                                            string uid = GetUidByElement(element);

				                 	 		return string.Format(
				                 	 			"<{0}{1}{2}{5}{4}>{3}",
				                 	 			type,
				                 	 			string.IsNullOrEmpty(fwElemSbName)
				                 	 				? ""
				                 	 				: string.Format(" Name='{0}'", fwElemSbName),
				                 	 			string.IsNullOrEmpty(automationId)
				                 	 				? ""
				                 	 				: string.Format(" AutomationId='{0}'", automationId),
				                 	 			text,
				                 	 			string.Format(" Uid='{0}'", uid),
				                 	 			string.IsNullOrEmpty(baseType)
				                 	 				? ""
				                 	 				: string.Format(" BaseType='{0}'", baseType)
				                 	 			);
				                 	 	}
				                 	 )
                );
        }

        /// <summary>
        /// Walks the base types until one whose Name is in the known list and caches that name, or
        /// the control's own name if none is found. Example: MyButton deriving from Button with
        /// "Button" known gives "Button". It is only reached when _knownControlTypes is non-null.
        /// </summary>
        private string GetKnownBaseControl(Type control)
        {
            if (_newTypesCache.ContainsKey(control))
                return _newTypesCache[control];

            string baseType = control.Name;
            Type bt = control.BaseType;
            while (bt != null && !_knownControlTypes.ContainsKey(bt.Name))
            {
                bt = bt.BaseType;
            }

            if (bt != null)
                baseType = bt.Name;

            _newTypesCache.Add(control, baseType);
            
            return baseType;
        }

        /// <summary>
        /// Walks segments from root, taking child number index and checking the uid. Index -1 names
        /// the root itself or an open popup, which then becomes the new root. Under a Popup the
        /// index is ignored and its Child is taken. A uid mismatch sets TreeChanged and searches
        /// the previous parent's children for the uid. If the walk reaches null, a breadth-first
        /// search of the root for the last segment's uid is the final fallback.
        /// </summary>
        private DependencyObject ElementFromPath(DependencyObject root, string path, int timeout = 600000)
        {
            return (DependencyObject)_techSpecific.DispatcherInvoke(
                root.Dispatcher,
                timeout,
                new Func<DependencyObject>(() =>
                {
                    DependencyObject previousParent = null;
                    DependencyObject parent = root;
                    string nodeName = null;
                    string uid = null;
                    // Dropping empty entries lets a leading or doubled slash through without
                    // producing empty segments.
                    string[] arPathSections = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string pathSection in arPathSections)
                    {
                        previousParent = parent;

                        int count = SplitPathSegment(pathSection, out nodeName, out uid);

                        // If we cannot find the parent by the count, but the name corresponds, we have the correct path section already.
                        if (count == -1)
                        {
                            // The root's own uid matching means this segment is the starting
                            // element and needs no step.
                            if (GetUidByElement(root) == uid)
                                continue;

                            // The popups are fetched afresh from _techSpecific for each such
                            // segment, so a popup opened after the last serialization can still
                            // match.
                            bool openPopupHasCorrectId = false;
                            foreach (var popup in GetPopups())
                            {
                                if (GetUidByElement(popup) == uid)
                                {
                                    // The popup becomes the new root, since it is still used for the remaining path
                                    // and for the fallback search by uid.
                                    root = popup;
                                    parent = root;
                                    openPopupHasCorrectId = true;
                                    break;
                                }
                            }
                            if (openPopupHasCorrectId)
                                continue;
                        }

                        // The parent in our path is not a Popup, where Popup does not
                        // correspond to the definition of parent to a FrameworkElement.
                        if (((parent is Popup)) == false)
                        {
                            // An index of -1 that matched neither the root nor an open popup
                            // cannot be resolved by position, so the lookup fails at once without
                            // the uid fallback.
                            if (count == -1)
                                throw new ElementNotFoundException();

                            // Special case for when the child count of an element is less than the
                            // count position from the path. This should be ok, since uids are unique and imply exactly what did not change.
                            // If the child gets a Uid in future serializations, the equivalent parent must be the container one got created or 
                            // shaped by another circumstance. e.g. LineSeries point1 was earlier in the visual tree, but when it is rearranged
                            // as series2 it causes control rearranging and so LineSeries point1 is bumped to lower count position.
                            if (VisualTreeHelper.GetChildrenCount(parent) <= count)
                                parent = FindCorrectChild(parent, uid);
                            else
                                parent = VisualTreeHelper.GetChild(parent, count);
                        }
                        else
                        {
                            // The Popup's Child takes the segment regardless of its index; the uid
                            // check below still applies.
                            parent = ((Popup)parent).Child;
                        }

                        if (parent == null)
                            break;

                        // On a mismatch the indexed child is kept when no sibling has the uid, so
                        // the walk can continue down a changed tree.
                        if (GetUidByElement(parent) != uid)
                        {
                            TreeChanged = true;
                            var tempParent = FindCorrectChild(previousParent, uid);
                            if (tempParent != null) parent = tempParent;
                        }
                    }

                    // Example: if "/Grid:0:11/Button:3:57" breaks off partway, the whole tree
                    // under root, or the popup that replaced it, is searched for uid "57".
                    if (parent == null)
                    {
                        TreeChanged = true;
                        string elementType;
                        SplitPathSegment(arPathSections[arPathSections.Length - 1], out elementType, out uid);
                        parent = FindElementByUid(root, uid);
                        if (parent == null)
                        {
                            ElementType = elementType;
                            throw new ElementNotFoundException();
                        }
                    }

                    return parent;
                })
                );
        }

        /// <summary>
        /// Used for updating element references.
        /// </summary>
        /// <param name="cursor"></param>
        /// <param name="uid"></param>
        /// <returns></returns>
        private static DependencyObject FindCorrectChild(DependencyObject cursor, string uid)
        {
            // Scans only direct children, in order, and returns the first whose uid matches, or
            // null.
            DependencyObject currentElement = null;
            var childrenCount = VisualTreeHelper.GetChildrenCount(cursor);
            for (var j = 0; j < childrenCount; j++)
            {
                var child = VisualTreeHelper.GetChild(cursor, j);
                if (GetUidByElement(child) == uid)
                {
                    currentElement = child;
                    break;
                }
            }
            return currentElement;
        }

        /// <summary>
        /// Breadth-first, so the match closest to root wins when several share a uid. It follows
        /// only visual children, so popup content that is not in root's visual tree is not reached.
        /// </summary>
        private DependencyObject FindElementByUid(DependencyObject root, string uid)
        {
            var dependencyObjectQueue = new Queue<DependencyObject>();
            dependencyObjectQueue.Enqueue(root);

            while (dependencyObjectQueue.Count > 0)
            {
                var cursor = dependencyObjectQueue.Dequeue();
			
                if (GetUidByElement(cursor) == uid)
                {
                    return cursor;
                }

                var childrenCount = VisualTreeHelper.GetChildrenCount(cursor);
                for (var j = 0; j < childrenCount; j++)
                {
                    dependencyObjectQueue.Enqueue(VisualTreeHelper.GetChild(cursor, j));
                }
            }
            
            return null;
        }

        /// <summary>
        /// An element's Uid property wins when non-empty; otherwise its hash code as a string
        /// stands in. This is the same value written as the Uid attribute during serialization, so
        /// paths built from serialized output can be matched back.
        /// </summary>
        private static string GetUidByElement(DependencyObject element)
        {
            var uid = element.GetHashCode().ToString();
            var elementUid = element.GetValue(UIElement.UidProperty).ToString();
            
            if (!string.IsNullOrEmpty(elementUid))
            {
                uid = elementUid.ToString();
            }

            return uid;
        }

        /// <summary>
        /// Format is node:index:uid, and the pieces after the second colon are joined back, so a
        /// uid may contain colons. Example: "Border:1:a:b" gives node Border, index 1 and uid
        /// "a:b"; "Popup:-1:7" gives index -1.
        /// </summary>
        private int SplitPathSegment(string section, out string nodeName, out string uid)
        {
            string[] arr = section.Split(new[] { ':' });
            nodeName = arr[0];
            uid = string.Join(":", arr.Skip(2));

            return Convert.ToInt32(arr[1]);
        }

        /// <summary>
        /// Records the first Panel so SerializeNode never repeats this setup.
        /// </summary>
        private void InitializeAdornerPanel(DependencyObject panel)
        {
            _firstPanel = panel as Panel;
            CreateHighlightElement();
        }

        /// <summary>
        /// A dashed black 1 pixel outline over a red fill at alpha 100, sized 0 until Highlight
        /// sizes it. It is not hit-test visible, so hit testing, including ElementFromPoint, never
        /// returns it. The popup that hosts it comes from _techSpecific.CreateAdorner.
        /// </summary>
        private void CreateHighlightElement()
        {
            _highlightElement = new shapes.Rectangle();

            _highlightElement.Stroke = new SolidColorBrush(Colors.Black);
            _highlightElement.StrokeDashArray.Add(2);
            _highlightElement.IsHitTestVisible = false;
            _highlightElement.Width = 0;
            _highlightElement.Height = 0;
            _highlightElement.Fill = new SolidColorBrush(Color.FromArgb(100, 255, 0, 0));
            _highlightElement.StrokeThickness = 1;

            _adorner = _techSpecific.CreateAdorner();
            _adorner.Child = _highlightElement;
        }

        /// <summary>
        /// Collects public instance properties from the most derived type upward and keeps the
        /// first declaration of each name, so base properties hidden by derived ones are left out.
        /// The output is a bracketed list such as "[Name:System.String; Width:System.Double]".
        /// </summary>
        internal string GetPropertyList(AutomationReference reference)
        {
            FrameworkElement fe = ElementFromReference(reference);
            var allProperties = new List<PropertyInfo>();

            for(var type= fe.GetType(); type != null; type = type.BaseType)
            {
                var propInfos = type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);
                foreach (var prop in propInfos)
                {
                    if(!allProperties.Any(p=>p.Name == prop.Name))
                    {
                        allProperties.Add(prop);
                    }
                }
            }

            var sb = new StringBuilder();

            sb.Append("[");
            for (int i = 0; i < allProperties.Count; i++)
            {
                sb.AppendFormat("{0}:{1}", allProperties[i].Name, GetTypeName(allProperties[i].PropertyType));
                if (i < allProperties.Count - 1)
                    sb.Append("; ");
            }


            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// Generic types are written as namespace, name without its arity suffix, and the
        /// recursively named arguments: List&lt;int&gt; becomes
        /// "System.Collections.Generic.List&lt;System.Int32&gt;". Other types use FullName.
        /// </summary>
        private string GetTypeName(Type t)
        {
            if (t.IsGenericType)
            {
                StringBuilder typeName = new StringBuilder();

                typeName.AppendFormat("{0}.{1}<",t.Namespace,t.Name.Substring(0,t.Name.IndexOf('`')));
                var generics = t.GetGenericArguments();
                
                for(int i=0;i<generics.Length;i++)
                {
                    typeName.Append(GetTypeName(generics[i]));
                    if (i < generics.Length - 1)
                        typeName.Append(", ");
                }
                typeName.Append(">");

                return typeName.ToString();
            }

            return t.FullName;
        }

        /// <summary>
        /// Any exception from _techSpecific.GetPopups is reported through TraceInfo and turned into
        /// a null result, which SerializeAllVisualTrees and ElementFromPoint check for.
        /// </summary>
        private IList<FrameworkElement> GetPopups()
        {
            IList<FrameworkElement> getPopupsResult = null;
            try
            {
                getPopupsResult = _techSpecific.GetPopups();
            }
            catch (Exception ex)
            {
                ArtOfTest.Common.TraceInfo.Framework.ReportException(ex, null);
                return null;
            }
            
            return getPopupsResult;
        }

        #region Attached Properties Helpers

        /// <summary>
        /// Gets the value of the specified attached property
        /// </summary>
        /// <param name="property">Automation property representing the attached property</param>
        /// <param name="obj">Attached property target</param>
        /// <returns></returns>
        private object GetAttachedPropertyValue(AutomationProperty property, object obj)
        {
            // The target must be a UIElement. The owner type is resolved from the
            // AttachedPropertyOwner string, and the static method Get<Name> is called with the
            // target on its dispatcher: for the name "Row" the method looked up is GetRow.
            UIElement targetElement = obj as UIElement;
            if (targetElement == null)
                throw new NoSuchPropertyException(string.Format("Element getting the attached property is not UIElement"));
            // Expected to be one of the built-in classes
            string attachedPropertyOwner = property.AttachedPropertyOwner;
            Type ownerType = ReflectionUtils.GetType(attachedPropertyOwner);
            if (ownerType == null)
                throw new NoSuchPropertyException(string.Format("Unable to find attached property owner class '{0}'", attachedPropertyOwner));
            MethodInfo getter = ownerType.GetMethod("Get" + property.Name);
            if(getter == null)
                throw new NoSuchPropertyException(string.Format("Property getter '{0}' not available on attached property owner class '{1}'", "Get" + property.Name,attachedPropertyOwner));
            return _techSpecific.DispatcherInvoke(
                targetElement.Dispatcher,
                new Func<object>(() => { return getter.Invoke(null, new object[] {obj}); }));
        }

        /// <summary>
        /// Sets the value of the specified attached property
        /// </summary>
        /// <param name="reference">Attached property target</param>
        /// <param name="property">Automation property representing the attached property</param>
        /// <param name="value">New property value</param>
        private void SetAttachedPropertyValue(AutomationReference reference, AutomationProperty property, object value)
        {
            // The owner type and Set<Name> method are resolved before the target element. The
            // value is passed without enum or decimal conversion, so it must already fit the
            // setter's parameter, or MethodInfo.Invoke throws ArgumentException.
            string attachedPropertyOwner = property.AttachedPropertyOwner;
            Type ownerType = ReflectionUtils.GetType(attachedPropertyOwner);
            if (ownerType == null)
                throw new NoSuchPropertyException(string.Format("Unable to find attached property owner class '{0}'", attachedPropertyOwner));
            MethodInfo setter = ownerType.GetMethod("Set" + property.Name);
            if (setter == null)
                throw new NoSuchPropertyException(string.Format("Property setter '{0}' not available on attached property owner class '{1}'", "Set" + property.Name, attachedPropertyOwner));

            UIElement element = ObjectFromReference(reference) as UIElement;
            if (element == null)
                throw new NoSuchPropertyException(string.Format("Element setting the attached property is not UIElement"));

            _techSpecific.DispatcherInvoke(
                element.Dispatcher,
                new Action(() => { setter.Invoke(null, new[] { element, value });}));
        }

        #endregion

        #region Dependency Properties Evaluation

        /// <summary>
        /// VisualTreeHelper.GetChildrenCount throws for objects that are not visuals; turning that
        /// into 0 ends text recursion at such objects.
        /// </summary>
        private int GetVisualChildrenCountSafe(DependencyObject dobj)
        {
            try
            {
                return VisualTreeHelper.GetChildrenCount(dobj);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Concatenates the text of every visual child in order with no separator: a panel holding
        /// TextBlocks "A" and "B" yields "AB".
        /// </summary>
        private void ExtractTextFromDependancyObject(DependencyObject dobj, StringBuilder sb)
        {
            var count = GetVisualChildrenCountSafe(dobj);
            for (var i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(dobj, i);
                ExtractText(child, sb);
            }

        }

        /// <summary>
        /// One step of a property chain. Attached properties go through the owner's static getter;
        /// otherwise the public property is read by name and, when Index is set, the result is
        /// indexed as an IList. Example: Index 2 returns list[2].
        /// </summary>
        private object GetObject(AutomationProperty prop, object parentObject)
        {
            if (prop.IsAttachedProperty)
            {
                parentObject = GetAttachedPropertyValue(prop, parentObject);
            }
            else
            {
                parentObject = parentObject.GetType().GetProperty(prop.Name).GetValue(parentObject, null);

                // Handle Indexed Property.
                if (prop.Index != null)
                    parentObject = (parentObject as IList)[(int)prop.Index];
            }
            return parentObject;
        }

        #endregion

        //Signals that text extraction on the element's dispatcher has finished
        private AutoResetEvent _signal;
    }
}
