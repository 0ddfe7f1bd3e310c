/*
 * Resolves automation references to elements in the visual tree, and serves their bounds, text,
 * properties, method calls, scrolling, hit testing and tree serialization. Most public methods
 * first turn a reference into an element through ElementFromReference, which refreshes _root and
 * then follows the reference's name and slash-separated path. They then run their work through
 * _techSpecific.DispatcherInvoke with that element's Dispatcher. SerializeVisualTree and
 * SerializeAllVisualTrees emit XML-like text whose Uid attributes are element hash codes, and the
 * paths handed back are built from those uids. Serialization also records popups in _popups and
 * creates the highlight adorner on the first Panel it meets, so Highlight and popup hit testing
 * depend on a prior serialization.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Resources;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Threading;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Data;
using System.Windows.Documents;

namespace Telerik.TestingFramework.XamlExtension
{
    internal partial class ClientServices
    {
        /// <summary>
        /// Current visual root; EnsureRoot overwrites it from _techSpecific at the start of lookups
        /// and serializations, so it follows the latest root rather than the one seen at
        /// construction.
        /// </summary>
        private FrameworkElement _root = null;    
        /// <summary>
        /// First Panel met during SerializeNode; once set, it keeps InitializeAdornerPanel from
        /// running again, so the adorner and highlight rectangle are built only once per instance.
        /// </summary>
        private Panel _firstPanel = null;
        /// <summary>
        /// Popup that shows _highlightElement; it stays null until a serialization reaches a Panel,
        /// so Highlight needs a serialized tree first.
        /// </summary>
        private Popup _adorner = null;
        /// <summary>
        /// Dashed, semi-transparent red rectangle that Highlight sizes and places; hit testing is
        /// turned off on it.
        /// </summary>
        private Rectangle _highlightElement = null;
        /// <summary>
        /// Case-insensitive set of type names from SetKnownControlTypes; while it is null
        /// GetXmlFromNode writes no BaseType attribute, and an element whose own type is listed
        /// here gets none either.
        /// </summary>
        private Dictionary<string, bool> _knownControlTypes;
        /// <summary>
        /// Per-type memo of the nearest known ancestor name found by GetKnownBaseControl, so each
        /// type's base chain is walked only once.
        /// </summary>
        private readonly Dictionary<Type, string> _newTypesCache = new Dictionary<Type, string>();  
        private readonly TechSpecific _techSpecific;          
        /// <summary>
        /// Popups recorded during the last full-tree serialization; ElementFromPoint searches the
        /// open ones after the popups from GetPopups and before the main tree.
        /// </summary>
        private List<Popup> _popups = new List<Popup>();        
        /// <summary>
        /// Signaled by the dispatched text extraction in GetTextRecursiveInt; a fresh event is
        /// created for each cross-thread extraction.
        /// </summary>
        private AutoResetEvent _signal;

        internal ClientServices(TechSpecific techSpecific)
        {
            _techSpecific = techSpecific;
        }

        internal TechSpecific TechSpecific
        {
            get { return _techSpecific; }
        }
        
        /// <summary>
        /// Set to true by ElementFromPath whenever a path step lands on an element with the wrong
        /// uid or the last element has to be found by uid search; this class never sets it back to
        /// false.
        /// </summary>
        public bool TreeChanged { get; set; }
        
        /// <summary>
        /// Holds the node name of the final path segment when ElementFromPath gives up and throws
        /// ElementNotFoundException.
        /// </summary>
        public string ElementType { get; set; }
        
        /// <summary>
        /// Resolution order: the VISUAL_TREE_ROOT marker maps to _root; otherwise the name is
        /// looked up with FindName through the root's dispatcher, and when that yields null a
        /// case-insensitive depth-first search over the visual tree follows. A non-empty Path is
        /// then walked from that element. The result is null when the final object is not a
        /// FrameworkElement; maxUiBlockingTime is passed on to the FindName call and the path walk.
        /// </summary>
        public FrameworkElement ElementFromReference(AutomationReference reference, int maxUiBlockingTime = 600000)
        {
            EnsureRoot();
            DependencyObject dobj = null;
            DependencyObject parent = null;
            if (reference.ObjectName == GlobalInfo.VISUAL_TREE_ROOT)
            {
                parent = _root;
            }
            else
            {
                _techSpecific.DispatcherInvoke(_root.Dispatcher, maxUiBlockingTime, new Action(()=>
                    parent = (DependencyObject)_root.FindName(reference.ObjectName)
                ));                
            }
            // Names that FindName on the root does not return fall back to a walk of the visual
            // tree itself.
            if (parent == null)
            {
                parent = FindVisualElement(_root, reference.ObjectName);
            }
            if (!string.IsNullOrEmpty(reference.Path))
            {
                dobj = ElementFromPath(parent, reference.Path, maxUiBlockingTime);
            }
            else
            {
                dobj = parent;
            }
            return dobj as FrameworkElement;
        }

        /// <summary>
        /// With clear set, the adorner is only closed. Otherwise the element's rectangle is
        /// converted to window coordinates and the adorner is opened with a 2-pixel margin on every
        /// side: a rectangle at (10,20) sized 30x40 puts the popup at (8,18) and the highlight at
        /// 34x44.
        /// </summary>
        public void Highlight(AutomationReference reference, bool clear)
        {
            _techSpecific.DispatcherInvoke(_adorner.Dispatcher, new Action(() =>
            {
                if (clear)
                {
                    _adorner.IsOpen = false;
                }
                else
                {
                    FrameworkElement element = ElementFromReference(reference);
                    Rect r = GetRectangle(reference);
                    r = _techSpecific.OffsetRectangleToWindow(element, r);
                    _adorner.HorizontalOffset = r.Left - 2;
                    _adorner.VerticalOffset = r.Top - 2;
                    _highlightElement.Width = r.Width + 4;
                    _highlightElement.Height = r.Height + 4;
                    _adorner.IsOpen = true;
                }
            }));
        }

        public Rect GetRectangle(AutomationReference reference)
        {
            return GetRectangle(ElementFromReference(reference));
        }

        public Rect GetRectangle(AutomationReference reference, int maxUiBlockingTime)
        {
            FrameworkElement element = ElementFromReference(reference, maxUiBlockingTime);
            return GetRectangle(element, maxUiBlockingTime);
        }

        /// <summary>
        /// Measures the element with relativeTo as the coordinate root and clipping applied, going
        /// straight to GetRectangle(el, root, applyClipping) without FixRectangle.
        /// </summary>
        public Rect GetRectangle(AutomationReference reference, AutomationReference relativeTo)
        {
            return GetRectangle(ElementFromReference(reference), ElementFromReference(relativeTo), true);
        }                

        /// <summary>
        /// Climbs visual parents until it reaches an element without a FrameworkElement parent, or
        /// a Popup, and returns it; this gives popup content its own coordinate root. Each level
        /// runs in its own dispatcher call.
        /// </summary>
        private FrameworkElement FindSubtreeRoot(FrameworkElement el)
        {
            if (el == null) return null;
            return (FrameworkElement)_techSpecific.DispatcherInvoke(el.Dispatcher, new Func<FrameworkElement>(() =>
            {
                FrameworkElement parent = VisualTreeHelper.GetParent(el) as FrameworkElement;
                if (parent == null) return el;
                if (parent is Popup) return parent;
                return FindSubtreeRoot(parent);
            }));
        }

        public Rect GetScreenRectangle(AutomationReference reference)
        {
            return GetScreenRectangle(ElementFromReference(reference));
        }

        /// <summary>
        /// Takes the element rectangle from GetRectangle and shifts it into window coordinates
        /// through _techSpecific; an empty rectangle is returned unshifted, and a null element
        /// gives Rect.Empty.
        /// </summary>
        public Rect GetScreenRectangle(FrameworkElement el)
        {
            if (el == null) return Rect.Empty;            
            return (Rect)_techSpecific.DispatcherInvoke(el.Dispatcher, new Func<Rect>(() =>
            {
                Rect r = GetRectangle(el);
                if (r.IsEmpty) return r;
                return _techSpecific.OffsetRectangleToWindow(el, r);
            }));
        }

        /// <summary>
        /// Clipped rectangle relative to the element's subtree root, then adjusted by
        /// _techSpecific.FixRectangle when it is not empty; maxUiBlockingTime bounds only this
        /// outer dispatcher call.
        /// </summary>
        public Rect GetRectangle(FrameworkElement el, int maxUiBlockingTime = 600000)
        {
            if (el == null) return Rect.Empty;                        
            return (Rect)_techSpecific.DispatcherInvoke(el.Dispatcher, maxUiBlockingTime, new Func<Rect>(() =>
            {                
                Rect r = GetRectangle(el, true);
                if (!r.IsEmpty)
                {
                    return _techSpecific.FixRectangle(el, r);
                }
                return r;
            }));
        }

        /// <summary>
        /// Uses the popup or topmost ancestor from FindSubtreeRoot as the coordinate root, falling
        /// back to _root when none is returned.
        /// </summary>
        public Rect GetRectangle(FrameworkElement el, bool applyClipping)
        {
            FrameworkElement root = FindSubtreeRoot(el);            
            return GetRectangle(el, root ?? _root, applyClipping);
        }

        /// <summary>
        /// Refreshes _root first because GetRectangleDispatched uses it as the fallback root and as
        /// the target for the TransformToRoot and Viewbox calculations.
        /// </summary>
        public Rect GetRectangle(FrameworkElement el, FrameworkElement root, bool applyClipping)
        {
            EnsureRoot();
            if (root == null) root = _root;
            return GetRectangleDispatched(el, root, applyClipping);
        }

        /// <summary>
        /// Computes the element's bounding box in root coordinates, then trims it by clipping
        /// ancestors. Path shapes are measured by their geometry bounds through GeometryTransform.
        /// Other elements must be visible together with the root, and all four corners of their
        /// ActualWidth x ActualHeight box are transformed so that rotation or skew still yields an
        /// axis-aligned box.
        /// </summary>
        private Rect GetRectangleDispatched(FrameworkElement el, FrameworkElement root, bool applyClipping)
        {
            return (Rect)_techSpecific.DispatcherInvoke(el.Dispatcher, new Func<Rect>(() =>
            {
                Point p;
                Point p2;
                Point tl;
                Point br;

                if (el is Path)
                {
                    Rect r = (el as Path).Data.Bounds;

                    Transform t = (el as Path).GeometryTransform;
                    Point p1 = t.Transform(new Point(r.Left, r.Top));
                    t = (el as Path).GeometryTransform;
                    p2 = t.Transform(new Point(r.Left + r.Width, r.Top + r.Height));

                    p1 = _techSpecific.TransformToRoot(p1, el, root, _root);
                    p2 = _techSpecific.TransformToRoot(p2, el, root, _root);

                    // Min and max are taken because a transform can swap the corners: a mirrored
                    // path mapping its top-left to x=50 and its bottom-right to x=10 still gives
                    // left 10 and width 40.
                    double left = Math.Min(p1.X, p2.X);
                    double right = Math.Max(p1.X, p2.X);
                    double top = Math.Min(p1.Y, p2.Y);
                    double bottom = Math.Max(p1.Y, p2.Y);
                    return new Rect(left, top, right - left, bottom - top);
                }

                if (!_techSpecific.IsVisible(el) || !_techSpecific.IsVisible(root)) return Rect.Empty;
                p = _techSpecific.TransformToRoot(new Point(0, 0), el, root, _root);
                p2 = _techSpecific.TransformToRoot(new Point(el.ActualWidth, 0), el, root, _root);
                tl = _techSpecific.TransformToRoot(new Point(0, el.ActualHeight), el, root, _root);
                br = _techSpecific.TransformToRoot(new Point(el.ActualWidth, el.ActualHeight), el, root, _root);

                // Bounding box of the four transformed corners: corners at (10,10), (10,110),
                // (-40,10) and (-40,110) give a rectangle at (-40,10) sized 50x100.
                Point[] points = new Point[] { p, p2, tl, br };
                double left1 = points.Min(pp => pp.X);
                double top1 = points.Min(pp => pp.Y);
                double right1 = points.Max(pp => pp.X);
                double bottom1 = points.Max(pp => pp.Y);            
  
                Rect rect = new Rect(new Point(left1, top1), new Point(right1, bottom1));
                // clipping turns false for the rest of the walk once a parent that is not a
                // FrameworkElement is passed; that parent is skipped and its own parent is used.
                bool clipping = true;
                DependencyObject parent = VisualTreeHelper.GetParent(el);
                FrameworkElement parent2 = parent as FrameworkElement;
                if (parent2 == null && parent != null)
                {
                    clipping = false;
                    parent2 = VisualTreeHelper.GetParent(parent) as FrameworkElement;
                }
                while (parent2 != null)
                {
                    // Inside a Viewbox the rectangle is rebuilt from a direct transform to _root,
                    // using only the top-left and bottom-right corners, and replaces whatever the
                    // walk has produced so far.
                    if (parent2 is Viewbox)
                    {
                        GeneralTransform g = el.TransformToVisual(_root);
                        p = g.Transform(new Point(0, 0));
                        p2 = g.Transform(new Point(el.ActualWidth, el.ActualHeight));

                        // For a right-to-left root, x values move left by the width of the root's
                        // content element when the root is a ContentControl with FrameworkElement
                        // content, and otherwise by the root's own width.
                        if (_root.FlowDirection == FlowDirection.RightToLeft)
                        {
                            ContentControl _rootCC = _root as ContentControl;
                            FrameworkElement rootCC = _rootCC != null ? _rootCC.Content as FrameworkElement : null;
                            if (_rootCC != null && rootCC != null)
                            {
                                p = new Point(p.X - rootCC.ActualWidth, p.Y);
                                p2 = new Point(p2.X - rootCC.ActualWidth, p2.Y);
                            }
                            else
                            {
                                p = new Point(p.X - _root.ActualWidth, p.Y);
                                p2 = new Point(p2.X - _root.ActualWidth, p2.Y);
                            }
                        }                        

                        rect = new Rect(p, p2);
                    }
                    // A clipping ancestor trims the rectangle to that ancestor's own rectangle,
                    // computed recursively with clipping; if the two do not overlap at all, the
                    // rectangle is kept unclipped.
                    if (applyClipping && parent2.Clip != null && clipping)
                    {
                        Rect wrapperRectangle = GetRectangle(parent2);
                        Rect intersectionRectangle =
                            new Rect(rect.X, rect.Y, rect.Width, rect.Height);
                        intersectionRectangle.Intersect(wrapperRectangle);
                        if (!intersectionRectangle.IsEmpty)
                            rect = intersectionRectangle;
                    }
                    parent = VisualTreeHelper.GetParent(parent2);
                    parent2 = parent as FrameworkElement;
                    if (parent2 == null && parent != null)
                    {
                        clipping = false;
                        parent2 = VisualTreeHelper.GetParent(parent) as FrameworkElement;
                    }
                }

                return rect;
            }));
        }       
        
        /// <summary>
        /// Finds the method by name on the object the reference resolves to. A single match is used
        /// whatever its parameters; otherwise the first overload whose parameter count matches is
        /// taken. Decimal arguments are turned into doubles before the call, which runs through the
        /// object's Dispatcher, or with a null dispatcher when the object is not a
        /// DependencyObject.
        /// </summary>
        public object InvokeMethod(AutomationReference reference, AutomationMethod method)
        {
            object parentObj = ObjectFromReference(reference);            
            MethodInfo info = null;
            var ms = parentObj.GetType().GetMethods().Where(m => m.Name == method.Name);
            if (ms.Count() == 1)
            {
                info = ms.FirstOrDefault();
            }
            else
            {
                foreach (MethodInfo m in ms)
                {
                    ParameterInfo[] paramInfos = m.GetParameters();
                    if (paramInfos.Length == method.Parameters.Length)
                    {
                        for (int i = 0; i < paramInfos.Length; i++)
                        {
                            Type t1 = paramInfos[i].ParameterType;
                            Type t2 = method.Parameters[i].GetType();
                        }
                        info = m;
                        break;
                    }
                }
            }
            if (info == null)
            {
                throw new ArgumentException(string.Format(
                    "Unable to find method with name {0} taking {1} params of the specifed type!",
                    method.Name, method.Parameters.Count()));
            }
            object[] parameters = null;
            if (method.Parameters != null)
            {
                parameters = (object[])method.Parameters;
                // convert parameters to Silverlight types
                for (int i = 0; i < parameters.Count(); i++)
                {
                    // An argument of 2.5m becomes 2.5d; the array being changed is
                    // method.Parameters itself, reached through a cast, so the caller's array
                    // changes too.
                    if (parameters[i] is decimal)
                    {
                        double d = Convert.ToDouble(parameters[i]);
                        parameters[i] = d;
                    }
                }
            }
            object ret = null;
            Dispatcher dispatcher = (parentObj as DependencyObject)?.Dispatcher;
            _techSpecific.DispatcherInvoke(dispatcher, new Action(() =>
            {
                ret = info.Invoke(parentObj, parameters);
            }));
            return ret;
        }

        /// <summary>
        /// Attached properties are read through the owner type's static getter. Ordinary ones are
        /// read by reflection on the resolved object, through the dispatcher that
        /// _techSpecific.GetDispatcher returns for it. A missing property raises
        /// NoSuchPropertyException.
        /// </summary>
        public object GetRealProperty(AutomationReference reference, AutomationProperty property)
        {
            if (property.IsAttachedProperty)
            {
                object obj = ObjectFromReference(reference);
                return GetAttachedPropertyValue(property, obj);
            }
            else
            {
                object parentObj;
                PropertyInfo info = GetPropertyInfo(reference, property, out parentObj);
                if (info == null)
                    throw new NoSuchPropertyException(string.Format("Property '{0}' does not exist on the element",
                        property.Name));
                Dispatcher dispatcher = _techSpecific.GetDispatcher(parentObj);
                return _techSpecific.DispatcherInvoke(dispatcher, new Func<object>(() => info.GetValue(parentObj, null)));
            }
        }

        /// <summary>
        /// Mirrors GetRealProperty: attached properties go through the owner's static setter, and
        /// ordinary ones are set directly on plain objects or through the Dispatcher on
        /// DependencyObjects.
        /// </summary>
        public void SetRealProperty(AutomationReference reference, AutomationProperty property, object value)
        {
            if (property.IsAttachedProperty)
            {
                SetAttachedPropertyValue(reference, property, value);
            }
            else
            {
                object parentObj = null;
                PropertyInfo info = GetPropertyInfo(reference, property, out parentObj);
                if (info == null)
                    throw new NoSuchPropertyException(string.Format("Property '{0}' does not exist on the element",
                        property.Name));
                if (!(parentObj is DependencyObject))
                {
                    SetValue(info, parentObj, value);
                }
                else
                {
                    _techSpecific.DispatcherInvoke(((DependencyObject)parentObj).Dispatcher,
                        new Action(() => SetValue(info, parentObj, value)));
                }
            }
        }

        /// <summary>
        /// Enum properties accept any value whose string form names a member, ignoring case, so
        /// "collapsed" sets Visibility.Collapsed. Other values are assigned as given and must
        /// already fit the property type.
        /// </summary>
        private void SetValue(PropertyInfo info, object parentObj, object value)
        {
            if (info.PropertyType.IsEnum)
            {
                info.SetValue(parentObj, Enum.Parse(info.PropertyType, value.ToString(), true), null);
            }
            else
            {
                info.SetValue(parentObj, value, null);
            }
        }

        /// <summary>
        /// Strings and enum values at the end of a property chain are returned as text directly;
        /// any other object is walked for text, and an object that is not a DependencyObject yields
        /// an empty string.
        /// </summary>
        public string GetTextRecursive(AutomationReference reference)
        {
            object obj = ObjectFromReference(reference);
            if (obj == null)
                return null;
            if (obj is string)
                return (string)obj;
            if (obj.GetType().IsEnum)
                return obj.ToString();
            StringBuilder sb = new StringBuilder();
            GetTextRecursiveInt(obj, sb);
            return sb.ToString();
        }

        /// <summary>
        /// When called off the element's thread, extraction is queued with BeginInvoke and the
        /// caller waits up to 3000 ms on _signal; after that it returns with whatever the builder
        /// holds.
        /// </summary>
        private void GetTextRecursiveInt(object obj, StringBuilder sb)
        {
            DependencyObject dobj = obj as DependencyObject;
            if (dobj == null)
                return;
            if (!dobj.CheckAccess())
            {
                _signal = new AutoResetEvent(false);
                dobj.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ExtractText(dobj, sb);
                    if (_signal != null)
                        _signal.Set();
                }));
                _signal.WaitOne(3000);
            }
            else
            {
                ExtractText(dobj, sb);
            }
        }
        /// <summary>
        /// Run text is appended as is; any other inline, such as a nested Hyperlink, goes back
        /// through ExtractText.
        /// </summary>
        private void ExtractInlines(InlineCollection inlines, StringBuilder sb)
        {
            if (inlines != null && inlines.Count > 0)
            {
                foreach (var inline in inlines)
                {
                    if (inline is Run)
                    {
                        sb.Append(((Run)inline).Text);
                    }
                    else
                    {
                        ExtractText(inline, sb);
                    }
                }
            }
        }

        /// <summary>
        /// Picks a text source by element type. A TextBlock gives its Text, or a re-evaluated
        /// binding, or its inlines. Tooltips and content presenters give their content, and
        /// hyperlinks give their inlines. Everything else, and any tooltip or presenter with no
        /// content, falls through to a walk of the visual children.
        /// </summary>
        private void ExtractText(DependencyObject dobj, StringBuilder sb)
        {
            if (dobj is TextBlock)
            {
                TextBlock tb = (TextBlock)dobj;
                // An empty Text with a DataContext is re-evaluated from its Text binding through
                // BindingEvaluator, and only a non-empty result is used; otherwise the inlines are
                // read.
                if (string.IsNullOrEmpty(tb.Text))
                {
                    if (tb.DataContext != null)
                    {
                        BindingExpression binding = tb.GetBindingExpression(TextBlock.TextProperty);
                        if (binding != null && binding.ParentBinding != null)
                        {
                            BindingEvaluator evaluator = new BindingEvaluator(binding.ParentBinding);
                            evaluator.DataContext = tb.DataContext;
                            object val = evaluator.Value;
                            string s = val == null ? null : val.ToString();
                            if (!string.IsNullOrEmpty(s))
                            {
                                sb.Append(s.ToString());
                                return;
                            }
                        }
                    }
                    ExtractInlines(tb.Inlines, sb);
                    return;
                }
                else
                {
                    sb.Append(tb.Text);
                    return;
                }
            }
            else if (dobj is ToolTip)
            {
                ToolTip toolTip = dobj as ToolTip;
                // The tooltip is opened so its content can be read, and closed again on every
                // path.
                toolTip.IsOpen = true;
                try
                {
                    if (toolTip != null && toolTip.Content != null)
                    {
                        // UIElement content is read directly; other DependencyObject content is
                        // read through the tooltip's visual children instead.
                        if (toolTip.Content is DependencyObject)
                        {
                            if (toolTip.Content is UIElement)
                            {
                                ExtractText(toolTip.Content as DependencyObject, sb);
                            }
                            else
                            {
                                ExtractTextFromDependancyObject(toolTip, sb);
                            }
                            return;
                        }
                        else if (toolTip.Content != null)
                        {
                            sb.Append(toolTip.Content.ToString());
                            return;
                        }
                    }
                }
                finally
                {
                    toolTip.IsOpen = false;
                }
            }
            else if (dobj is ContentPresenter)
            {
                // For text in tooltip
                ContentPresenter cf = dobj as ContentPresenter;
                // Same content rules as the tooltip branch: a UIElement is read, another
                // DependencyObject sends the walk through the presenter's visual children, and any
                // other non-null content adds its ToString().
                if (cf.Content is DependencyObject)
                {
                    if (cf.Content is UIElement)
                    {
                        ExtractText(cf.Content as DependencyObject, sb);
                    }
                    else
                    {
                        ExtractTextFromDependancyObject(cf, sb);
                    }
                    return;
                }
                else if (cf.Content != null)
                {
                    sb.Append(cf.Content.ToString());
                    return;
                }
            }
            else if (dobj is Hyperlink)
            {
                Hyperlink hLink = dobj as Hyperlink;
                ExtractInlines(hLink.Inlines, sb);
                return;
            }
            ExtractTextFromDependancyObject(dobj, sb);
        }
        
        /// <summary>
        /// Reports Collapsed if the element or any FrameworkElement ancestor is collapsed, and
        /// Visible otherwise; the climb stops at the first parent that is not a FrameworkElement.
        /// </summary>
        public Visibility GetVisibility(AutomationReference reference)
        {
            FrameworkElement fe = ElementFromReference(reference);
            return (Visibility)_techSpecific.DispatcherInvoke(fe.Dispatcher, new Func<Visibility>(() =>
            {
                while (fe != null)
                {
                    if (fe.Visibility == Visibility.Collapsed)
                        return Visibility.Collapsed;
                    fe = VisualTreeHelper.GetParent(fe) as FrameworkElement;
                }
                return Visibility.Visible;
            }));
        }           

        /// <summary>
        /// Takes the panel's VerticalOffset rounded to an item index (4.6 becomes 5), gets that
        /// item's container and returns its position in Children. Returns 0 when the panel has no
        /// ItemContainerGenerator of the expected type, and -1 when the container is not among the
        /// realized children.
        /// </summary>
        public int GetVirtualizedViewportOffset(AutomationReference reference)
        {           
            VirtualizingStackPanel panel = ElementFromReference(reference) as VirtualizingStackPanel;
            if (panel == null)
                throw new ArgumentException("Argument must be a VirtualizingStackPanel", "reference");
            return (int)_techSpecific.DispatcherInvoke(panel.Dispatcher, new Func<int>(() =>
            {
                ItemContainerGenerator gen = panel.ItemContainerGenerator as ItemContainerGenerator;
                if (gen == null) return 0;
                DependencyObject item = gen.ContainerFromIndex((int)Math.Round(panel.VerticalOffset));
                int i = 0;
                for (i = 0; i < panel.Children.Count; i++)
                {
                    if (panel.Children[i] == item)
                        break;
                }
                if (i < panel.Children.Count)
                    return i;
                return -1;
            }));
        }

        public void RecursiveScrollToVisible(AutomationReference reference)
        {
            FrameworkElement fe = ElementFromReference(reference);
            RecursiveScrollToVisible(fe);
        }

        /// <summary>
        /// Finds the nearest scrolling ancestor and scrolls it, then each enclosing scroller in
        /// turn, so the element is brought into view at every level. The work runs only when the
        /// element's dispatcher reports access inside the DispatcherInvoke call.
        /// </summary>
        public void RecursiveScrollToVisible(FrameworkElement element)
        {
            _techSpecific.DispatcherInvoke(element.Dispatcher, new Action(() =>
            {
                if (element == null) return;
                FrameworkElement container = null;
                if (element.Dispatcher.CheckAccess())
                {
                    UIElement parent = VisualTreeHelper.GetParent(element) as UIElement;
                    // This climb stops only at an IScrollInfo ancestor; the overloads below stop
                    // their outer climbs at ScrollViewers as well.
                    while (parent != null && !(parent is IScrollInfo))
                    {
                        parent = VisualTreeHelper.GetParent(parent) as UIElement;
                    }
                    if (parent is IScrollInfo || parent is ScrollViewer)
                    {
                        container = parent as FrameworkElement;
                    }
                    if (container != null)
                    {
                        RecursiveScrollToVisible(element, container);
                    }
                }
            }));
        }

        /// <summary>
        /// Chooses the ScrollViewer or IScrollInfo overload; IScrollInfo is checked first, so a
        /// container that is both is handled as IScrollInfo.
        /// </summary>
        private void RecursiveScrollToVisible(FrameworkElement element, FrameworkElement container)
        {
            if (element == null || container == null) return;
            if (container is IScrollInfo)
            {
                RecursiveScrollToVisible(element, container as IScrollInfo);
            }
            else if (container is ScrollViewer)
            {
                RecursiveScrollToVisible(element, container as ScrollViewer);
            }
        }

        /// <summary>
        /// Compares the unclipped rectangles of container and element through their union. With the
        /// container spanning x 0 to 100 and the element 120 to 150, the union spans 0 to 150, so
        /// rightDiff is 50 and offsetX is 50. An element sticking out on both sides makes both
        /// diffs positive and gives no scroll on that axis.
        /// </summary>
        private Point FindScrollOffset(FrameworkElement element, FrameworkElement container)
        {
            Point offset = new Point(0, 0);
            if (element == null || container == null) return offset;
            // For a ScrollViewer, the first-child chain is followed down to its
            // ScrollContentPresenter, whose rectangle serves as the visible area; without one, the
            // viewer itself is measured.
            if (container is ScrollViewer)
            {
                UIElement UIcontainer = VisualTreeHelper.GetChild(container, 0) as UIElement;
                while (UIcontainer != null && !(UIcontainer is ScrollContentPresenter))
                {
                    if (VisualTreeHelper.GetChildrenCount(UIcontainer) > 0)
                    {
                        UIcontainer = VisualTreeHelper.GetChild(UIcontainer, 0) as UIElement;
                    }
                    else
                    {
                        UIcontainer = null;
                    }
                }
                if (UIcontainer != null && UIcontainer is ScrollContentPresenter)
                {
                    container = UIcontainer as FrameworkElement;
                }
            }

            Rect containerRect = GetRectangle(container, false);
            Rect union = containerRect;
            union.Union(GetRectangle(element, false));
            if (union != containerRect)
            {
                double leftDiff, rightDiff;
                double offsetX = 0d;
                double topDiff, bottomDiff;
                double offsetY = 0d;

                leftDiff = containerRect.Left - union.Left;
                rightDiff = union.Right - containerRect.Right;
                if (leftDiff > 0 && rightDiff == 0)
                {
                    offsetX = -leftDiff;
                }
                else if (rightDiff > 0 && leftDiff == 0)
                {
                    offsetX = rightDiff;
                }

                topDiff = containerRect.Top - union.Top;
                bottomDiff = union.Bottom - containerRect.Bottom;
                if (topDiff > 0 && bottomDiff == 0)
                {
                    offsetY = -topDiff;
                }
                else if (bottomDiff > 0 && topDiff == 0)
                {
                    offsetY = bottomDiff;
                }

                offset.X = offsetX;
                offset.Y = offsetY;
            }
            return offset;
        }

        /// <summary>
        /// Applies the offset relative to the current scroll position, then hands the same element
        /// to the next ScrollViewer or IScrollInfo ancestor, so nested scrollers are adjusted from
        /// the inside out.
        /// </summary>
        private void RecursiveScrollToVisible(FrameworkElement element, ScrollViewer container)
        {
            if (element == null || container == null) return;
            Point offset = FindScrollOffset(element, container);
            if (offset != new Point())
            {
                container.ScrollToHorizontalOffset(container.HorizontalOffset + offset.X);
                container.ScrollToVerticalOffset(container.VerticalOffset + offset.Y);
            }

            UIElement parent = VisualTreeHelper.GetParent(container) as UIElement;
            while (parent != null && (!(parent is IScrollInfo) && !(parent is ScrollViewer)))
            {
                parent = VisualTreeHelper.GetParent(parent) as UIElement;
            }
            if (parent is IScrollInfo || parent is ScrollViewer)
            {
                RecursiveScrollToVisible(element, parent as FrameworkElement);
            }
        }

        /// <summary>
        /// Same as the ScrollViewer overload, but scrolls through the SetHorizontalOffset and
        /// SetVerticalOffset methods of IScrollInfo.
        /// </summary>
        private void RecursiveScrollToVisible(FrameworkElement element, IScrollInfo container)
        {
            if (element == null || container == null) return;
            
            Point offset = FindScrollOffset(element, container as FrameworkElement);
            if (offset != new Point())
            {
                container.SetHorizontalOffset(container.HorizontalOffset + offset.X);
                container.SetVerticalOffset(container.VerticalOffset + offset.Y);
            }

            UIElement parent = VisualTreeHelper.GetParent(container as FrameworkElement) as UIElement;
            while (parent != null && (!(parent is IScrollInfo) && !(parent is ScrollViewer)))
            {
                parent = VisualTreeHelper.GetParent(parent) as UIElement;
            }
            if (parent is IScrollInfo || parent is ScrollViewer)
            {
                RecursiveScrollToVisible(element, parent as FrameworkElement);
            }
        }

        /// <summary>
        /// Finds the public property by name. When GetProperty throws AmbiguousMatchException, as
        /// it does for a property redeclared in a derived class, each type is searched from the
        /// most derived upward through its base types, and the first public instance property
        /// declared there is returned.
        /// </summary>
        private PropertyInfo GetPropertyInfo(AutomationReference reference, AutomationProperty property,
            out object parentObject)
        {
            parentObject = ObjectFromReference(reference);
            try
            {
                return parentObject.GetType().GetProperty(property.Name);
            }
            catch (AmbiguousMatchException)
            {
                Type type = parentObject.GetType();
                while (type != null)
                {
                    PropertyInfo info = type.GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                    if (info != null)
                       return info;
                   type = type.BaseType;
                }               
            }
            return null;
        }

        /// <summary>
        /// A plain reference yields the element. A property reference then follows
        /// reference.Properties in order, each step reading a named or attached property of the
        /// previous result, all inside one dispatcher call.
        /// </summary>
        private object ObjectFromReference(AutomationReference reference)
        {
            object parentObject;
            var element = ElementFromReference(reference);

            if (reference.IsProperty)
            {
                // We want to invoke properties on our UI thread
                parentObject = element;
                _techSpecific.DispatcherInvoke(element.Dispatcher, new Action(() =>
                {
                    foreach (AutomationProperty prop in reference.Properties)
                    {
                       parentObject = GetObject(prop, parentObject);
                    }
                }));
            }
            else
            {
                parentObject = element;
            }
            return parentObject;
        }

        /// <summary>
        /// Takes a semicolon-separated list; empty entries and duplicates compared without case are
        /// dropped, so "Button;grid;;BUTTON" gives Button and grid. Each call replaces the previous
        /// set.
        /// </summary>
        public void SetKnownControlTypes(string types)
        {
            char[] typesDividers = ";".ToCharArray();
            string[] knownTypes = types.Split(typesDividers, StringSplitOptions.RemoveEmptyEntries);

            _knownControlTypes = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

            foreach (string knownType in knownTypes)
            {
                if (!_knownControlTypes.ContainsKey(knownType))
                     _knownControlTypes.Add(knownType, true);
            }
        }

        public string SerializeAllVisualTrees()
        {
            EnsureRoot();
            StringBuilder output = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            List<Popup> popups = new List<Popup>();
            SerializeNode(_root, sb, popups);

            _popups = popups;

            output.AppendFormat("@@{0}@@{1}", sb.Length, sb.ToString());

            IList<FrameworkElement> popupWrappers = GetPopups();
            if (popupWrappers != null)
            {
                foreach (FrameworkElement popupWrapper in popupWrappers)
                {
                    // The builder is reused, so it is cleared before each popup block.
                    sb.Length = 0;
                    if (!(popupWrapper is Popup) || (popupWrapper as Popup).IsOpen == true)
                    {
                        if (IsDetachedFromRootVisual(popupWrapper))
                        {                       
                            SerializeNode(popupWrapper, sb, null);
                            output.AppendFormat("@@{0}@@{1}", sb.Length, sb.ToString());
                        }
                    }                                        
                }
            }
            return output.ToString();
        }

        private bool IsDetachedFromRootVisual(FrameworkElement fe)
        {
            return _techSpecific.IsDetachedFromRootVisual(fe);
        }

        /// <summary>
        /// Serializes only the main tree, with no length prefixes, and records its popups in
        /// _popups.
        /// </summary>
        public string SerializeVisualTree()
        {
            EnsureRoot();
            StringBuilder sb = new StringBuilder();
            List<Popup> popups = new List<Popup>();
           
            SerializeNode(_root, sb, popups);       

            _popups = popups;
            return sb.ToString();
        }

        // Serialize the element as root instead of the subtree that contains it
        public string SerializeVisualTree(AutomationReference root)
        {
            // Unlike the whole-tree serializations, this one leaves _popups unchanged.
            EnsureRoot();
            StringBuilder sb = new StringBuilder();
            SerializeNode(ElementFromReference(root), sb, null);            
            return sb.ToString();
        }

        /// <summary>
        /// Returns the uids of the visible FrameworkElements under the point, in the order
        /// FindElementsUnderPoint yields them; these are the same hash-code strings used in
        /// serialized trees and paths.
        /// </summary>
        public List<string> ElementsFromPoint(Point p)
        {
            var list = new List<string>();
            IEnumerable<UIElement> elements = _techSpecific.FindElementsUnderPoint(p, null);
            foreach (UIElement uie in elements)
            {
            if (uie is FrameworkElement && _techSpecific.IsVisible(uie))
                {
                string uid = GetUidByElement(uie);
                    list.Add(uid);
                }
            }
            return list;
        }

        /// <summary>
        /// Hit tests in three stages and returns the first hit found: open popups from GetPopups,
        /// then open popups recorded by the last serialization, then the main tree. In the popup
        /// stages, Canvases of zero size, or whose parent Canvas has zero size, are ignored, and a
        /// transparent Shape on top gives way to the element below it.
        /// </summary>
        public FrameworkElement ElementFromPoint(Point p)
        {
            IList<FrameworkElement> popups = GetPopups();
            if (popups != null)
            {
                foreach (FrameworkElement popup in popups.Where(pp => _techSpecific.IsPopupOpen(pp)).ToList())
                {
                    List<UIElement> visibleGrid = new List<UIElement>(_techSpecific.FindElementsUnderPoint(p, popup).Where(uie => uie is FrameworkElement && _techSpecific.IsVisible(uie) &&
                        (!(uie is Canvas) || ((uie as Canvas).ActualHeight != 0 && (uie as Canvas).ActualWidth != 0)
                            && (!((uie as Canvas).Parent is Canvas) || ((uie as Canvas).Parent as Canvas).ActualWidth != 0 && ((uie as Canvas).Parent as Canvas).ActualHeight != 0
                            ))));
                    if (visibleGrid.Count > 1 && visibleGrid[0] is Shape && IsTransparent(visibleGrid[0] as Shape))
                    {
                        return visibleGrid[1] as FrameworkElement;
                    }
                    else if (visibleGrid.Count > 0)
                    {
                        return visibleGrid[0] as FrameworkElement;
                    }
                }
            }
            foreach (Popup popup in _popups)
            {
                if (popup.IsOpen && popup.Child != null)
                {
                    List<UIElement> visibleGrid = new List<UIElement>(_techSpecific.FindElementsUnderPoint(p, popup.Child).Where(uie => uie is FrameworkElement && _techSpecific.IsVisible(uie) &&
                        (!(uie is Canvas) || ((uie as Canvas).ActualHeight != 0 && (uie as Canvas).ActualWidth != 0) && (!((uie as Canvas).Parent is Canvas) || ((uie as Canvas).Parent as Canvas).ActualWidth != 0 && ((uie as Canvas).Parent as Canvas).ActualHeight != 0))));
                    if (visibleGrid.Count > 1 && visibleGrid[0] is Shape && IsTransparent(visibleGrid[0] as Shape))
                    {
                        return visibleGrid[1] as FrameworkElement;
                    }
                    else if (visibleGrid.Count > 0)
                    {
                        return visibleGrid[0] as FrameworkElement;
                    }
                }
            }
            // In the main tree, ancestors of any hit element are dropped so only the deepest hits
            // remain; of those, only ones that pass IsTopElement and are hit-test visible are
            // kept.
            IEnumerable<UIElement> elements = _techSpecific.FindElementsUnderPoint(p, null);
            IEnumerable<UIElement> endElements = FilterParentElements(elements.ToList());
            List<FrameworkElement> renderedElements = endElements.Where(uie => IsTopElement(uie, endElements) && uie.IsHitTestVisible).Cast<FrameworkElement>().ToList();

            if (renderedElements.Count > 1 && renderedElements[0] is Shape && IsTransparent(renderedElements[0] as Shape))
            {
                return renderedElements[1];
            }
            else if (renderedElements.Count > 0)
            {
                // Starting from the top hit, a later hit replaces the current pick when it is a
                // direct visual child of that pick, has a non-zero render size and is smaller in
                // height or width, so the pick can move down a chain of nested children.
                FrameworkElement element = renderedElements[0];
                for (int i = 1; i < renderedElements.Count; i++)
                {
                    if (renderedElements[i].RenderSize.Height != 0 && renderedElements[i].RenderSize.Width != 0)
                    {
                        if ((renderedElements[i].RenderSize.Height < element.RenderSize.Height ||
                            renderedElements[i].RenderSize.Width < element.RenderSize.Width) &&
                            VisualTreeHelper.GetParent(renderedElements[i]) == element)
                        {
                            element = renderedElements[i];
                        }
                    }
                }

                return element;
            }

            return null;
        }

        /// <summary>
        /// Copies the list and removes every FrameworkElement ancestor of each entry, leaving only
        /// entries that are not ancestors of another entry; each climb stops at the first parent
        /// that is not a FrameworkElement.
        /// </summary>
        private List<UIElement> FilterParentElements(List<UIElement> elements)
        {
            List<UIElement> retval = new List<UIElement>(elements);

            foreach (UIElement item in elements)
            {
                FrameworkElement element = item as FrameworkElement;
                if (element != null)
                {
                    FrameworkElement parent = VisualTreeHelper.GetParent(element) as FrameworkElement;
                    while (parent != null)
                    {
                        if (retval.Contains(parent)) retval.Remove(parent);
                        element = parent;
                        parent = VisualTreeHelper.GetParent(element) as FrameworkElement;
                    }
                }
            }
            return retval;
        }
        
        /// <summary>
        /// Hit tests under the given root only, skipping a transparent Shape on top in favor of the
        /// next visible FrameworkElement.
        /// </summary>
        internal FrameworkElement ElementFromPoint(UIElement root, Point p)
        {
            List<UIElement> elements = new List<UIElement>(_techSpecific.FindElementsUnderPoint(p, root).Where(uie => uie is FrameworkElement && _techSpecific.IsVisible(uie)));
            if (elements.Count > 1 && elements[0] is Shape && IsTransparent(elements[0] as Shape))
            {
                return elements[1] as FrameworkElement;
            }
            else if (elements.Count > 0)
            {
                return elements[0] as FrameworkElement;
            }
            return null;
        }
        
        /// <summary>
        /// A shape counts as transparent when it or its SolidColorBrush fill has opacity below 1,
        /// or the fill color's alpha is below 255, as with a fill color of A=100. A null or
        /// non-solid fill counts only through the shape's own opacity.
        /// </summary>
        private bool IsTransparent(Shape s)
        {
            if (s.Opacity < 1d)
                return true;
            if (s.Fill is SolidColorBrush)
            {
                SolidColorBrush scb = s.Fill as SolidColorBrush;
                if (scb.Opacity < 1d)
                    return true;
                if (scb.Color.A < 255)
                    return true;
            }
            return false;
        }        

        /// <summary>
        /// For element references this is the numeric value of the uid written during
        /// serialization; for property references it is the hash of the final property value.
        /// </summary>
        public int GetHashCodeForElement(AutomationReference reference)
        {
            return ObjectFromReference(reference).GetHashCode();
        }

        /// <summary>
        /// Called at the start of lookups and serializations so that _root follows whatever root
        /// _techSpecific currently reports.
        /// </summary>
        private void EnsureRoot()
        {
            _root = _techSpecific.EnsureRoot();
        }

        /// <summary>
        /// Depth-first search for a name, ignoring case, in child order. It descends only through
        /// FrameworkElements, and the first match wins, so with duplicate names the earliest one in
        /// child order is returned.
        /// </summary>
        private DependencyObject FindVisualElement(DependencyObject root, string name)
        {
            return (DependencyObject)_techSpecific.DispatcherInvoke(root.Dispatcher, new Func<DependencyObject>(() =>
            {
                if (root is FrameworkElement)
                {
                    FrameworkElement fe = root as FrameworkElement;
                    if (fe.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                        return fe;
                    int count = VisualTreeHelper.GetChildrenCount(root);
                    for (int i = 0; i < count; i++)
                    {
                        DependencyObject fe2 = FindVisualElement(VisualTreeHelper.GetChild(root, i), name);
                        if (fe2 != null)
                            return fe2;
                    }
                }
                return null;
            }));
        }

        /// <summary>
        /// Writes an opening tag, then the children, then a closing tag. A Popup is added to popups
        /// when a list is given, and its Child is written as an extra nested element whose visual
        /// children follow, so a popup holding a Border gives "&lt;Popup ...&gt;&lt;Border
        /// ...&gt;...&lt;/Border&gt;&lt;/Popup&gt;".
        /// </summary>
        private void SerializeNode(DependencyObject root, StringBuilder sb, List<Popup> popups)
        {
            _techSpecific.DispatcherInvoke(root.Dispatcher, new Action(() =>
            {
                sb.Append(GetXmlFromNode(root, false));
                // The first Panel serialized becomes the adorner host; that is when the highlight
                // rectangle and the adorner are created.
                if (root is Panel && _firstPanel == null)
                {
                    InitializeAdornerPanel(root);
                }

                DependencyObject parent;
                if (root is Popup)
                {
                    if (popups != null)
                    {
                        popups.Add((Popup)root);
                    }

                    // A Popup without a Child has its own visual children walked instead.
                    parent = ((Popup)root).Child;
                    if (parent == null)
                        parent = root;
                    else
                        sb.Append(GetXmlFromNode(parent, false));
                }
                else
                {
                    parent = root;
                }
                int n = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < n; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                    if (child != null)
                        SerializeNode(child, sb, popups);
                }
                if (root is Popup && parent != root)
                {
                    sb.Append(GetXmlFromNode(parent, true));
                }
                sb.Append(GetXmlFromNode(root, true));
            }));
        }

        /// <summary>
        /// Extracts information about a visual object
        /// </summary>
        /// <param name="isClosing">returns only closing tag for the element when true</param>
        private string GetXmlFromNode(DependencyObject element, bool isClosing)
        {            
            // The opening tag carries the type name and, when present, Name, AutomationId and
            // BaseType attributes, followed by Uid, with any TextBlock text after the ">". A
            // TextBlock named title showing A<B yields, e.g., <TextBlock Name='title'
            // Uid='42'>A&lt;B.
            return (string)_techSpecific.DispatcherInvoke(element.Dispatcher, new Func<string>(() =>
            {
                string elementType = element.GetType().Name;
                // BaseType is computed only when a known-type list exists and the element's own
                // type name is not in it.
                string baseControl = _knownControlTypes == null || _knownControlTypes.ContainsKey(elementType) ? string.Empty : GetKnownBaseControl(element.GetType());
                string name = string.Empty;
                string automationID = string.Empty;
                object nm;
                if (element is FrameworkElement)
                {
                    nm = element.GetValue(FrameworkElement.NameProperty);
                    if (nm != null) name = nm.ToString();
                    // Any exception while reading the AutomationId is swallowed, and the attribute
                    // is left out.
                    try
                    {
                        automationID = System.Windows.Automation.AutomationProperties.GetAutomationId(element);
                    }
                    catch (Exception)
                    {
                    }
                }

                if (isClosing)
                {
                    return string.Format("</{0}>", elementType); 
                }

                string text = string.Empty;
                
                if (element is TextBlock)
                {
                    text = element.GetValue(TextBlock.TextProperty).ToString();
                    // Ampersands are escaped before "<" so that the "&" introduced by "&lt;" is
                    // not escaped a second time; other characters, quotes included, are left
                    // unchanged.
                    text = text.Replace("&", "&amp;");
                    text = text.Replace("<", "&lt;");
                }

                string uid = GetUidByElement(element);
                // Argument 5, the BaseType attribute, is placed before Uid, and the text in {3}
                // comes after the closing ">" rather than inside the tag.
                return string.Format("<{0}{1}{2}{5}{4}>{3}", elementType,
                    string.IsNullOrEmpty(name) ? "" : string.Format(" Name='{0}'", name),
                    string.IsNullOrEmpty(automationID) ? "" : string.Format(" AutomationId='{0}'", automationID),
                    text, string.Format(" Uid='{0}'", uid),
                    string.IsNullOrEmpty(baseControl) ? "" : string.Format(" BaseType='{0}'", baseControl));
            }));
        }       

        /// <summary>
        /// Returns the name of the nearest base type found in _knownControlTypes, or the type's own
        /// name when no ancestor is listed; a MyButton deriving from a listed Button yields
        /// "Button". Each answer is cached per Type.
        /// </summary>
        private string GetKnownBaseControl(Type control)
        {            
            if (_newTypesCache.ContainsKey(control))
            {
                return _newTypesCache[control];
            }
            string elementType = control.Name;
            Type baseType = control.BaseType;
            while (baseType != null && !_knownControlTypes.ContainsKey(baseType.Name))
            {
                baseType = baseType.BaseType;
            }
            if (baseType != null)
            {
                elementType =  baseType.Name;
            }
            _newTypesCache.Add(control, elementType);
            return elementType;
        }

        /// <summary>
        /// Walks a "/"-separated path of "name:index:uid" segments from root, one visual child per
        /// segment. An index of -1 marks a root segment: if its uid is the root's, it is skipped;
        /// otherwise the popup wrappers are searched for that uid and the walk restarts from the
        /// match. Each step is checked against the segment's uid, and when the walk ends on null,
        /// the last segment's uid is searched for in the whole tree under the current root.
        /// </summary>
        private DependencyObject ElementFromPath(DependencyObject root, string path, int timeout = 600000)
        {
            return (DependencyObject)_techSpecific.DispatcherInvoke(root.Dispatcher, timeout, new Func<DependencyObject>(() =>
            {
                DependencyObject lastCursor = null;

                string nodeName = null;
                string uid;
                string[] split = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                DependencyObject cursor = root;

                foreach (string s in split)
                {
                    lastCursor = cursor;
                    int index = SplitPathSegment(s, out nodeName, out uid);

                    if (index == -1)
                    {
                        if (GetUidByElement(root) == uid)
                        {
                            continue;
                        }
                        else
                        {
                            bool found = false;
                            foreach (FrameworkElement popupWrapper in GetPopups())
                            {
                                if (GetUidByElement(popupWrapper) == uid)
                                {
                                    root = popupWrapper;
                                    cursor = root;
                                    found = true;
                                    break;
                                }
                            }
                            if (found) continue;   
                        }
                    }

                    // A Popup is entered through its Child whatever the segment's index; a
                    // non-popup cursor with index -1 at this point is an unknown root, and the
                    // lookup fails.
                    if (cursor is Popup)
                    {
                        cursor = ((Popup)cursor).Child;
                    }
                    else
                    {
                        if (index == -1)
                        {
                            throw new ElementNotFoundException();
                        }
                  
                        // An index beyond the child count is resolved by searching the cursor's
                        // children for the uid, which may leave cursor null.
                        if (VisualTreeHelper.GetChildrenCount(cursor) <= index)
                        {
                            cursor = FindCorrectChild(cursor, uid);
                        }
                        else
                        {
                            cursor = VisualTreeHelper.GetChild(cursor, index);
                        }
                    }
                    // A null cursor stops the walk, and the uid search after the loop takes over.
                    if (cursor == null)
                        break;

                    // Let's check also the uid
                    if (GetUidByElement(cursor) != uid)
                    {
                        TreeChanged = true;
                        // though the index has not changed, something has shifted in the VisualTree
                        // and element is not in the expected location. We should try find the 
                        // correct needed element.
                        DependencyObject correctChild = FindCorrectChild(lastCursor, uid);
                        // If no sibling carries the uid, the element at the original index is kept
                        // and the walk continues from it.
                        if (correctChild != null)
                        {
                            cursor = correctChild;
                        }
                    }
                }

                // Test contexts specific fix:
                // last element may be missing because of ItemContainerGenerator control behavior
                if (cursor == null)
                {                    
                    TreeChanged = true; 
                    // Only the last segment is searched for, so the match may lie anywhere under
                    // root, whatever the earlier segments said.
                    SplitPathSegment(split[split.Length-1], out nodeName, out uid);
                    cursor = FindElementByUid(root, uid);
                    if (cursor == null)
                    {
                        ElementType = nodeName;
                        throw new ElementNotFoundException();
                    }                        
                }
                    
                return cursor;
            }));
        }

        /// <summary>
        /// Returns the first direct child whose uid matches, or null; grandchildren are not
        /// searched.
        /// </summary>
        private static DependencyObject FindCorrectChild(DependencyObject cursor, string uid)
        {
            DependencyObject foundResult = null;
            int cCount = VisualTreeHelper.GetChildrenCount(cursor);
            for (int i = 0; i < cCount; i++)
            {
                DependencyObject d = VisualTreeHelper.GetChild(cursor, i);
                if (GetUidByElement(d) == uid)
                {
                    foundResult = d;
                    break;
                }
            }
            return foundResult;
        }

        /// <summary>
        /// Breadth-first search of root and all its visual descendants, so of two matches the
        /// shallower one is found first.
        /// </summary>
        private DependencyObject FindElementByUid(DependencyObject root, string uid)
        {
            Queue<DependencyObject> queue = new Queue<DependencyObject>();
            queue.Enqueue(root);
            while (queue.Count > 0)
            {
                DependencyObject current = queue.Dequeue();
                if (GetUidByElement(current) == uid)
                    return current;
                int childCount = VisualTreeHelper.GetChildrenCount(current);
                for (int i = 0; i < childCount; i++)
                {
                    queue.Enqueue(VisualTreeHelper.GetChild(current, i));
                }
            }
            return null;
        }

        /// <summary>
        /// The uid written in serialized trees and compared in paths is the element's GetHashCode()
        /// as decimal text.
        /// </summary>
        private static string GetUidByElement(DependencyObject element)
        {
            return element.GetHashCode().ToString();
        }

        /// <summary>
        /// Splits "Grid:3:12345" into node name Grid and uid 12345, and returns index 3; any colons
        /// after the second are kept in the uid by joining the remaining parts again. A segment
        /// with fewer than two parts throws, as does a non-numeric index.
        /// </summary>
        private int SplitPathSegment(string segment, out string nodeName, out string uid)
        {
            string[] parts = segment.Split(':');
            nodeName = parts[0];
            uid = string.Join(":", parts.Skip(2));
            return Convert.ToInt32(parts[1]);
        }

        private void InitializeAdornerPanel(DependencyObject panel)
        {
            _firstPanel = panel as Panel;
            CreateHighlightElement();
        }

        /// <summary>
        /// Builds the dashed 1-pixel black outline with a red fill at alpha 100, starting at zero
        /// size, and places it inside the adorner popup from _techSpecific.
        /// </summary>
        private void CreateHighlightElement()
        {
            _highlightElement = new Rectangle();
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
        /// Lists public instance properties from the most derived type upward, keeping only the
        /// first of each name so redeclared properties appear once. The output looks like
        /// "[Width:System.Double; Tag:System.Object]".
        /// </summary>
        internal string GetPropertyList(AutomationReference reference)
        {
            FrameworkElement fe = ElementFromReference(reference);
            List<PropertyInfo> props = new List<PropertyInfo>();
            for (Type t = fe.GetType(); t != null; t = t.BaseType)
            {
                PropertyInfo[] propInfos = t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);                
                foreach (PropertyInfo p in propInfos)
                {                    
                    if (!props.Any(prop => prop.Name == p.Name))
                    {
                        props.Add(p);
                    }
                }
            }            
            StringBuilder sb = new StringBuilder();            
            sb.Append("[");
            for (int i = 0; i < props.Count; i++)
            {
                sb.AppendFormat("{0}:{1}", props[i].Name, GetTypeName(props[i].PropertyType));
                if (i < props.Count - 1)
                    sb.Append("; ");
            }
            sb.Append("]");            
            return sb.ToString();
        }

        /// <summary>
        /// Generic types are written as namespace, name without the arity suffix and recursively
        /// formatted arguments, so List&lt;string&gt; becomes
        /// "System.Collections.Generic.List&lt;System.String&gt;"; other types use FullName.
        /// </summary>
        private string GetTypeName(Type t)
        {
            if (t.IsGenericType)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("{0}.{1}<", t.Namespace, t.Name.Substring(0,t.Name.IndexOf('`')));
                Type[] genArgs = t.GetGenericArguments();
                for (int i = 0; i < genArgs.Length; i++)
                {
                    sb.Append(GetTypeName(genArgs[i]));
                    if (i < genArgs.Length - 1) sb.Append(", ");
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
        /// Any exception from _techSpecific.GetPopups becomes null, which SerializeAllVisualTrees
        /// and ElementFromPoint treat as having no popups.
        /// </summary>
        private IList<FrameworkElement> GetPopups()
        {
            try
            {
                return _techSpecific.GetPopups();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Calls the static Get&lt;Name&gt; method on the owner type that ReflectionUtils.GetType
        /// resolves, passing the object; an owner named Grid and a property named Row call GetRow
        /// on it. The object must be a UIElement, and the call runs through its Dispatcher.
        /// </summary>
        private object GetAttachedPropertyValue(AutomationProperty property, object obj)
        {
            UIElement uie = obj as UIElement;
            if (uie == null)
            {
                throw new NoSuchPropertyException(string.Format("Element getting the attached property is not UIElement"));
            }
            string studPropertyOwner = property.AttachedPropertyOwner;
            Type propOwner = ReflectionUtils.GetType(studPropertyOwner);
            if (propOwner == null)
            {
                throw new NoSuchPropertyException(
                    string.Format("Unable to find attached property owner class '{0}'", studPropertyOwner));
            }
            MethodInfo getter = propOwner.GetMethod("Get" + property.Name);
            if (getter == null)
            {
                throw new NoSuchPropertyException(
                    string.Format("Property getter '{0}' not available on attached property owner class '{1}'",
                                  "Get" + property.Name, studPropertyOwner));
            }
            return _techSpecific.DispatcherInvoke(uie.Dispatcher, new Func<object>(() => getter.Invoke(null, new object[] { obj })));
        }

        /// <summary>
        /// Resolves the owner type and the Set&lt;Name&gt; method before resolving the element, so
        /// a bad owner or property name fails before the reference is looked up; the setter is then
        /// called with the element and the value.
        /// </summary>
        private void SetAttachedPropertyValue(AutomationReference reference, AutomationProperty property, object value)
        {
            string studPropertyOwner = property.AttachedPropertyOwner;
            Type propOwner = ReflectionUtils.GetType(studPropertyOwner);
            if (propOwner == null)
            {
                throw new NoSuchPropertyException(
                    string.Format("Unable to find attached property owner class '{0}'", studPropertyOwner));
            }
            MethodInfo setter = propOwner.GetMethod("Set" + property.Name);
            if (setter == null)
            {
                throw new NoSuchPropertyException(
                    string.Format("Property setter '{0}' not available on attached property owner class '{1}'",
                    "Set" + property.Name, studPropertyOwner));
            }
            object obj = ObjectFromReference(reference);
            UIElement element = obj as UIElement;
            if (element == null)
            {
                throw new NoSuchPropertyException(string.Format("Element setting the attached property is not UIElement"));
            }
            _techSpecific.DispatcherInvoke(element.Dispatcher, new Action(() => setter.Invoke(null, new object[] { element, value })));
        }

        /// <summary>
        /// Any exception while counting children is treated as zero children, so text extraction
        /// stops at such a node instead of failing.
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
        /// Fallback text walk: each visual child goes through ExtractText and appends to the same
        /// builder in child order.
        /// </summary>
        private void ExtractTextFromDependancyObject(DependencyObject dobj, StringBuilder sb)
        {
            int cCcount = GetVisualChildrenCountSafe(dobj);
            for (int i = 0; i < cCcount; i++)
            {
                ExtractText(VisualTreeHelper.GetChild(dobj, i), sb);
            }
        }

        /// <summary>
        /// One step of a property chain. An attached property is read through its owner's getter;
        /// otherwise the named public property is read by reflection, and an Index then picks an
        /// entry from the value as an IList, so Items with Index 2 gives the third item.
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
                if (prop.Index != null)
                {
                    parentObject = (parentObject as IList)[prop.Index.Value];
                }
            }
            return parentObject;
        }
    }
}
