using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.Attributes;
using ArtOfTest.WebAii.Silverlight.UI;
using Point = ArtOfTest.WebAii.Silverlight.UI.Point;
using Size = ArtOfTest.WebAii.Silverlight.UI.Size;
using Brush = ArtOfTest.WebAii.Silverlight.UI.Brush;
using RectangleF = System.Drawing.RectangleF;
using Rectangle = System.Drawing.Rectangle;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using HorizontalAlignment = ArtOfTest.WebAii.Silverlight.UI.HorizontalAlignment;
using VerticalAlignment = ArtOfTest.WebAii.Silverlight.UI.VerticalAlignment;
using Thickness = ArtOfTest.WebAii.Silverlight.UI.Thickness;
using Geometry = ArtOfTest.WebAii.Silverlight.UI.Geometry;
using Transform = ArtOfTest.WebAii.Silverlight.UI.Transform;

namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Corresponding type of the original Silverlight Framework Element. 
    /// Represents the base type for TestStudio Silverlight controls.
    /// Exposes core Silverlight automation properties.
    /// </summary>
	[DataContract]
    public class FrameworkElement : AutomationObject<FrameworkElement>, IFrameworkElement, ITargetElement
    {
        // mappings for this element
        private MappingsCollection _mappings;

        private IApplication _app;
        internal int _siblingIndex = -1;
        private VisualFindInfo _findInfo;
        private VisualWait _wait;
        private bool _isProxy;
        private UserInteraction _uix;
        private string _lastHash = String.Empty;
        private string _xamlTagName;
        private VisualFind _findObject;
        private ParsedElement _parsedElement;
        private bool? _enableValidateMouseLocation;
        private string _uid = String.Empty;
        private List<FrameworkElement> _children;
        private Dictionary<string, object> props;
        private static Dictionary<Type, string> _xamlTagLookup = new Dictionary<Type, string>();
        public static AutomationProperty ActualWidthProperty = new AutomationProperty("ActualWidth", typeof(Double));
        public static AutomationProperty ActualHeightProperty = new AutomationProperty("ActualHeight", typeof(Double));
        public static AutomationProperty WidthProperty = new AutomationProperty("Width", typeof(Double));
        public static AutomationProperty HeightProperty = new AutomationProperty("Height", typeof(Double));
        public static AutomationProperty MinWidthProperty = new AutomationProperty("MinWidth", typeof(Double));
        public static AutomationProperty MaxWidthProperty = new AutomationProperty("MaxWidth", typeof(Double));
        public static AutomationProperty MinHeightProperty = new AutomationProperty("MinHeight", typeof(Double));
        public static AutomationProperty MaxHeightProperty = new AutomationProperty("MaxHeight", typeof(Double));
        public static AutomationProperty HorizontalAlignmentProperty = new AutomationProperty("HorizontalAlignment", typeof(HorizontalAlignment));
        public static AutomationProperty VerticalAlignmentProperty = new AutomationProperty("VerticalAlignment", typeof(VerticalAlignment));
        public static AutomationProperty MarginProperty = new AutomationProperty("Margin", typeof(Thickness));
        public static AutomationProperty DesiredSizeProperty = new AutomationProperty("DesiredSize", typeof(Size));
        public static AutomationProperty RenderSizeProperty = new AutomationProperty("RenderSize", typeof(Size));
        public static AutomationProperty NameProperty = new AutomationProperty("Name", typeof(String));
        public static AutomationProperty TagProperty = new AutomationProperty("Tag", typeof(Object));
        public static AutomationProperty DataContextProperty = new AutomationProperty("DataContext", typeof(Object));
        public static AutomationProperty OpacityProperty = new AutomationProperty("Opacity", typeof(Double));
        public static AutomationProperty ClipProperty = new AutomationProperty("Clip", typeof(Geometry));
        public static AutomationProperty RenderTransformProperty = new AutomationProperty("RenderTransform", typeof(Transform));
        public static AutomationProperty OpacityMaskProperty = new AutomationProperty("OpacityMask", typeof(Brush));
        public static AutomationProperty RenderTransformOriginProperty = new AutomationProperty("RenderTransformOrigin", typeof(Point));
        public static AutomationProperty IsHitTestVisibleProperty = new AutomationProperty("IsHitTestVisible", typeof(Boolean));
        public static AutomationProperty VisibilityProperty = new AutomationProperty("Visibility", typeof(Visibility));
        private int _depth;
        //counter that indicates tag index in the array of sibilings
        private int _internalSiblingCounter;
        private IAutomationHost _host;
        private int _hashCode;
        private string _demangledTextContent;

        #region Automatinon properties that mirror SL properties
        
        /// <summary>
        /// actualWidth
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        public Double ActualWidth
        {
            get
            {
                return (double)GetProperty(ActualWidthProperty);
            }
        }
        /// <summary>
        /// actualHeight
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        public Double ActualHeight
        {
            get
            {
                return (double)GetProperty(ActualHeightProperty);
            }
        }
        /// <summary>
        /// width
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        public Double Width
        {
            get
            {
                return (double)GetProperty(WidthProperty);
            }
            set
            {
                SetProperty(WidthProperty, value);
            }
        }
        /// <summary>
        /// height
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        public Double Height
        {
            get
            {
                return (double)GetProperty(HeightProperty);
            }
            set
            {
                SetProperty(HeightProperty, value);
            }
        }
        /// <summary>
        /// minWidth
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        public Double MinWidth
        {
            get
            {
                return (double)GetProperty(MinWidthProperty);
            }
            set
            {
                SetProperty(MinWidthProperty, value);
            }
        }
        /// <summary>
        /// maxWidth
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        public Double MaxWidth
        {
            get
            {
                return (double)GetProperty(MaxWidthProperty);
            }
            set
            {
                SetProperty(MaxWidthProperty, value);
            }
        }

        /// <summary>
        /// minHeight
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        public Double MinHeight
        {
            get
            {
                return (double)GetProperty(MinHeightProperty);
            }
            set
            {
                SetProperty(MinHeightProperty, value);
            }
        }
        /// <summary>
        /// maxHeight
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        public Double MaxHeight
        {
            get
            {
                return (double)GetProperty(MaxHeightProperty);
            }
            set
            {
                SetProperty(MaxHeightProperty, value);
            }
        }

        /// <summary>
        /// horizontalAlignment
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return (HorizontalAlignment)GetProperty(HorizontalAlignmentProperty);
            }
            set
            {
                SetProperty(HorizontalAlignmentProperty, value);
            }
        }

        /// <summary>
        /// verticalAlignment
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        public VerticalAlignment VerticalAlignment
        {
            get
            {
                return (VerticalAlignment)GetProperty(VerticalAlignmentProperty);
            }
            set
            {
                SetProperty(VerticalAlignmentProperty, value);
            }
        }

        /// <summary>
        /// margin
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        public Thickness Margin
        {
            get
            {
                return (Thickness)GetProperty(MarginProperty);
            }
            set
            {
                SetProperty(MarginProperty, value);
            }
        }
        /// <summary>
        /// desiredSize
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        public Size DesiredSize
        {
            get
            {
                return (Size)GetProperty(DesiredSizeProperty);
            }
        }
        /// <summary>
        /// renderSize
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        public Size RenderSize
        {
            get
            {
                return (Size)GetProperty(RenderSizeProperty);
            }
        }

        /// <summary>
        /// name
        /// </summary>
        public String Name
        {
            get
            {
                return _parsedElement.Attributes.Get("name") ?? String.Empty;
            }
        }

        /// <summary>
        /// opacity
        /// </summary>
        [System.ComponentModel.Category("Rendering")]
        public Double Opacity
        {
            get
            {
                return (double)GetProperty(OpacityProperty);
            }
            set
            {
                SetProperty(OpacityProperty, value);
            }
        }
        /// <summary>
        /// clip
        /// </summary>
        [System.ComponentModel.Category("Rendering")]
        public Geometry Clip
        {
            get
            {
                return (Geometry)GetProperty(ClipProperty);
            }
            set
            {
                SetProperty(ClipProperty, value);
            }
        }
        /// <summary>
        /// renderTransform
        /// </summary>
        [System.ComponentModel.Category("Rendering")]
        public Transform RenderTransform
        {
            get
            {
                return (Transform)GetProperty(RenderTransformProperty);
            }
            set
            {
                SetProperty(RenderTransformProperty, value);
            }
        }
        /// <summary>
        /// opacityMask
        /// </summary>
        [System.ComponentModel.Category("Rendering")]
        public Brush OpacityMask
        {
            get
            {
                return (Brush)GetProperty(OpacityMaskProperty);
            }
            set
            {
                SetProperty(OpacityMaskProperty, value);
            }
        }
        /// <summary>
        /// renderTransformOrigin
        /// </summary>
        [System.ComponentModel.Category("Rendering")]
        public Point RenderTransformOrigin
        {
            get
            {
                return (Point)GetProperty(RenderTransformOriginProperty);
            }
            set
            {
                SetProperty(RenderTransformOriginProperty, value);
            }
        }
        /// <summary>
        /// isHitTestVisible
        /// </summary>
        public Boolean IsHitTestVisible
        {
            get
            {
                return (Boolean)GetProperty(IsHitTestVisibleProperty);
            }
            set
            {
                SetProperty(IsHitTestVisibleProperty, value);
            }
        }
        /// <summary>
        /// visibility
        /// </summary>
        public Visibility Visibility
        {
            get
            {
                return Reference.ManagedProxy.GetVisibility(this);
            }
            set
            {
                SetProperty(VisibilityProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Gets the Uid of the element
        /// </summary>
        public String Uid
        {
            get
            {
                // The first "Uid" attribute value is cached. While the cached value is empty, the
                // attribute is read again on every call.
                if (String.IsNullOrEmpty(_uid))
                {
                    string[] p = _parsedElement.Attributes.GetValues("Uid");
                    if (p != null)
                    {
                        // Only the first value is used when the attribute has several.
                        _uid = p[0];
                    }
                }
                return _uid;
            }
        }

        internal FrameworkElement(ParsedElement parsedElement, IAutomationHost host)
        {
            _parsedElement = parsedElement;
            _app = host as IApplication;
            _children = new List<FrameworkElement>();
            // User interaction and the automation reference are created only when the host is an
            // application.
            if (_app != null)
            {
                _uix = new UserInteraction(this);
                Reference = new AutomationReference(this);
            }
            _host = host;
        }

        /// <summary>
        /// A proxy constructor: the element is only described by its find info until it is located,
        /// and most members throw via EnsureNotProxy until then.
        /// </summary>
        internal FrameworkElement(VisualFindInfo findInfo)
            :this()
        {
            _findInfo = findInfo;
            _isProxy = true;
            _app = _findInfo.Find.OwnerApp;
        }

        internal FrameworkElement(VisualFindInfo findInfo, String uid)
            :this()
        {
            _findInfo = findInfo;
            _uid = uid;
            _isProxy = true;
            _app = _findInfo.Find.OwnerApp;
        }

        /// <summary>
        /// Initializes the framework element.
        /// </summary>
        public FrameworkElement() : base()
        {
            InitializeAutomationProperties();
        }

        /// <summary>
        /// Intializes automation properties based on defined members in this class.
        /// </summary>
        private void InitializeAutomationProperties()
        {
            props = new Dictionary<string, object>();

            // The fields are read from the runtime type, so a subclass's extra static
            // AutomationProperty fields become reachable by name through GetAutomationProperty and
            // SetProperty(string, object).
            FieldInfo[] finfo = this.GetType().GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);

            foreach (FieldInfo info in finfo)
            {
                if (info.FieldType == typeof(AutomationProperty))
                {
                    // Strip the "Property" suffix so the key is the plain property name, so
                    // "ActualWidthProperty" becomes "ActualWidth". FlattenHierarchy also collects
                    // public static AutomationProperty fields declared on base classes. A field in
                    // a derived type with the same stripped name would make Add throw.
                    string propName = info.Name.Substring(0, info.Name.LastIndexOf("Property"));
                    object prop = info.GetValue(this);
                    props.Add(propName, prop);
                }
            }
        }

        /// <summary>
        /// specifies mapping to classes/html
        /// </summary>
        public virtual MappingsCollection Mappings
        {
            get
            {
                if (_mappings == null)
                {
                    _mappings = new MappingsCollection();
                    InitializeMappings(_mappings);

                    // See if the user has defined the attributes necessary...
                    Manager.MergeGlobalMappings(_mappings, GetType());
                }
                return _mappings;
            }
        }

        /// <summary>
        /// Gets teh element automation id if any, otherwise returns empty string.
        /// </summary>
        public string AutomationId
        {
            get
            {
                return _parsedElement.Attributes.Get("AutomationId") ?? String.Empty;
            }
        }

        public string XamlTagBase
        {
            get
            {
                return _parsedElement.Attributes.Get("BaseType") ?? XamlTag;
            }
        }     
       
        /// <summary>
        /// Text of the first TextBlock found in this element
        /// </summary>
        public virtual String Text
        {
            get
            {
                var textBlock = XamlControlHelper.FindElementByType(this, "TextBlock");
                return (textBlock == null) ? string.Empty : textBlock.CastAs<ITextBlock>().Text;
            }
        }

        /// <summary>
        /// returns content of all text blocks in this sub tree.
        /// </summary>
        public String TextBlockContent
        {
            get
            {
                IList<ITextBlock> _txtBlocks = Find.AllByType<ITextBlock>();

                StringBuilder txt = new StringBuilder();
                // Texts are joined with single spaces, so the texts "a", "b" and "c" give "a b c".
                // If no TextBlock is found, an empty string is returned.
                if (_txtBlocks != null && _txtBlocks.Count > 0)
                {
                    txt.Append(_txtBlocks[0].Text);
                    for (int i = 1; i < _txtBlocks.Count; i++)
                    {
                        txt.Append(' ');
                        txt.Append(_txtBlocks[i].Text);
                    }
                }

                return txt.ToString();
            }
        }

        /// <summary>
        ///  Returns the literal text value if this Xaml element is of WPF literal type or if its child is of literal type.
        ///  Returns <see cref="string.Empty"/> otherwise.
        /// </summary>
        public string TextLiteralContent
        {
            get
            {
                StringBuilder result = new StringBuilder();
                if (ParsedElement.ParsingType == ParsedElementType.TextLiteral)
                {
                    // Xaml literal content is demangled.
                    if (_demangledTextContent == null)
                    {
                        // "&lt;" is decoded before "&amp;". Decoding "&amp;" first would turn
                        // "&amp;lt;" into "&lt;", which would then wrongly become "<". The result
                        // is cached, so later changes to the parsed text are not picked up by this
                        // instance.
                        _demangledTextContent = ParsedElement.ToString().Replace(@"&lt;", "<").Replace(@"&amp;", @"&");
                    }
                    return _demangledTextContent;
                }

                // Only direct children are examined, and their literal text is concatenated with
                // no separator.
                foreach (FrameworkElement child in _children)
                {
                    if (child.ParsedElement.ParsingType == ParsedElementType.TextLiteral)
                    {
                        result.Append(child.ParsedElement.ToString());
                    }
                }

                return result.ToString();
            }
        }

        /// <summary>
        /// Xaml user interaction object.
        /// </summary>
		// Xaml user interaction object 
		[System.ComponentModel.Browsable(false)]
        public virtual UserInteraction User
        {
            get { return _uix; }
        }

        /// <summary>
        /// Gets the tag name of the original Xaml element which the current Xaml element controls or represents.
        /// For example
        /// If Xaml type is <b>Silverlight.TextBox</b>, then tag name will be <b>TextBox</b>
        /// If Xaml type is <b>Wpf.TextBox</b>, then tag name will be <b>TextBox</b>
        /// </summary>
        public virtual String XamlTag
        {
            get
            {
                if (_parsedElement != null)
                {
                    return _parsedElement.TagName;
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Wait functions are used to wait for certain characteristics of a  Xaml element as needed.
        /// Any find expression can be used with these functions.
        /// </summary>
		// Wait functions are used to wait for certain characteristics of a  Xaml element as needed.
        // Any find expression can be used with these functions.
        [System.ComponentModel.Browsable(false)]
        public VisualWait Wait
        {
            get 
            {
                if (_wait == null)
                {
                    _wait = new VisualWait(this);
                }
                return _wait;
            }
        }

        /// <summary>
        /// Find operations that are very useful to find other parts of the page.
        /// </summary>
		// Find operations that are very useful to find other parts of the page.
        [System.ComponentModel.Browsable(false)]
        public VisualFind Find
        {
            get
            {
                EnsureNotProxy();
                
                if (_findObject == null)
                {
                    _findObject = new VisualFind(this, _app);
                }
                return _findObject;
            }
        }

        /// <summary>
        /// Gets the IApplication object through which this Framework Element was found 
        /// and on which it acts.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public IApplication Application
        {
            get 
            {
                return _app;
            }
        }

        /// <summary>
        /// Gets the index of this element amongst the list of all generated tags wrt this rendered
        /// application's DOM. This index maybe used to
        /// find parents, parents-siblings and other elements in relative proximity
        /// without having to iterate through the DOM.
        /// </summary>
        public int AbsoluteTagIndex
        {
            get
            {
                return _parsedElement.AbsoluteTagIndex;
            }
        }

        /// <summary>
        /// Gets the index of this element amongst list of all generated tags
        /// with the same tag name by jsut tag name. This means an absolute tag index 
        /// for all tag names (similar to the behavior of AbsoluteTagIndex) for
        /// every tag by the same name.
        /// This index maybe used to
        /// find parents, parents-siblings and other elements in relative proximity
        /// without having to iterate through the DOM.
        /// </summary>
        public int TagNameIndex
        {
            get
            {
                return _parsedElement.TagNameIndex;
            }
        }

        /// <summary>
        /// Gets the index of this element amonst the collection of all elements
        /// with the same tag that are siblings (share the same parent).
        /// </summary>
        public int AbsoluteSiblingTagIndex
        {
            get
            {
                return _siblingIndex;
            }
        }

        /// <summary>
        /// Need this to be internal because proxy as well as original element objects can be
        /// passed to UIAutomationHelperBase's ByWebElement method.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        internal VisualFindInfo FindInfo
        {
            get
            {
                return _findInfo;
            }
            set
            {
                _findInfo = value;
            } 
        }

        /// <summary>
        /// Gets a flag indicating whether this Xaml element is a proxy or not.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        internal bool IsProxy
        {
            get
            {
                return _isProxy;
            }
        }

        /// <summary>
        /// Gets a flag indicating if a ValidateMouseLocationTimeout=true flag should 
        /// be passed automatically to every UserInteraction function that 
        /// causes mouse-interaction automatically.
        /// </summary>
        public bool EnableValidateMouseLocation
        {
            get
            {
                // Unless set on this element, the application-wide setting is used.
                if (!_enableValidateMouseLocation.HasValue)
                {
                    return this.Application.EnableValidateMouseLocation;
                }
                else
                {
                    return _enableValidateMouseLocation.Value;
                }
            }
            set
            {
                _enableValidateMouseLocation = value;
            }
        }

        /// <summary>
        /// Gets a unique identifier (name, value) which can be used 
        /// to find this element from a parent search root for once.
        /// </summary>
        /// <param name="name">The name of the attribute used for locating</param>
        /// <param name="value">The value to look for of the attribute of locating element</param>
        public bool GetIdentifier(out string name, out string value)
        {
            // Init them
            name = String.Empty;
            value = String.Empty;

            String automId;
            automId = AutomationId;
            // An automation id takes priority. The name is used only when there is no automation
            // id. Returns false when neither is set, and both outs are then empty.
            if (!String.IsNullOrEmpty(automId))
            {
                name = "automationid";
                value = automId;
            }
            else
            {
                String txt;
                txt = Name;
                if (!String.IsNullOrEmpty(txt))
                {
                    name = "name";
                    value = txt;
                }
            }

            return !String.IsNullOrEmpty(name);
        }

        /// <summary>
        /// Determines if the current instance is child element of the specified element.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public bool IsChild(FrameworkElement element)
        {
            // An element is not considered a child of itself.
            if (element.AbsoluteTagIndex == this.AbsoluteTagIndex)
                return false;

            // Walks the whole ancestor chain from the given element, so grandchildren and deeper
            // descendants count as children.
            FrameworkElement p = element.Parent();
            while (p != null)
            {
                if (p.AbsoluteTagIndex == this.AbsoluteTagIndex)
                    return true;

                p = p.Parent();
            }
            return false;
        }

        /// <summary>
        /// Gets the index of the child within all the other non-direct children
        /// of this type.
        /// </summary>
        /// <param name="child"></param>
        /// <returns></returns>
        public int GetChildTagIndex(FrameworkElement child)
        {
            // Returns -1 when the element is not a descendant, or when no element of its type is
            // found under this one.
            if (this.IsChild(child))
            {
                FrameworkElement parChild = this.Find.ByType(child.XamlTag);
                if (parChild != null)
                {
                    if (child.AbsoluteTagIndex == parChild.AbsoluteTagIndex)
                        return 0;
                    else
                        return child.TagNameIndex - parChild.TagNameIndex;
                }
            }
            return -1;
        }

        /// <summary>
        /// Gets the 'tooltip' text of this Xaml element.
        /// </summary>
        public virtual String ToolTipText
        {
            get { return Application.GetToolTipText(this); }
        }

        /// <summary>
        /// Gets a value indicating if this Xaml element is visible or not.
        /// If this value is false, the element will still be treated as not-visible
        /// but will not throw any exceptions during interactions. (not recommended)
        /// </summary>
        public virtual Visibility ComputedVisibility
        {
            get 
            {
                // A proxy has not been located yet, so it is reported as collapsed.
                if (IsProxy)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return this.Visibility;
                }
            }
        }

        internal static bool HasKnownTypes
        {
            get
            {
                return _xamlTagLookup != null;
            }
        }

        /// <summary>
        /// Determines if the object is visible. An object could still be visible
        /// but not actually drawn to the screen due to scroll offset.
        /// </summary>
        public virtual bool IsVisible
        {
            get { return this.Visibility == Visibility.Visible; }
        }

        /// <summary>
        /// This method will be called by the framework when it receives an 
        /// element for which it does not have a class registered. You can 
        /// override this element to define the behavior of your element or its 
        /// derived children.
        /// </summary>
        public virtual void InitializeMappings(MappingsCollection mappings)
        {
            // Do Nothing by default.
        }

        /// <summary>
        ///  Returns an instance of XamlControl which can be used programatically 
        ///  to convert this instance to the most specific subtype
        /// </summary>
        /// <typeparam name="T">The instance to convert to. Checks to make sure the 
        /// types are valid.</typeparam>
        /// <returns>An instance of the specified type. It requires that the type
        /// specified, eg. Button matches the rendered output. eg. &lt;input type="button"...
        /// If not, then this method throws an exception. Use AsMostSpecificSubtype if you don't know
        /// the type in advance.</returns>
        public T As<T>() where T : FrameworkElement
        {
            // A proxy has no parsed tag to validate against, so it goes through CastAs instead.
            if (this.IsProxy)
            {
                return CastAs<T>();
            }
            // The check passes when the type's registered tag matches this tag, ignoring case, or
            // when this element's base tag resolves to the same type. Otherwise the
            // ArgumentException below is thrown.
            if (this.ValidateType(typeof(T), this.XamlTag))
            {
                T ret = Activator.CreateInstance<T>();
                ret.AssignReference(this.Reference);
                ret.SetXamlTag(this.XamlTag);
                ret.FindInfo = FindInfo;

                //Use the reference to this object
                return ret;
            }

            throw new ArgumentException(String.Format("The control type '{0}' does not match the xaml tag '{1}'",
                        typeof(T).ToString(), this.XamlTag));
        }

        /// <summary>
        /// Returns an instance of XamlControl which can be used programatically 
        /// to interface with the framework element. Use it ONLY when you are unsure about 
        /// the type of the object you are gettin (i.e.- if your Record loop has valuable
        /// XamlControl Controls at the page. and you want to record against the framework, 
        /// using this method, the compiler will take your code to the most specific subtype
        /// you've recorded on. Or if the element passed in is only a framework class.)
        /// </summary>
        /// <returns>XamlControl programtic interface</returns>
        public T CastAs<T>() where T : IFrameworkElement
        {
            // Interfaces cannot be instantiated, so the concrete registered type implementing the
            // interface is created instead.
            if (typeof(T).IsInterface)
            {
                // If this is an interface, we need to find the instance of the interface using the
                // xaml type mapping.
                IFrameworkElement instance = AsMostSpecificSubtype(typeof(T));
                // This only works if the type of fe implements T. Otherwise this is invalid.
                if (typeof(T).IsAssignableFrom(instance.GetType()))
                {
                    return (T)instance;
                }
                else
                {
                    throw new ArgumentException(
                        String.Format("Unable to determine the type of '{0}' element. Check the log for details.",
                        ((FrameworkElement)instance).XamlTag));
                }
            }

            //Create a new instance of the t
            T fe = Activator.CreateInstance<T>();

            // A proxy has no reference yet, so it only carries over the proxy flag, the Uid and
            // the find info. A non-proxy shares this element's reference.
            if (IsProxy)
            {
                fe.SetProxy(true);
                fe.SetUid(_uid);
            }
            else // Take on the object state from this instance
            {
                fe.AssignReference(Reference);
                fe.SetXamlTag(this.XamlTag);
            }
            fe.SetFindInfo(FindInfo);

            return fe;
        }
        
        public void SetProxy(bool isProxy)
        {
            this._isProxy = isProxy;
        }

        public void SetUid(String uid)
        {
            this._uid = uid;
        }

        public void SetFindInfo(VisualFindInfo findInfo)
        {
            this.FindInfo = findInfo;
        }

        public void SetXamlTag(string tag)
        {
            this._xamlTagName = tag;
        }

        /// <summary>
        /// Overrides base element for performance reasons to avoid refetching some properties from the proxy.
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            //Have to refresh this.. will contain stale info..
            this._parsedElement = reference.Element.ParsedElement;

            //The rest for performance --> so we dont evaluate every time....
            _app = reference.ManagedProxy.Application;
            _uix = reference.Element.User;
            
            // A copy is taken, so later changes to the reference element's list are not seen here.
            _children = new List<FrameworkElement>(reference.Element.Children);
            _parent = reference.Element.Parent();
            _depth = reference.Element.Depth;
            this._lastHash = this._app.VisualTree.LastHash;
            this._siblingIndex = reference.Element._siblingIndex;
            this._isProxy = reference.Element._isProxy;
            // Recompute hashcode for performance
            _hashCode = 0;
            
            // reinitialize the property collection. This is required so we have new propertyvalues being read 
            // from server and not return stale values.
            InitializeAutomationProperties();
        }

        /// <summary>
        /// Performs repeated key presses to the Xaml element
        /// </summary>
        /// <param name="key">The key to press</param>
        /// <param name="holdFor">The amount of time to hold the key pressed, before releasing. 
        /// (This will cause an initial delay before the repeat stroke is fired)</param>
        /// <param name="delayBetweenRepetitions">The delay between repetitions of the key press.</param>
        /// <param name="repeatCount">How many times the key is pressed down and then up.</param>
        public void KeyPress(System.Windows.Forms.Keys key, int holdFor, int delayBetweenRepetitions, int repeatCount)
        {
            // A repeatCount of zero or less sends nothing. The delay is only applied between
            // presses, so 3 presses give 2 sleeps.
            for (int i = 0; i < repeatCount; i++)
            {
                this.User.KeyPress(key, holdFor);
                if ((i+1) < repeatCount)
                {
                    System.Threading.Thread.Sleep(delayBetweenRepetitions);
                }
            }
        }



        /// <summary>
        /// Returns an instance of XamlControl which can be used programatically to the most specific subtype.
        /// This will be XamlTestControl in an element cannot be matched as XamlControl type.
        /// Use it ONLY when you are unsure about the type of the object you are getting
        /// (i.e.- if your Record loop has valuable
        /// XamlControl Controls at the page. and you want to record against the framework, 
        /// using this method, the compiler will take your code to the most specific subtype
        /// you've recorded on. Or if the element passed in is only a framework class.)
        /// </summary>
        /// <returns>XamlControl programtic interface</returns>
        internal IFrameworkElement AsMostSpecificSubtype()
        {
            return this.AsMostSpecificSubtype(null);
        }

        /// <summary>
        /// Returns an instance of XamlControl which can be used programatically to the most specific subtype.
        /// This will be XamlTestControl in an element cannot be matched as XamlControl type.
        /// Use it ONLY when you are unsure about the type of the object you are getting
        /// (i.e.- if your Record loop has valuable
        /// XamlControl Controls at the page. and you want to record against the framework, 
        /// using this method, the compiler will take your code to the most specific subtype
        /// you've recorded on. Or if the element passed in is only a framework class.)
        /// </summary>
        /// <returns>XamlControl programtic interface</returns>
        internal IFrameworkElement AsMostSpecificSubtype(Type interfaceType)
        {
            // With neither a requested interface nor a tag there is nothing to map, so this
            // instance itself is returned.
            if ((interfaceType == null) && (String.IsNullOrEmpty(XamlTagBase))) // If there's no tag name, and no given type, just return this.
            {
                return this;
            }

            Type type = null;
            FrameworkElement fe = null;
            if (interfaceType != null)
            {
                type = GetControlTypeFromInterface(interfaceType);
            }
            else
            {
                type = GetTypeFromTagName(XamlTagBase);
            }

            // When no type is resolved, the method returns null rather than this instance.
            if (type != null)
            {
                fe = (FrameworkElement)Activator.CreateInstance(type);
                fe.AssignReference(this.Reference);
                fe.SetXamlTag(XamlTag);
                fe.FindInfo = FindInfo;
            }

            return fe;
        }

        /// <summary>
        /// Gets the exact bounding rectangle of this Xaml element. X and Y are co-ordinates based on Design region.
        /// </summary>
        /// <returns>RectangleF structure specifying the exact bounding rectangle of this Xaml element</returns>
        public RectangleF GetRectangle()
        {
            EnsureNotProxy();
            return (RectangleF)Reference.ManagedProxy.GetRectangle(this);
        }


        /// <summary>
        /// Gets the exact bounding rectangle of this Xaml element. X and Y are co-ordinates based on Design region.
        /// </summary>
        /// <param name="maxUiBlockingTime">A leeway for trying to get the up-to-date rectangle, since determining
        /// the rectangle requires an eval of the DOM to ensure most up-to-date values.</param>
        /// <returns>RectangleF structure specifying the exact bounding rectangle of this Xaml element</returns>
        internal RectangleF GetRectangle(int maxUiBlockingTime)
        {
            EnsureNotProxy();
            return (RectangleF)Reference.ManagedProxy.GetRectangle(this, maxUiBlockingTime);
        }

        /// <summary>
        /// Gets the exact bounding rectangle of this Xaml element relative to the given XamlElement. 
        /// X and Y are co-ordinates based on Design region.
        /// </summary>
        /// <returns>RectangleF structure specifying the exact bounding rectangle of this Xaml element</returns>
        public RectangleF GetRectangle(FrameworkElement relativeTo)
        {
            EnsureNotProxy();
            return (RectangleF)Reference.ManagedProxy.GetRectangle(this, relativeTo);
        }

        /// <summary>
        /// Gets the exact bounding rectangle of this Xaml element. X and Y are co-ordinates based on Design region.
        /// </summary>
        /// <returns>Rectangle structure specifying the exact bounding rectangle of this Xaml element</returns>
        public Rectangle GetIntRectangle()
        {
            return Rectangle.Round(this.GetRectangle());
        }

        /// <summary>
        /// Determines if this border element is on the screen for any portion that is intersecting the current 
        /// content.
        /// </summary>
        /// <returns></returns>
        public virtual bool IsHitTest()
        {
            return IsHitTest(null, true);
        }

        /// <summary>
        /// Determines if this border element is on the screen for any portion that is intersecting the current 
        /// content.
        /// </summary>
        /// <returns></returns>
        public virtual bool IsHitTest(bool allowPartialVisibiltiy)
        {
            return IsHitTest(null, allowPartialVisibiltiy);
        }

        /// <summary>
        /// Determines if this border element is on the screen for any portion that is intersecting the current 
        /// content.
        /// </summary>
        /// <returns></returns>
        public virtual bool IsHitTest(FrameworkElement relativeParent, bool allowPartialVisibiltiy)
        {
            // Starts as visible. Exceptions are only reported, so a failure while measuring leaves
            // the result true.
            bool retVal = true;

            try
            {
                Rectangle rect = GetScreenRectangle();
                Rectangle relativeRect;

                if (relativeParent == null)
                {
                    // Screen rectangle should exclude the zoomed portion of the browser OUTSIDE, because it contains
                    // the page content... Therefore it should be GetContentWindowScreenSize or Content.
                    relativeRect = this.Application.ContentWindow.Rectangle;
                }
                else
                {
                    relativeRect = relativeParent.GetScreenRectangle();
                }

                // See if the top is visible
                if (rect.Top > relativeRect.Top && rect.Top > (relativeRect.Top + relativeRect.Height))
                {
                    retVal = false;
                }

                // See if the left is visible
                if (rect.Left > relativeRect.Left && rect.Left > (relativeRect.Left + relativeRect.Width))
                {
                    retVal = false;
                }

                if (!allowPartialVisibiltiy)
                {
                    // Verify that the full object is visible, and if not either a hit test is not 
                    // actually done or something less than 100% is visible...
                    System.Drawing.Point EndPt = new System.Drawing.Point((rect.X + rect.Width), (rect.Y + rect.Height));
                    System.Drawing.Point RelParEndPt = new System.Drawing.Point((relativeRect.X + relativeRect.Width),
                        (relativeRect.Y + relativeRect.Height));

                    if (EndPt.X > RelParEndPt.X || EndPt.Y > RelParEndPt.Y)
                    {
                        retVal = false;
                    }
                }
            }
            catch (Exception Ex)
            {
                TraceInfo.Execution.ReportException(Ex);
            }

            return retVal;
        }

        /// <summary>
        /// Highlight the xaml element on the screen with a box. Use this
        /// as a helper for debugging.
        /// </summary>
        public void Highlight()
        {
            EnsureNotProxy();
            Reference.ManagedProxy.Highlight(this, false);
        }

        /// <summary>
        /// Highlight the xaml element on the screen with a box. Use this
        /// as a helper for debugging.
        /// </summary>
        /// <param name="clear">If true, clears any active red rectangles on the Xaml page</param>
        public void Highlight(bool clear)
        {
            EnsureNotProxy();
            Reference.ManagedProxy.Highlight(this, clear);
        }

        /// <summary>
        /// gets the actual Silverlight type like Border or Button.
        /// </summary>
        public override string GetRealType()
        {
            return String.Empty; ;
        }

        private FrameworkElement _parent;

        /// <summary>
        /// Gets the parent element of the current instance.
        /// </summary>
        /// <returns></returns>
        public FrameworkElement Parent() 
        {
            return _parent;
        }

        /// <summary>
        /// Gets the immediate parent of given type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T Parent<T>() where T : IFrameworkElement
        {
            Type type = typeof(T);
            if (type.IsInterface)
            {
                // expensive case
                type = GetControlTypeFromInterface(type);
            }
            // Base-type matching is on here, so a derived control whose BaseType attribute names
            // the requested tag also counts as a match.
            FrameworkElement parent = Parent(GetXamlTagNameFromType(type), true);

            return parent == null ? default(T) : parent.CastAs<T>();
        }

        /// <summary>
        /// Searches up the parent chain to find a parent with the given control type.
        /// </summary>
        /// <param name="controlType">The tagname of the control to find. For example, TextBlock.</param>
        /// <returns>Null if there's no parental element, or the parent element that matches.</returns>
        public FrameworkElement Parent(String controlType)
        {
            return Parent(controlType, false);
        }

        /// <summary>
        /// Searches up the parent chain to find a parent with the given control type.
        /// </summary>
        /// <param name="controlType">The tagname of the control to find. For example, TextBlock.</param>
        /// <param name="matchBaseType">Indicates if we matchXamlType Or just matchBaseType</param>
        /// <returns>Null if there's no parental element, or the parent element that matches.</returns>
        public FrameworkElement Parent(String controlType, bool matchBaseType)
        {
            EnsureNotProxy();
            String type = controlType;

            FrameworkElement cRet = _parent;
            // The search starts at the parent, so this element itself is never matched. Tag
            // comparison ignores case. The base tag is also tried only when matchBaseType is set.
            // Returns null when the root is passed without a match.
            while (cRet != null &&
                !(cRet.XamlTag.Equals(type, StringComparison.OrdinalIgnoreCase) ||
                 (matchBaseType && cRet.XamlTagBase.Equals(type, StringComparison.OrdinalIgnoreCase))))
            {
                cRet = cRet.Parent();
            }

            return cRet;
        }

        /// <summary>
        /// Gets a read-only list of children of this element.
        /// </summary>
        public IList<FrameworkElement> Children
        {
            get
            {
                EnsureNotProxy();
                return _children.AsReadOnly();
            }
        }

        /// <summary>
        /// Returns the next sibling element, or null if this is the 'last' element in the list of 
        /// parent's children.
        /// 
        /// Note: not to be confused with DOM specific nextElementSibling property.
        /// </summary>
        /// <returns>the next sibling element, or null if this is the 'last' element in the list of 
        /// parent's children</returns>
        public FrameworkElement GetNextSibling()
        {
            // Relies on _siblingIndex matching the position in the parent's Children list. With 3
            // children, an element at index 2 is last and gets null.
            if (this._parent != null && (this.AbsoluteSiblingTagIndex < (this._parent.Children.Count - 1)))
            {
                return this._parent.Children[this.AbsoluteSiblingTagIndex + 1];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the previous sibling element, or null if this is the 'first' element in the list of 
        /// parent's children.
        /// 
        /// Note: not to be confused with the DOM specific element sibling.
        /// </summary>
        /// <returns>the previous sibling element, or null if this is the 'first' element in the list of 
        /// parent's children.</returns>
        public FrameworkElement GetPrevSibling()
        {
            // Index 0 is the first child, so there is no previous sibling and null is returned.
            if (this._parent != null && (this.AbsoluteSiblingTagIndex > 0))
            {
                return this._parent.Children[this.AbsoluteSiblingTagIndex - 1];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets a sibling element that has the given type. (i.e. Finds the next sibling that is also a 
        /// TextBlock, etc...)
        /// </summary>
        /// <param name="controlType">The name of the tag to find, for example TextBlock.</param>
        /// <returns>Gets a sibling element that has the given type.</returns>
        public FrameworkElement NextSibling(String controlType)
        {
            EnsureNotProxy();
            String type = controlType;

            FrameworkElement cRet = this.GetNextSibling();
            // Scans forward one sibling at a time until the tag matches, ignoring case, or the end
            // is reached.
            while (cRet != null && !cRet.XamlTag.Equals(type, StringComparison.OrdinalIgnoreCase))
            {
                cRet = cRet.GetNextSibling();
            }

            return cRet;    // Might be null..
        }

        /// <summary>
        /// Gets the next sibling FrameworkElement of type T.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T NextSibling<T>() where T : FrameworkElement
        {
            var fe = NextSibling(GetXamlTagNameFromType(typeof(T)));
            return fe == null ? default(T) : fe.As<T>();
        }

        /// <summary>
        /// Gets a sibling element that has the given type. (i.e. Finds the next sibling that is also a 
        /// TextBlock, etc...)
        /// </summary>
        /// <param name="controlType">The name of the tag to find, for example TextBlock.</param>
        /// <returns>Gets a sibling element that has the given type.</returns>
        public FrameworkElement PreviousSibling(String controlType)
        {
            EnsureNotProxy();
            String type = controlType;

            FrameworkElement cRet = this.GetPrevSibling();
            while (cRet != null && !cRet.XamlTag.Equals(type, StringComparison.OrdinalIgnoreCase))
            {
                cRet = cRet.GetPrevSibling();
            }

            return cRet;    // Might be null..
        }

        /// <summary>
        /// Gets the previous sibling FrameworkElement of type T.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T PreviousSibling<T>() where T : FrameworkElement
        {
            var fe = PreviousSibling(GetXamlTagNameFromType(typeof(T)));
            return fe == null ? default(T) : fe.As<T>();
        }

        /// <summary>
        /// Gets any previous or next sibling FrameworkElement of type T.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T AnySibling<T>() where T : FrameworkElement
        {
            // A previous sibling wins over a next one when both exist.
            return this.PreviousSibling<T>() ?? this.NextSibling<T>();
        }

        /// <summary>
        /// Gets a sibling element that has the given type. (i.e. Finds the next sibling that is also a 
        /// TextBlock, etc...)
        /// </summary>
        /// <param name="controlType">The name of the tag to find, for example TextBlock.</param>
        /// <returns>Gets a sibling element that has the given type.</returns>
        public FrameworkElement AnySibling(String controlType)
        {
            return this.PreviousSibling(controlType) ?? this.NextSibling(controlType);
        }

        /// <summary>
        /// Gets the screen rectangle of the Xaml element on the client's desktop
        /// </summary>
        public Rectangle GetScreenRectangle()
        {
            return this.Application.GetScreenRectangle(this);
        }

        /// <summary>
        /// Scrolls the visible portion of this Xaml element's parents until this 
        /// element is 'ElementTopAtWindowTop' visible.
        /// </summary>
        public void ScrollToVisible()
        {
            // The managed proxy scroll runs first, and then the element is aligned with its top at
            // the window top.
            Application.ManagedProxy.ScrollToVisible(this);
            ScrollToVisible(ScrollToVisibleType.ElementTopAtWindowTop);
        }

        /// <summary>
        /// Scrolls the visible portion of this Xaml element's parents until this 
        /// element is in the specified portion of visibility.
        /// </summary>
        public void ScrollToVisible(ScrollToVisibleType scrollType)
        {
            Application.ScrollElementVisible(this, scrollType);
        }

        /// <summary>
        /// Scrolls the visible portion of this Xaml element or its closest ancestor 
        /// with scroll bar until this element is visible.
        /// </summary>
        public void EnsureClickable()
        {
            Application.EnsureElementClickable(this);
        }

        /// <summary>
        /// Gets the Xaml code for this element
        /// </summary>
        /// <returns></returns>
        public string ToXml()
        {
            EnsureNotProxy();
            return XmlGenerator.GetXml(this);
        }

        /// <summary>
        /// Refresh this framework element. A refresh will confirm
        /// that there haven't been any changes to the DOM.
        /// </summary>
        public void Refresh()
        {
            // Begin the refresh
            _app.VisualTree.Refresh();

            // Check if any dom changes caused this to be stale
            if (!(_app.VisualTree.LastHash.Equals(_lastHash, StringComparison.Ordinal)))
            {
                FrameworkElement newFe;

                // There is a find info to look for
                if (_findInfo != null)
                {
                    _findInfo.Find.SearchRoot.Refresh();
                    newFe = _findInfo.Find.ByExpression(_findInfo.Expression);
                }
                else
                {
                    // First restore any of the properties
                    Reference.EnsureReferencePath();
                    newFe = _app.VisualTree.Find.ByReference(Reference, true);
                    
                }

                // The found element's state is copied into this same instance, so existing holders
                // of this object see the refreshed data.
                AssignReference(new AutomationReference(newFe));
            }

        }

        /// <summary>
        /// Compares this instance with another object for equality.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj is FrameworkElement)
            {
                FrameworkElement otherFe = (FrameworkElement)obj;
                if (this.Reference != null && otherFe.Reference != null)
                {
                    return this.Reference.Equals(otherFe.Reference);
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            if (IsProxy)
            {
                // A proxy has no parsed element, so only the Uid it was created with can feed the
                // hash.
                return (_uid ?? String.Empty).GetHashCode();
            }
            // Zero means "not computed yet". The value is cached after the first call and reset by
            // AssignReference. If the computed hash happens to be 0, it is recomputed on every
            // call.
            if (_hashCode == 0)
            {
                if (_parsedElement.ParsingType == ParsedElementType.TextLiteral)
                {
                    // Literal elements are generated from one instance, so the same hashcode is prepared for them to avoid 
                    // duplicates in cache.
                    _hashCode = base.GetHashCode();
                }
                else
                {
                    // Uid alone could repeat across hosts, so it is combined with the host's
                    // unique id.
                    _hashCode = Uid.GetHashCode() ^ Host.UniqueId.GetHashCode();
                }
            }
            return _hashCode;
        }

        /// <summary>
        /// Gets the collection of properties.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetProperties()
        {
            this.EnsureNotProxy();
            return this._app.ManagedProxy.GetProperties(this);
        }

        /// <summary>
        /// Gets an attached property of a given name.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyOwner"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public T GetAttachedProperty<T>(string propertyOwner, string propertyName)
        {
            return (T)GetProperty(new AutomationProperty(propertyName, typeof(T), propertyOwner));
        }
        
        /// <summary>
        /// Sets an attached property of a given name in its owner element.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyOwner"></param>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        public void SetAttachedProperty<T>(string propertyOwner, string propertyName, T value)
        {
            SetProperty(new AutomationProperty(propertyName, typeof(T), propertyOwner), value);
        }

        /// <summary>
        /// Sets the focus on the current instance.
        /// </summary>
        public void SetFocus()
        {
            InvokeMethod("Focus");
        }

        /// <summary>
        /// Ensures mouse moved to right point and no other UI elements are overlapped the pointer.
        /// </summary>
        /// <param name="point"></param>
        public void ValidateMouseLocationIfNeeded(System.Drawing.Point point)
        {
            if (this.EnableValidateMouseLocation)
            {
                this.Application.ValidateMouseLocation(point);
            }
        }

        /// <summary>
        /// full tag name in the text presentation:
        /// &gt;tag name#uid&lt;
        /// where ta name is mangled tag name
        /// </summary>
        /// <returns></returns>
        public string GetStringPresentation()
        {
            if (ParsedElement == null)
            {
                return String.Empty;
            }

            string tag = ParsedElement.TagName;

            // Only WPF elements get the "#uid" suffix. Other technologies keep the bare tag name.
            if (TechnologyType != TechnologyType.Wpf)
            {
                // for backward compatibility
                return tag;
            }

            if (ParsedElement.Attributes == null || ParsedElement.Attributes.Keys.Count == 0)
            {
                // for backward compatibility
                return tag;
            }
            string uid = ParsedElement.Attributes["Uid"];
            if (!String.IsNullOrEmpty(uid))
            {
                // For example, tag "Button" with Uid "ok" gives "Button#ok".
                return tag + '#' + uid;
            }

            return tag;
        }

        /// <summary>
        /// We can't proxy a null framework element
        /// </summary>
        /// <returns></returns>
        public override object ToRealObject()
        {
            return null;
        }
        
        /// <summary>
        /// We don't need this member since we won't get a framework element serialized
        /// from the engine.
        /// </summary>
        /// <param name="o"></param>
        public override void FromRealObject(object o)
        {
            // We don't need this member since we won't get a framework element serialized
            // from the engine.
        }

        /// <summary>
        /// Checks if the given type matches the attribute found in the xaml.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="tagName"></param>
        /// <returns></returns>
        protected bool ValidateType(Type type, string tagName)
        {
            string tagNameFromType = GetTagNameFromType(type);

            if (!tagName.Equals(tagNameFromType, StringComparison.OrdinalIgnoreCase) &&
                GetTypeFromTagName(XamlTagBase) != type)
            {
                return false;
            }
            return true;
        }

        private string GetXamlTagNameFromType(Type type)
        {
            return GetTagNameFromType(type);
        }

        internal void EnsureNotProxy()
        {
            if (this._isProxy)
            {
                throw new InvalidOperationException("The element is a proxy. Make sure to Wait.ForVisible() to find it first and initialize it!");
            }
        }


        internal static Dictionary<Type, string> XamlTagLookup
        {
            get
            {
                return _xamlTagLookup;
            }
        }

        public static List<string> GetKnownControlTypes(TechnologyType techType)
        {
            switch (techType)
            {
                case TechnologyType.Silverlight:
                    InitKnownSilverlightControlTypes();
                    break;
                case TechnologyType.Wpf:
                    InitKnownWpfControlTypes();
                    break;
            }
            
            // Returns every registered tag, including those registered earlier for the other
            // technology.
            return _xamlTagLookup.Values.ToList();
        }

        /// <summary>
        /// Registers the type and corresponding xaml tag with this element.
        /// </summary>
        /// <param name="controlType"></param>
        /// <param name="xamlTagName"></param>
        public static void RegisterElement(Type controlType, string xamlTagName)
        {
            // The first registration for a type wins. Later calls with another tag are ignored.
            if (_xamlTagLookup.ContainsKey(controlType))
            {
                return;
            }
            _xamlTagLookup.Add(controlType, xamlTagName);
        }

        /// <summary>
        /// Takes a FrameworkElement type and converts it to the tag name.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        internal static string GetTagNameFromType(Type type)
        {
            try
            {
                if (_xamlTagLookup.ContainsKey(type))
                {
                    return _xamlTagLookup[type];
                }

                // Tags of unregistered concrete element types are found by creating an instance
                // and reading its XamlTag. The result is registered, so each type is instantiated
                // only once.
                if (!type.IsAbstract && typeof(FrameworkElement).IsAssignableFrom(type))
                {
                    FrameworkElement dummyInstance = (FrameworkElement)Activator.CreateInstance(type);

                    if (String.IsNullOrEmpty(dummyInstance.XamlTag))
                    {
                        // This is a custom element that has no tag. We need a dummy tag.
                        string tag = type.Name.Split('.').Last();

                        // Now add this to the lookup
                        RegisterElement(type, tag);
                        return tag;
                    }
                    // Now add this to the lookup
                    RegisterElement(type, dummyInstance.XamlTag);
                    return dummyInstance.XamlTag;
                }

                return String.Empty;
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Initializes currently known xaml element via computing all known assemblies.
        /// </summary>
        public static void InitKnownWpfControlTypes()
        {
            InitKnownXamlControlTypes(typeof(WpfTestElement));
        }

        /// <summary>
        /// Initializes currently known xaml element via computing all known assemblies.
        /// </summary>
        public static void InitKnownSilverlightControlTypes()
        {
            InitKnownXamlControlTypes(typeof(SilverlightTestElement));
        }

        public static void InitKnownXamlControlTypes(Type baseType)
        {
            foreach (Assembly assembly in ReflectionUtils.GetAssemblies())
            {
                try
                {
                    // Only assemblies marked with ContainsSilverlightTypesAttribute are scanned.
                    // Registration happens as a side effect of GetTagNameFromType.
                    if (assembly.GetCustomAttributes(typeof(ContainsSilverlightTypesAttribute), false).Length > 0)
                    {
                        // Force compute the list of xaml types registered in the assembly.
                        foreach (Type type in assembly.GetTypes())
                        {
                            if (!baseType.IsAssignableFrom(type))
                            {
                                continue;
                            }

                            GetTagNameFromType(type);
                        }
                    }
                }
                catch (FileNotFoundException)
                {
                    // skip any inexistent assembly
                }
                catch (Exception ex)
                {
                    TraceInfo.Framework.ReportException(ex, "Can't initialize some of assembly custom attributes");
                }
            }
        }

        internal static Type GetTypeFromTagName(string tagName)
        {
            return GetTypeFromTagName(tagName, null);
        }

        internal static Type GetTypeFromTagName(string tagName, Type interfaceType)
        {
            IEnumerable<Type> foundTypes = _xamlTagLookup.Keys.Where(
                type => _xamlTagLookup[type].Equals(tagName, StringComparison.OrdinalIgnoreCase));

            // Only 1 found.
            if (foundTypes.Count() == 1)
            {
                return foundTypes.First();
            }

            if (foundTypes.Count() > 1) // multiple found, as none match..
            {
                if (interfaceType != null) // The specific interface requested.
                {
                    IEnumerable<Type> specificInterfaces = foundTypes.Where(type => interfaceType.IsAssignableFrom(type));
                    if (specificInterfaces.Count() == 1) // Only one specific requested interface is determined.
                    {
                        return specificInterfaces.First();
                    }

                    TraceInfo.Framework.WriteLine("ERROR! Unable to determine the type from tag name '{0}' and interface type '{1}'.",
                        tagName, interfaceType);
                    foreach (Type type in specificInterfaces)
                    {
                        TraceInfo.Framework.WriteLine(@"Found {0}", type);
                    }
                }
                else
                {
                    TraceInfo.Framework.WriteLine("ERROR! Unable to determine the type from tag name '{0}'. There are '{1}' elements found!",
                        tagName, foundTypes.Count());
                    foreach (Type type in foundTypes)
                    {
                        TraceInfo.Framework.WriteLine(@"Found {0}", type);
                    }
                }
            }
            else if (interfaceType != null) // None found yet, but interface type was passed in.
            {
                // When no tag matches, the first registered type implementing the interface is
                // used.
                return GetControlTypeFromInterface(interfaceType);
            }

            return typeof(FrameworkElement);
        }

        /// <summary>
        /// Gets the FE type matching the given interface type.
        /// </summary>
        /// <param name="interfaceType"></param>
        /// <returns></returns>
        public static Type GetControlTypeFromInterface(Type interfaceType)
        {
            if (_xamlTagLookup != null)
            {
                // Returns the first type found in dictionary enumeration order, or
                // FrameworkElement if none implements the interface.
                foreach (Type type in _xamlTagLookup.Keys)
                {
                    if (interfaceType.IsAssignableFrom(type))
                    {
                        return type;
                    }
                }
            }

            return typeof(FrameworkElement);
        }

        /// <summary>
        /// Similar to GetControlTypeFromInterface, except that this one returns ALL matching types.
        /// </summary>
        /// <param name="interfaceType"></param>
        /// <returns></returns>
        internal static List<Type> GetTypesFromInterfaceRecursive(Type interfaceType)
        {
            List<Type> foundTypes = new List<Type>();
            if (_xamlTagLookup != null)
            {
                foreach (Type type in _xamlTagLookup.Keys)
                {
                    if (interfaceType.IsAssignableFrom(type))
                    {
                        foundTypes.Add(type);
                    }
                }
                // Every registered implementer is returned. The list may be empty.
                return foundTypes;
            }

            foundTypes.Add(typeof(FrameworkElement));

            return foundTypes;
        }

        #region ITargetElement Members

        public bool Match(IFindExpression findExpr)
        {
            return findExpr.Match(this);
        }

        public void SetDepth(int depth)
        {
            _depth = depth;
        }

        /// <summary>
        /// Sibling indexes are handed out in the order children are added, starting at 0. This
        /// keeps _siblingIndex equal to the child's position in _children, which GetNextSibling and
        /// GetPrevSibling index into directly.
        /// </summary>
        public void AddChildNode(ITargetElement child)
        {
            ((FrameworkElement)child)._siblingIndex = _internalSiblingCounter++;
            _children.Add((FrameworkElement)child);
            child.SetParent(this);
        }

        public void SetClosingTag(ITargetElement closingElement)
        {
        }

        public ITargetElement[] GetChildren()
        {
            FrameworkElement[] result = new FrameworkElement[_children.Count];
            _children.CopyTo(result, 0);
            return result;
        }

        public ITargetElement GetParent()
        {
            return _parent;
        }

        public ITargetElement GetHostParent()
        {
            return null;
        }

        public void SetParent(ITargetElement parent)
        {
            _parent = (FrameworkElement)parent;
        }

        public virtual TechnologyType TechnologyType
        {
            get 
            {
                if (this.Application != null)
                {
                    return this.Application.TechnologyType; 
                }
                else
                {
                    // Without an application, the generic Xaml technology is reported.
                    return TechnologyType.Xaml;
                }
            }
        }

        public int Depth
        {
            get
            {
                return _depth;
            }
        }

        public bool IsTestRegion
        {
            get { return false; }
        }

        public ParsedElement ParsedElement
        {
            get
            {
                return _parsedElement;
            }
        }

        public IAutomationHost Host
        {
            // Falls back to the application when no host was supplied, as in the proxy
            // constructors.
            get { return _host ?? _app; }
        }

        public int GetUniqueHashCode()
        {
            return GetHashCode();
        }

        System.Drawing.Rectangle ITargetElement.GetRectangle()
        {
            return GetScreenRectangle();
        }

        #endregion

        /// <summary>
        /// Gets the xaml element representation in the text format.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (_parsedElement != null)
            {
                return _parsedElement.ToString();
            }
            return base.ToString();
        }

        public System.Drawing.Bitmap Capture()
        {
            return this.Application.Capture(this);
        }

        public ElementImage CaptureImage()
        {
            ElementImage retVal = new ElementImage();
            using (MemoryStream ms = new MemoryStream())
            {
                // The capture is stored as PNG bytes together with the OS version of the machine
                // that took it.
                this.Application.Capture(this).Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                retVal.Image = ms.ToArray();
            }
            retVal.OsVersion = System.Environment.OSVersion.Version;
            return retVal;
        }

        public T GetProperty<T>(string name)
        {
            return (T)GetProperty(GetAutomationProperty(name));
        }

        /// <summary>
        /// Reads the property and converts the value to T (e.g. a double sent as an int).
        /// </summary>
        public T GetProperty<T>(AutomationProperty property)
        {
            object value = GetProperty(property);
            if (value is T)
            {
                return (T)value;
            }
            return (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Don't have to specifify the property type 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public object GetPropertyTypeSafe(string name)
        {
            return GetProperty(GetAutomationProperty(name));
        }

        /// <summary>
        /// Gets the automation property metadata for the given Xaml element by its corresponding name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public AutomationProperty GetAutomationProperty(string name)
        {
            // The map is built lazily in case it has not been initialized yet. Unknown names throw
            // ArgumentException.
            if (props==null)
            {
                InitializeAutomationProperties();
            }
            if (props.Keys.Contains(name))
            {
                return props[name] as AutomationProperty;
            }
            else
            {
                throw new ArgumentException(String.Format("There is no automation property collected with name '{0}'!", name));
            }
        }

        /// <summary>
        /// Sets the value of the automation property indicated by its name.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void SetProperty(string name, object value)
        {
            if (props == null)
            {
                InitializeAutomationProperties();
            }
            if (props.Keys.Contains(name))
            {
                SetProperty(props[name] as AutomationProperty, value);
            }
            else
            {
                throw new ArgumentException(String.Format("There is no automation property collected with name '{0}'!", name));
            }
        }

        internal virtual String GetFirstTextLiteralContent()
        {
            FrameworkElement textBlock = Find.AllByType("textblock").FirstOrDefault();
            if (textBlock != null)
            {
                return textBlock.TextLiteralContent;
            }
            return string.Empty;
        }
    }
}
