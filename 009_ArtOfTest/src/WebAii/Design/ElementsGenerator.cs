/*
 * Turns elements captured from HTML pages, Silverlight plugins and WPF windows into
 * ElementDescriptor objects that hold a find expression, an owner page or app node, an optional
 * frame or window and a control type. A shared find-expression generator is used for each
 * technology family, one for HTML and one for XAML, and both Silverlight and WPF use the XAML one.
 * CreateElementsForDescriptor and both CreateElementDescriptor overloads pass each element to an
 * HTML, Silverlight or WPF builder chosen by its TechnologyType. SetUserSettings must run before
 * any Silverlight descriptor is built, because that builder reads the stored settings. The rest of
 * the file supplies friendly names, naming dialogs, control-type lookup, page URL trimming and a
 * walk along an index-based backup path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using System.Drawing;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Design.IntrinsicTranslators;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using System.Windows.Forms;
using Telerik.TestStudio.BaseUI.UI;
using ArtOfTest.Common.Win32;
using System.Windows.Forms.Integration;

namespace ArtOfTest.WebAii.Design
{
    public static class ElementsGenerator
    {
        #region Fields

        #region Constants

        public const string INDEPENDENT_KEY = "$$Independent$$";

        #endregion

        #region Public Fields

        /// <summary>
        /// Maps a lowercase HTML tag name, or a "tag-inputtype" pair such as "input-text", to the
        /// control wrapper type. GetControlType falls back to HtmlControl for any key that is not
        /// listed here.
        /// </summary>
        public static Dictionary<string, Type> s_controlTypeLookup;

        #endregion

        #region Private Fields

        /// <summary>
        /// Holds one generator under Html and one under Xaml. Any other TechnologyType used as an
        /// index throws KeyNotFoundException, so Silverlight and WPF elements must be looked up
        /// under Xaml.
        /// </summary>
        private static Dictionary<TechnologyType, IFindExpressionGenerator> s_findExprGenerators;

        /// <summary>
        /// Stays null until SetUserSettings runs. CreateSLElementDescriptor reads it directly.
        /// </summary>
        private static UserSettings s_userSettings;

        #endregion

        #endregion //Fields

        #region Constructors

        static ElementsGenerator()
        {
            // The generators are created once, and the schemes set later through SetCurrentScheme
            // or the settings handler change these shared instances.
            s_findExprGenerators = new Dictionary<TechnologyType, IFindExpressionGenerator>();
            s_findExprGenerators.Add(TechnologyType.Html, new HtmlFindExpressionGenerator());
            s_findExprGenerators.Add(TechnologyType.Xaml, new XamlFindExpressionGenerator());

            s_controlTypeLookup = new Dictionary<string, System.Type>();
            s_controlTypeLookup.Add("a", typeof(HtmlAnchor));
            s_controlTypeLookup.Add("button", typeof(HtmlButton));
            s_controlTypeLookup.Add("div", typeof(HtmlDiv));
            s_controlTypeLookup.Add("form", typeof(HtmlForm));
            s_controlTypeLookup.Add("img", typeof(HtmlImage));
            s_controlTypeLookup.Add("input-button", typeof(HtmlInputButton));
            s_controlTypeLookup.Add("input-checkbox", typeof(HtmlInputCheckBox));
            s_controlTypeLookup.Add("input-file", typeof(HtmlInputFile));
            s_controlTypeLookup.Add("input-hidden", typeof(HtmlInputHidden));
            s_controlTypeLookup.Add("input-image", typeof(HtmlInputImage));
            s_controlTypeLookup.Add("input-password", typeof(HtmlInputPassword));
            s_controlTypeLookup.Add("input-radio", typeof(HtmlInputRadioButton));
            s_controlTypeLookup.Add("input-reset", typeof(HtmlInputReset));
            s_controlTypeLookup.Add("input-submit", typeof(HtmlInputSubmit));
            s_controlTypeLookup.Add("input-text", typeof(HtmlInputText));
            s_controlTypeLookup.Add("input-email", typeof(HtmlInputEmail));
            s_controlTypeLookup.Add("input-number", typeof(HtmlInputNumber));
            s_controlTypeLookup.Add("input-range", typeof(HtmlInputRange));
            s_controlTypeLookup.Add("input-search", typeof(HtmlInputSearch));
            s_controlTypeLookup.Add("input-url", typeof(HtmlInputUrl));
            s_controlTypeLookup.Add("input-tel", typeof(HtmlInputTel));
            s_controlTypeLookup.Add("option", typeof(HtmlOption));
            s_controlTypeLookup.Add("select", typeof(HtmlSelect));
            s_controlTypeLookup.Add("span", typeof(HtmlSpan));
            s_controlTypeLookup.Add("table", typeof(HtmlTable));
            s_controlTypeLookup.Add("td", typeof(HtmlTableCell));
            // Both header and data cells map to the same cell wrapper.
            s_controlTypeLookup.Add("th", typeof(HtmlTableCell));
            s_controlTypeLookup.Add("tr", typeof(HtmlTableRow));
            s_controlTypeLookup.Add("textarea", typeof(HtmlTextArea));
            s_controlTypeLookup.Add("input", typeof(HtmlInputControl));
            s_controlTypeLookup.Add("audio", typeof(HtmlAudio));
            s_controlTypeLookup.Add("video", typeof(HtmlVideo));
            s_controlTypeLookup.Add("canvas", typeof(HtmlCanvas));
            s_controlTypeLookup.Add("details", typeof(HtmlDetails));
            s_controlTypeLookup.Add("meter", typeof(HtmlMeter));
            s_controlTypeLookup.Add("progress", typeof(HtmlProgress));
            s_controlTypeLookup.Add("time", typeof(HtmlTime));
            // Every kendo-* tag gets the generic container wrapper rather than a dedicated control
            // type.
            s_controlTypeLookup.Add("kendo-numerictextbox", typeof(HtmlContainerControl));
            s_controlTypeLookup.Add("kendo-autocomplete", typeof(HtmlContainerControl));
            s_controlTypeLookup.Add("kendo-combobox", typeof(HtmlContainerControl));
            s_controlTypeLookup.Add("kendo-dialog", typeof(HtmlContainerControl));
            s_controlTypeLookup.Add("kendo-dropdownlist", typeof(HtmlContainerControl));
            s_controlTypeLookup.Add("kendo-grid", typeof(HtmlContainerControl));
            s_controlTypeLookup.Add("kendo-textbox-container", typeof(HtmlContainerControl));
            s_controlTypeLookup.Add("kendo-list", typeof(HtmlContainerControl));
            s_controlTypeLookup.Add("kendo-pager", typeof(HtmlContainerControl));
            s_controlTypeLookup.Add("kendo-pager-info", typeof(HtmlContainerControl));
            s_controlTypeLookup.Add("kendo-pager-input", typeof(HtmlContainerControl));
            s_controlTypeLookup.Add("kendo-panelbar", typeof(HtmlContainerControl));
            s_controlTypeLookup.Add("kendo-panelbar-item", typeof(HtmlContainerControl));
            s_controlTypeLookup.Add("kendo-switch", typeof(HtmlContainerControl));
            s_controlTypeLookup.Add("kendo-tabstrip", typeof(HtmlContainerControl));
            s_controlTypeLookup.Add("kendo-window", typeof(HtmlContainerControl));

        }

        #endregion // Constructors

        #region Methods

        #region Public Methods

        /// <summary>
        /// Picks the generator by the scheme's own TechnologyType, so the scheme's type must be
        /// Html or Xaml or the indexer throws. The new scheme affects every descriptor built after
        /// the call.
        /// </summary>
        public static void SetCurrentScheme(IdentificationOptionsScheme scheme)
        {
            s_findExprGenerators[scheme.TechnologyType].Scheme = scheme;
        }

        #endregion //Methods

        #region Internal Methods

        /// <summary>
        /// Each call adds another SettingsChanged subscription. The handler always reads the field,
        /// so it follows the most recently stored settings object.
        /// </summary>
        internal static void SetUserSettings(UserSettings settings)
        {
            s_userSettings = settings;
            s_userSettings.SettingsChanged += new EventHandler(s_userSettings_SettingsChanged);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the selected identification scheme into its technology's generator whenever
        /// settings change. If the selected name has no entry in the scheme dictionary, the
        /// generators keep their previous schemes.
        /// </summary>
        private static void s_userSettings_SettingsChanged(object sender, EventArgs e)
        {
            if (s_userSettings.IdentificationOptionSchemes.ContainsKey(s_userSettings.SelectedIdentificationScheme))
            {
                IdentificationOptionsScheme scheme = s_userSettings.IdentificationOptionSchemes[s_userSettings.SelectedIdentificationScheme];
                s_findExprGenerators[scheme.TechnologyType].Scheme = scheme;
            }
        }

        /// <summary>
        /// Builds one descriptor for each non-null target, keyed by the target's name. A type
        /// already stored in TargetsCustomControlTypes replaces the tag-based type. The ref
        /// location is overwritten on each iteration, so it ends as the rectangle of the last
        /// non-null target. When every target is null, location is left untouched and the
        /// dictionary is empty.
        /// </summary>
        public static Dictionary<string, ElementDescriptor> CreateElementsForDescriptor(INodeData page, AutomationDescriptor descriptor, ref Rectangle location, bool shouldGetRectangle = true)
        {
            Dictionary<string, ElementDescriptor> dict = new Dictionary<string, ElementDescriptor>();
            foreach (string n in descriptor.Targets.Keys)
            {
                ITargetElement element = descriptor.Targets[n];
                if (element != null)
                {
                    // Check if there is already a custom type defined for this element 
                    Type customType = null;
                    if (descriptor.TargetsCustomControlTypes.ContainsKey(n))
                    {
                        customType = descriptor.TargetsCustomControlTypes[n];
                    }

                    // Each target gets its own clone of the page node, so descriptors do not share
                    // one page instance.
                    ElementDescriptor ed = CreateElementDescriptor(n, (ITargetElement)element, page.Clone(), customType);

                    // The owning descriptor sees the new find-expression info before the element
                    // is added to the result.
                    descriptor.OnBeforeElementDescriptorAdded(n, element, ed.FindExpressionInfo);

                    if (shouldGetRectangle)
                    {
                        location = AutomationHostState.SafeGetRectangle(element);
                    }

                    dict.Add(n, ed);
                }
            }

            return dict;
        }

        /// <summary>
        /// Create an element descriptor for the specified element
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ElementDescriptor CreateElementDescriptor(string descriptorName, ITargetElement element, INodeData page, Type customType)
        {
            // Fills in a friendly name from the matching find-expression generator. For a
            // technology with no generator branch that name is an empty string.
            return CreateElementDescriptor(descriptorName, GenerateFriendlyName(element), element, page, customType);
        }

        /// <summary>
        /// Dispatches on TechnologyType. Silverlight and WPF expect a FrameworkElement, and WPF
        /// expects a WpfAppNode page. Every other technology is cast to Element with a PageUri
        /// page, so a mismatched element or page type throws InvalidCastException.
        /// </summary>
        public static ElementDescriptor CreateElementDescriptor(string descriptorName, string elementFriendlyName, ITargetElement element, INodeData page, Type customType)
        {
            if (element.TechnologyType == TechnologyType.SilverlightApp)
            {
                // The table of known XAML control types is filled the first time it is needed,
                // before any tag-to-type lookup runs.
                if (!FrameworkElement.HasKnownTypes)
                    FrameworkElement.InitKnownSilverlightControlTypes();

                return CreateSLElementDescriptor(descriptorName, elementFriendlyName, (FrameworkElement)element, (PageUri)page, customType);
            }
            else if (element.TechnologyType == TechnologyType.Wpf)
            {
                if (!FrameworkElement.HasKnownTypes)
                    FrameworkElement.InitKnownWpfControlTypes();

                return CreateWpfElementDescriptor(descriptorName, elementFriendlyName, (FrameworkElement)element, (WpfAppNode)page, customType);
            }
            else
            {
                return CreateHtmlElementDescriptor(descriptorName, elementFriendlyName, (Element)element, (PageUri)page, customType);
            }
        }

        public static PageUri CreatePage(string title, string path, UserSettings settings)
        {
            PageUri page = new PageUri(new System.Uri(path), title);

            // If the page path is under the record base url,
            // set the path to be relative
            if (page.Path.StartsWith(settings.RecorderBaseUrl))
            {
                // Count() here is the LINQ character count, so exactly as many leading characters
                // are removed as the base URL is long.
                string npath = page.EntireUrl.Remove(0, settings.RecorderBaseUrl.Count());

                // Check Query and Fragment
                if (!string.IsNullOrEmpty(page.Query) || !string.IsNullOrEmpty(page.Fragment))
                {
                    // Trims from the end as many characters as the Query and Fragment strings hold
                    // together, leaving only the relative path part.
                    npath = npath.Remove(npath.Count() - page.Query.Count() - page.Fragment.Count());
                }

                page.Path = npath;
                page.BaseUrl = settings.RecorderBaseUrl;
            }
            // The compare mode is applied whether or not the URL was made relative.
            page.CompareMode = settings.UrlRecordMode;
            return page;
        }

        /// <summary>
        /// Silverlight and WPF share the XAML generator. Any technology other than these two and
        /// Html yields an empty name.
        /// </summary>
        public static string GenerateFriendlyName(ITargetElement element)
        {
            switch (element.TechnologyType)
            {
                case TechnologyType.SilverlightApp:
                case TechnologyType.Wpf:
                    return s_findExprGenerators[TechnologyType.Xaml].GenerateFriendlyName(element);
                case TechnologyType.Html:
                    return s_findExprGenerators[TechnologyType.Html].GenerateFriendlyName(element);

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Walks the specified index based path from the root element.
        /// If success returns the element found. otherwise returns null
        /// </summary>        
        public static ITargetElement FindUsingBackupXPath(string path, ITargetElement root, out ITargetElement failureLocation)
        {
            // Cleared first, so any early return or caught exception leaves it null. It is set
            // only when a step finds no matching child.
            failureLocation = null;
            try
            {
                // A null root returns null without reporting a failure location.
                if (root == null)
                {
                    return null;
                }

                const string segmentSplitter = "/";
                // Empty segments are dropped, so leading, trailing or doubled slashes are ignored.
                // An empty path returns root itself.
                var segments = path.Split(new string[] { segmentSplitter }, StringSplitOptions.RemoveEmptyEntries);
                var current = root;

                // Use the children index based xpath 
                foreach (var segment in segments)
                {
                    var nodeName = "";
                    // The bracketed number is a zero-based position among same-tag siblings. For
                    // example, "div[1]" asks for the second div child.
                    var index = SplitPathSegment(segment, out nodeName);

                    // If we have a matched child continue the search On
                    var child = (ITargetElement)null;
                    var children = current.GetChildren();

                    // The index only counts children with the matching tag, so this length check
                    // skips just the case where the index reaches or passes the total child count.
                    if (children.Length > index)
                    {
                        var pos = -1;
                        // pos counts matching tags seen so far and is compared after every child.
                        // For children [div, span, div] and "div[1]", pos becomes 0 at the first
                        // div and stays 0 at the span. It becomes 1 at the third child, which is
                        // then chosen.
                        foreach (var significantChild in children)
                        {
                            if (significantChild.ParsedElement.TagName.Equals(nodeName, StringComparison.OrdinalIgnoreCase))
                            {
                                pos++;
                            }
                            if (index == pos)
                            {
                                child = significantChild;
                                break;
                            }
                        }
                    }

                    // if no child match there is no element found
                    if (child == null)
                    {
                        // Reports the deepest element reached, which is the parent whose children
                        // held no match, so a caller can see where the path broke.
                        failureLocation = current;
                        return null;
                    }

                    current = child;
                }

                return current;
            }
            catch (Exception)
            {
                // any issue, just quietly fail
                return null;
            }
        }

        /// <summary>
        /// Returns one friendly name for each element when toAdd is true. A null or empty list, or
        /// a cancelled dialog, gives toAdd false and an empty list. With prompting off, the
        /// generated names are returned without showing any UI.
        /// </summary>
        public static List<string> PromptForElementsNamesOnAdd(List<ITargetElement> elements, bool promptNameOnAddElement, out bool toAdd, Window parent = null, string ownerTag = null)
        {
            List<string> friendlyNames = new List<string>();
            if (elements == null || !elements.Any())
            {
                toAdd = false;
                return friendlyNames;
            }

            if (promptNameOnAddElement)
            {
                Control owner = null;
                if (parent != null)
                {
                    // The parent window's handle is wrapped as a WinForms control so it can own
                    // the modal dialog. Without a parent, the dialog has no owner.
                    owner = Control.FromHandle(parent.Handle);
                }

                if (elements.Count == 1)
                {
                    string friendlyName = GenerateFriendlyName(elements[0]);
                    ElementNameDialog nameDialog = new ElementNameDialog();
                    nameDialog.ElementName = friendlyName;
                    // With a single element, the user edits one suggested name, and the edited
                    // text is returned.
                    if (ModalWindow.Show(nameDialog, owner, ownerTag, null, null, false) == ModalWindowResult.Cancel)
                    {
                        toAdd = false;
                        return friendlyNames;
                    }

                    friendlyName = nameDialog.ElementName;
                    friendlyNames.Add(friendlyName);
                }
                else
                {
                    // Several elements are shown in one 400 by 300 dialog. Each row pairs the
                    // element's string presentation with its generated name, and the final names
                    // are read back from the dialog's view model.
                    elements.ForEach(x => friendlyNames.Add(GenerateFriendlyName(x)));

                    ElementsNamesDialog namesDialog = new ElementsNamesDialog();
                    for (int i = 0; i < elements.Count; i++)
                    {
                        string presentation = elements[i].GetStringPresentation();
                        namesDialog.ViewModel.ElementsNames.Add(new ElementNameViewModel(presentation, friendlyNames[i]));
                    }

                    if (ModalWindow.Show(namesDialog, owner, 400d, 300d, ownerTag, null, null, false) == ModalWindowResult.Cancel)
                    {
                        toAdd = false;
                        return new List<string>();
                    }

                    friendlyNames = namesDialog.ViewModel.ElementsNames.Select(x => x.FriendlyName).ToList();
                }
            }
            else
            {
                elements.ForEach(x => friendlyNames.Add(GenerateFriendlyName(x)));
            }

            toAdd = true;
            return friendlyNames;
        }

        /// <summary>
        /// HTML elements go through the tag lookup table. XAML-based elements resolve their tag,
        /// and when that yields only the generic FrameworkElement they retry with the base tag. An
        /// unhandled technology yields null.
        /// </summary>
        internal static Type GetTypeFromElement(ITargetElement element)
        {
            switch (element.TechnologyType)
            {
                case TechnologyType.Html:
                    Element htmlElement = (Element)element;
                    return GetControlType(htmlElement.TagName, htmlElement.InputElementType);

                case TechnologyType.SilverlightApp:
                case TechnologyType.Wpf:
                case TechnologyType.Xaml:
                    FrameworkElement fe = (FrameworkElement)element;
                    Type controlType = FrameworkElement.GetTypeFromTagName(fe.XamlTag);
                    if (controlType == typeof(FrameworkElement))
                    {
                        controlType = FrameworkElement.GetTypeFromTagName(fe.XamlTagBase);
                    }
                    return controlType;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds the lookup key, then falls back to HtmlControl. When an input type is set, both
        /// parts are lowercased, so an input whose type lowercases to "checkbox" gives
        /// "input-checkbox". When no input type is set, the tag name is used exactly as given.
        /// </summary>
        private static Type GetControlType(string tagName, InputElementType type)
        {
            string key;
            if (type == InputElementType.NotSet)
            {
                key = tagName;
            }
            else
            {
                key = tagName.ToLower() + "-" + type.ToString().ToLower();
            }

            if (s_controlTypeLookup.ContainsKey(key))
            {
                return s_controlTypeLookup[key];
            }

            return typeof(HtmlControl);
        }

        /// <summary>
        /// Splits a segment like "div[2]" into "div" and 2. A segment without "[" throws
        /// IndexOutOfRangeException, and non-numeric text throws from Convert.ToInt32, so the
        /// caller's catch must cover both.
        /// </summary>
        private static int SplitPathSegment(string segment, out string nodeName)
        {
            var pair = segment.Split('[');
            nodeName = pair[0];
            return Convert.ToInt32(pair[1].TrimEnd(']')); ;
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// A custom control type passed in wins over the tag-based type. The region id from
        /// BuildFindExpressionInternal is always empty, so these descriptors carry no region.
        /// </summary>
        private static ElementDescriptor CreateHtmlElementDescriptor(string descriptorName, string elementFriendlyName, Element element, PageUri ownerPage, Type controlType)
        {
            string regionId;
            // Calculate Find Expression
            IFindExpression findExpression = BuildFindExpressionInternal(element, out regionId);

            // Create ElementDescriptor
            ElementDescriptor ed = CreateFromValues(descriptorName, elementFriendlyName, findExpression, ownerPage, element.OwnerBrowser.FrameInfo, regionId, controlType != null ?
                controlType : GetControlType(element.TagName, element.InputElementType));
            // Also stores an XPath-style path to the element as a backup search clause beside the
            // main find expression.
            ed.FindExpressionInfo.BackupSearchClause = HtmlFindClause.GenerateXPath(element);
            TraceInfo.Recording.WriteLine("Generated Html FindExpr : {0} ", findExpression.StringRepresentation);
            return ed;
        }

        /// <summary>
        /// Describes a Silverlight element as a two-step chain: an HTML find expression that
        /// locates the plugin on the page, followed by a XAML expression inside it. The controlType
        /// argument is replaced by the type resolved from the element's XAML tag.
        /// </summary>
        private static ElementDescriptor CreateSLElementDescriptor(string descriptorName, string elementFriendlyName, FrameworkElement fe, PageUri ownerPage, Type controlType)
        {
            string regionId;
            SilverlightApp app = (SilverlightApp)fe.Application;

            Element parent;
            // The legacy setting starts the HTML search from the host element, while the default
            // starts from the plugin element itself.
            if (s_userSettings.UseLegacySilverlightFindLogic)
                parent = app.Host.BaseElement;
            else
                parent = app.Plugin.BaseElement;

            // The frame comes from the browser that owns the HTML parent, so a plugin inside a
            // frame keeps its frame context.
            FrameInfo frame = parent.OwnerBrowser.FrameInfo;


            Frame frameNode = null;

            if (frame != null)
            {
                frameNode = new Frame(frame);
            }

            // Calculate Find Expression
            IFindExpression feExpr = BuildFindExpressionInternal(parent, out regionId);

            if (s_userSettings.UseLegacySilverlightFindLogic)
            {
                // In legacy mode the chain continues from the host to its child object tag, which
                // reaches the plugin.
                feExpr.AppendChain((IFindExpression)new HtmlFindExpression("tagname=object"));
            }


            IFindExpression xaml = s_findExprGenerators[TechnologyType.Xaml].BuildFindExpression(fe);

            // The Html step comes first, then the SilverlightApp step, which matches the order in
            // which the element is reached.
            FindExpressionElement element = new FindExpressionElement(
                new List<KeyValuePair<TechnologyType, IFindExpression>>()
                {
                    new KeyValuePair<TechnologyType,IFindExpression>(TechnologyType.Html, feExpr),
                    new KeyValuePair<TechnologyType,IFindExpression>(TechnologyType.SilverlightApp, xaml)
                },
                elementFriendlyName,
                TechnologyType.SilverlightApp, 5);

            element.BackupSearchClause = HtmlFindClause.GenerateXPath(fe);

            // Tries the concrete XAML tag first, then the base tag when only the generic
            // FrameworkElement type matched.
            controlType = FrameworkElement.GetTypeFromTagName(fe.XamlTag);

            if (controlType == typeof(FrameworkElement))
            {
                controlType = FrameworkElement.GetTypeFromTagName(fe.XamlTagBase);
            }

            // Create ElementDescriptor
            TraceInfo.Recording.WriteLine("Creating new Silverlight ElementDescriptor for {0} {1}", controlType == null ? "<unknown type>" : controlType.Name, descriptorName);
            TraceInfo.Recording.WriteLine("Generated Sl FindExpr : {0} ", xaml.StringRepresentation);

            return new ElementDescriptor(descriptorName, ownerPage, frameNode, element, controlType);
        }

        /// <summary>
        /// Builds a single-step XAML find expression, because a WPF element has no HTML host. The
        /// owner is the app node plus a window node named from the application window's caption.
        /// The controlType argument is replaced by the type resolved from the XAML tag, as in the
        /// Silverlight builder.
        /// </summary>
        private static ElementDescriptor CreateWpfElementDescriptor(string descriptorName, string elementFriendlyName, FrameworkElement fe, WpfAppNode appNode, Type controlType)
        {

            IFindExpression xaml = s_findExprGenerators[TechnologyType.Xaml].BuildFindExpression(fe);

            FindExpressionElement element = new FindExpressionElement(
                new List<KeyValuePair<TechnologyType, IFindExpression>>()
                {
                    new KeyValuePair<TechnologyType,IFindExpression>(TechnologyType.Wpf, xaml),
                },
                elementFriendlyName,
                TechnologyType.Wpf, 5);

            element.BackupSearchClause = HtmlFindClause.GenerateXPath(fe);

            controlType = FrameworkElement.GetTypeFromTagName(fe.XamlTag);

            if (controlType == typeof(FrameworkElement))
            {
                controlType = FrameworkElement.GetTypeFromTagName(fe.XamlTagBase);
            }

            WpfWindowNode windowNode = new WpfWindowNode(((IAnnotationHost)fe.Application).Window.Caption);

            TraceInfo.Recording.WriteLine("Creating new WPF ElementDescriptor for {0} {1}", controlType == null ? "<unknown type>" : controlType.Name, descriptorName);
            TraceInfo.Recording.WriteLine("Generated WPF FindExpr : {0} ", xaml.StringRepresentation);

            return new ElementDescriptor(descriptorName, appNode, windowNode, element, controlType);
        }

        /// <summary>
        /// Always sets regionId to an empty string, so every descriptor built through it has a null
        /// region.
        /// </summary>
        private static IFindExpression BuildFindExpressionInternal(Element e, out string regionId)
        {
            regionId = string.Empty;

            return s_findExprGenerators[TechnologyType.Html].BuildFindExpression(e);
        }

        /// <summary>
        /// Wraps an HTML find expression into a descriptor. The frame is copied only when one is
        /// present, and a region is made only from a non-empty id.
        /// </summary>
        private static ElementDescriptor CreateFromValues(string name, string initFriendlyName, IFindExpression expr, PageUri pageUri, FrameInfo frame, string regionId, Type controlType)
        {
            FindExpressionElement element = new HtmlFindExpressionElement(expr, initFriendlyName);

            Frame foundframe = null;
            if (frame != null)
            {
                // UseQuery is set on a clone, so the FrameInfo that was passed in is not the
                // object changed.
                FrameInfo newFrame = (FrameInfo)frame.Clone();
                newFrame.UseQuery = false;
                foundframe = new Frame(newFrame);
            }

            ProjectModel.Region foundRegion = string.IsNullOrEmpty(regionId) ? null : new ProjectModel.Region(regionId);

            return new ElementDescriptor(name, pageUri, foundframe, foundRegion, element, controlType, string.Empty);
        }

        #endregion

        #endregion // Methods

    }
}
