/*
 * Edits the FindParam of a recorded element inside a designer document dialog. Bind stores the
 * node and its element descriptor, makes a working copy of the param through an XML round trip and
 * fills the controls from it. When a DOM is loaded, Bind runs ValidateParam against the selected
 * DOM; that search shows pass or fail details, highlights the match and, through
 * PopulateAttributes, marks each chosen attribute as valid or in error. UpdateFindParam copies the
 * controls back into the working copy, so the FindParam getter and user-started validations read
 * what is on screen. On OK, OnPrePrompt revalidates and writes the copy to one or more element
 * descriptors. OnPostPrompt then refreshes the explorer or restores the descriptor's earlier
 * param, and unhooks the recorder's DocumentCompleted handler.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Attributes;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for FindParamPresenter.xaml
    /// </summary>
    internal partial class FindParamPresenter : UserControl, DocumentUIHost.IDesignerDocumentUI
    {
        #region Fields
        /// <summary>
        /// Ends with a colon because Bind inserts the page URL link right after the first inline of
        /// the notice text.
        /// </summary>
        const string DOM_NOT_LIVE = "The validation of this element is not targeting the page this element was recorded against. If you wish to validate against the live page, please load the page in the 'Recorder' before attempting to edit this element or click the following link: ";
        const string DOM_NOT_AVAILABLE = "No DOM state was loaded for this element. Validation is disabled.";
        /// <summary>
        /// Working copy that edits go into; Bind builds it from the element's param, so edits stay
        /// out of element.FindParam until OK writes the copy out.
        /// </summary>
        FindParam _setFindParam = null;
        /// <summary>
        /// The descriptor's param as it was at Bind. Reset and any close other than OK restore it,
        /// because a Recorder validation assigns the working copy to the descriptor.
        /// </summary>
        FindParam _oldNodeDescriptorFindParam = null;
        ElementDescriptor _nodeElementDescriptor = null;
        DomVisualizer _dom = null;
        /// <summary>
        /// Result of the last full search; null when it failed or threw.
        /// </summary>
        Element _foundElement = null;
        /// <summary>
        /// Result of the search with attributes stripped, so the attribute list can still come from
        /// the page when the attribute checks make the full search fail.
        /// </summary>
        Element _foundElementNoAttributes = null;
        /// <summary>
        /// Key into _dom. The value "Recorder", matched case-insensitively, switches validation to
        /// the designer browser search.
        /// </summary>
        string _targetDom = null;
        /// <summary>
        /// Kept so Reset can rebind from the unedited element.
        /// </summary>
        FindParamElement _originalParam = null;
        /// <summary>
        /// Also becomes true once the notice link is clicked, before the page has loaded.
        /// </summary>
        bool _isLive = false;
        bool _noDOM = false;
        /// <summary>
        /// Set by ValidateParam; OnPrePrompt uses it to warn before saving, and NavigateAndValidate
        /// uses it to decide whether to hide the notice.
        /// </summary>
        bool _inError = false;
        ElementNode _node;
        string _url;
        DocumentUIHost.HostDocumentActionType _action;
        #endregion Fields

        #region ctor
        /// <summary>
        /// Constructor.
        /// </summary>
        public FindParamPresenter()
        {
            this.InitializeComponent();

            // The combos hold enum names, which the handlers turn back into values with
            // Enum.Parse. NodeIndexPath is left out of the method list, so it can't be picked
            // here.
            string[] methodTypes = Enum.GetNames(typeof(FindType));
            foreach (string method in methodTypes)
            {
                if (method != "NodeIndexPath")
                {
                    xMethodType.Items.Add(method);
                }
            }

            string[] contentTypes = Enum.GetNames(typeof(FindContentType));
            foreach (string ct in contentTypes)
            {
                xContentType.Items.Add(ct);
            }

            string[] contentCompareTypes = Enum.GetNames(typeof(ContentCompareType));
            foreach (string cct in contentCompareTypes)
            {
                xContentCompareType.Items.Add(cct);
            }

            // The content and method handlers only write into _setFindParam after Bind has created
            // it; until then they do nothing to the param.
            xAvailableDoms.SelectionChanged += new SelectionChangedEventHandler(xAvailableDoms_SelectionChanged);
            xMethodType.SelectionChanged += new SelectionChangedEventHandler(xMethodType_SelectionChanged);
            xContentType.SelectionChanged += new SelectionChangedEventHandler(xContentType_SelectionChanged);
            xValidate.MouseDown += new MouseButtonEventHandler(xValidate_MouseDown);
            xReset.MouseDown += new MouseButtonEventHandler(xReset_MouseDown);
            xAdditionAttributeChecks.Click += new RoutedEventHandler(xAdditionAttributeChecks_Click);

            btnHelp.SetHelp("FindParam");
        }        
        #endregion ctor

        #region UI events
        //
        //-- Revert changes to the param --//
        //
        void xReset_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Put back the descriptor param captured at Bind, then rebind from the untouched
            // original element so the working copy is recopied from its XML.
            _nodeElementDescriptor.FindInfo.FindParam = _oldNodeDescriptorFindParam;
            Bind(_originalParam, _dom, _isLive);
        }

        //
        //-- Update the currently set find param content type --//
        //
        void xContentType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Null before the first Bind.
            if (_setFindParam != null)
            {
                _setFindParam.ContentType =
                        (FindContentType)Enum.Parse(typeof(FindContentType), xContentType.SelectedItem.ToString());
            }

            // Refills the value box from the found element for the new content type, e.g.
            // switching to OuterMarkup shows the element's outer markup.
            GenerateValues();
        }

        //
        //-- Add or hide additional attributes --//
        //
        void xAdditionAttributeChecks_Click(object sender, RoutedEventArgs e)
        {
            // SetupUIForFindParamType also calls this with null arguments, to sync the list after
            // it sets IsChecked in code.
            xAttributesCollection.IsEnabled = xAdditionAttributeChecks.IsChecked.Value;
        }

        //
        //-- DOM combo change --//
        //
        void xAvailableDoms_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string itemName = xAvailableDoms.SelectedValue.ToString();
            // Only records the choice; the next validation searches this DOM.
            _targetDom = itemName;
        }

        //
        //-- Navigate to the element within the dom --//
        //
        void xLocateInDom_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!string.IsNullOrEmpty(_targetDom)) //just a precaution!
            {
                _dom[_targetDom].HighlightTreeNode(_foundElement);
            }
        }

        //
        //-- Validate the search param --//
        //
        void xValidate_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // true: read the controls into the working copy before searching.
            ValidateParam(true);
        }

        //
        //-- Update search type and set it to the FindParam
        void xMethodType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_setFindParam != null)
            {
                _setFindParam.Type =
                    (FindType)Enum.Parse(typeof(FindType), xMethodType.SelectedItem.ToString());

                // Shows the panel for the new type and loads its fields from the working copy.
                SetupUIForFindParamType();

                // Values can only be generated from a page element, e.g. TagIndex gets the
                // element's tag name and index.
                if (_foundElement != null)
                {
                    GenerateValues();
                }
            }
        } 
        #endregion UI events

        #region Properties
        public FindParam FindParam
        {
            get
            {
                // Flush pending control edits so callers get the values on screen.
                UpdateFindParam();
                return _setFindParam;
            }
        }

        public bool IsLive
        {
            get
            {
                return _isLive;
            }
        }
        #endregion Properties

        #region Public Methods
        
        /// <summary>
        /// Binds the find param editor to the current param and target dom.
        /// </summary>
        /// <param name="param"></param>
        public void Bind(ElementNode node, DomVisualizer dom, bool pageIsLive)
        {
            // Must be set before the overload below runs, because that overload reads the node's
            // descriptor.
            _node = node;

            // Only a page that isn't live needs the URL, which is used for the notice link and by
            // Hyper_OnClick.
            if (!pageIsLive)
            {
                _url = GetLivePageUrl();
            }

            Bind(
                node.NodeData as FindParamElement,
                dom,
                pageIsLive);
        }

        /// <summary>
        /// Binds the find param editor to the current param and target dom.
        /// </summary>
        /// <param name="param"></param>
        public void Bind(FindParamElement element, DomVisualizer dom, bool pageIsLive)
        {
            // Relies on _node from an earlier Bind(ElementNode, ...) call; Reset reaches here with
            // the node that is already stored.
            _nodeElementDescriptor = _node.GetElementDescriptor();
            _oldNodeDescriptorFindParam = _nodeElementDescriptor.FindInfo.FindParam;

            _dom = dom;
            _isLive = pageIsLive;
            // With no DOM, no search can run, and the editor only shows the param's own
            // attributes.
            _noDOM = dom.AvailableDoms.Length == 0;
            _originalParam = element;
            // The XML round trip yields a separate FindParam, so clearing or replacing its lists
            // leaves element.FindParam as it was.
            _setFindParam = FindParam.LoadFromXml(element.FindParam.ToXml());
            xMethodType.SelectedValue = _setFindParam.Type.ToString();
            // Called directly because setting SelectedValue raises SelectionChanged only when the
            // selection actually changes.
            SetupUIForFindParamType();

            if (!_noDOM)
            {
                //populate the avilable dompile at the first time
                if (xAvailableDoms.Items.Count == 0)
                {
                    // Items are added only on the first bind. Later binds, such as Reset, reuse
                    // the list, so the first DOM stays at index 0.
                    foreach (string s in dom.AvailableDoms)
                    {
                        xAvailableDoms.Items.Add(s);
                    }
                }

                // The first DOM is the default target, and the picker is hidden when there is no
                // other DOM to choose.
                _targetDom = dom.AvailableDoms[0];
                xAvailableDoms.SelectedIndex = 0;

                if (dom.AvailableDoms.Length < 2)
                {
                    xTargetDoms.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                //no dom's available so we will be doing actions based on the locator specified;
                xTargetDoms.Visibility = Visibility.Hidden;
            }

            //updated noticed
            if (_noDOM)
            {
                // No DOM: validation can't run, so the validate control and the error panel are
                // hidden.
                xNotice.Visibility = Visibility.Visible;
                xNoticeText.Text = DOM_NOT_AVAILABLE;

                xErrorInfo.Visibility = Visibility.Hidden;
                xValidate.Visibility = Visibility.Hidden;
            }
            else
            { 
                if (pageIsLive)
                {
                    xNotice.Visibility = Visibility.Hidden;
                }
                else
                {
                    xNotice.Visibility = Visibility.Visible;
                    xNoticeText.Text = DOM_NOT_LIVE;

                    // An empty URL means no Page ancestor was found, so there is no link to show
                    // and no reload to wait for.
                    if(!string.IsNullOrEmpty(_url))
                    {
                        // Clear the earlier URL run so rebinding doesn't put several URLs in the
                        // link.
                        if(xNoticeLink.Inlines.Count > 0)
                        {
                            xNoticeLink.Inlines.Clear();
                        }
                        xNoticeLink.Inlines.Add(new Run(_url));
                        // Placed after the notice sentence, so the link finishes it.
                        xNoticeText.Inlines.InsertAfter(xNoticeText.Inlines.FirstInline, xNoticeLink);

                        // Removing before adding keeps one subscription across repeated binds. The
                        // -= works with a new delegate instance because delegates for the same
                        // target and method compare equal.
                        Orchestrator.Current.RecordingSurface.Recorder.DocumentCompleted -= new EventHandler<EventArguments.NavigateToEventArgs>(NavigateAndValidate);
                        Orchestrator.Current.RecordingSurface.Recorder.DocumentCompleted += new EventHandler<EventArguments.NavigateToEventArgs>(NavigateAndValidate);
                    }
                }
            }
            
            //validate the and populate the view.
            if (!_noDOM)
            {
                // false: the controls were just filled from the copy, so there is nothing to read
                // back.
                ValidateParam(false);
            }
            else
            {
                // With no search to run, the list shows the param's own exact and partial
                // attributes.
                PopulateAttributes();
            }
        }

        private void UpdateFindParam()
        {
            // Only the fields of the current type are read. AttributesOnly uses nothing but the
            // attribute list below.
            switch (_setFindParam.Type)
            {

                case FindType.Content:
                    {
                        _setFindParam.ContentType = (FindContentType)Enum.Parse(typeof(FindContentType), xContentType.SelectedValue.ToString());

                        ContentCompareType ct =
                            (ContentCompareType)Enum.Parse(typeof(ContentCompareType), xContentCompareType.SelectedValue.ToString());

                        // The compare mode is stored as a prefix on ContentValue, the reverse of
                        // GetCompareType: Partial with "Test" becomes "p:Test", RegEx with "Te.t"
                        // becomes "x:Te.t", and Exact stores the text as typed.
                        switch (ct)
                        {
                            case ContentCompareType.Exact:
                            default:
                                {
                                    _setFindParam.ContentValue =
                                        xContentValue.Text;
                                    break;
                                }
                            case ContentCompareType.Partial:
                                {
                                    _setFindParam.ContentValue =
                                        "p:" + xContentValue.Text;
                                    break;
                                }
                            case ContentCompareType.RegEx:
                                {
                                    _setFindParam.ContentValue =
                                        "x:" + xContentValue.Text;
                                    break;
                                }
                        }
                        
                        break;
                    }

                case FindType.TagIndex:
                    {
                        _setFindParam.TagName = xTagName.Text;
                        // Through ValidateParam, a non-numeric index shows up as a validation
                        // failure via its catch block.
                        _setFindParam.TagIndex = Convert.ToInt32(xTagIndex.Text);
                        break;
                    }

                case FindType.XPath:
                    {
                        _setFindParam.XPath = xXPath.Text;
                        break;
                    }
            }

            // Checked: both lists are replaced by the selected editors, split by match type.
            // Unchecked: both are emptied, so the param matches on its main criteria alone.
            if (xAdditionAttributeChecks.IsChecked.Value)
            {
                _setFindParam.Attributes = new Collection<iAttribute>(xAttributesCollection.GetSelectedAttributes(AttributeMatchType.Exact));
                _setFindParam.PartialAttributes = new Collection<iAttribute>(xAttributesCollection.GetSelectedAttributes(AttributeMatchType.Partial));
            }
            else
            {
                _setFindParam.Attributes.Clear();
                _setFindParam.PartialAttributes.Clear();
            }
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Searches twice. First it searches with attributes stripped, so the attribute list has an
        /// element even when the attributes make the real search fail. Then it searches with the
        /// full working param, and that result drives the pass or fail display, the highlight and
        /// _inError.
        /// </summary>
        private void ValidateParam(bool updateParam)
        {
            try
            {
                if (updateParam)
                {
                    UpdateFindParam();
                }

                ArtOfTest.WebAii.ObjectModel.Element result;

                // Attributes are cleared on a copy so the working param keeps them.
                FindParam findParamCopy = FindParam.LoadFromXml(_setFindParam.ToXml());

                findParamCopy.Attributes.Clear();
                findParamCopy.PartialAttributes.Clear();

                _foundElementNoAttributes = _dom[_targetDom].Find.ByParam(findParamCopy);

                // The Recorder DOM is searched through its designer browser with the whole
                // descriptor, so the working copy is assigned to the descriptor first. Reset or a
                // non-OK close puts the old param back.
                if (_targetDom.Equals("Recorder", StringComparison.OrdinalIgnoreCase))
                {
                    _nodeElementDescriptor.FindInfo.FindParam = _setFindParam;
                    string message;
                    _dom[_targetDom].DesignerBrowser.TryToFind(_nodeElementDescriptor, out result, out message);
                }
                else
                {
                    result = _dom[_targetDom].Find.ByParam(_setFindParam);
                }

                // A non-null result means the full param matched.
                if (result != null)
                {
                    UpdateUIDebugInfo(_dom[_targetDom].Find.LastSearchLog, true, result);
                    _foundElement = result;
                    // Selects the match in the DOM tree view.
                    _dom[_targetDom].HighlightTreeNode(result);
                    _inError = false;
                }
                else
                {
                    UpdateUIDebugInfo(_dom[_targetDom].Find.LastSearchLog, false, null);
                    _foundElement = null;
                    _inError = true;
                }

                PopulateAttributes();
            }
            catch (Exception e)
            {
                // Any exception, such as a non-numeric tag index, becomes the failure details
                // instead of leaving the UI handler. Attribute states are not refreshed on this
                // path.
                UpdateUIDebugInfo(e.ToString(), false, null);
                _foundElement = null;
                _inError = true;
            }
        }

        /// <summary>
        /// Only TagIndex and Content have values taken from the page. Without a found element
        /// nothing changes.
        /// </summary>
        private void GenerateValues()
        {
            if (_foundElement != null)
            {
                switch (_setFindParam.Type)
                {

                    case FindType.TagIndex:
                        {
                            // TagNameIndex is the element's position among tags of the same name,
                            // matching what the TagIndex search takes.
                            xTagIndex.Text = _foundElement.TagNameIndex.ToString();
                            xTagName.Text = _foundElement.TagName;
                            break;
                        }

                    case FindType.Content:
                        {
                            switch (_setFindParam.ContentType)
                            {
                                case FindContentType.InnerMarkup: xContentValue.Text = _foundElement.InnerMarkup; break;
                                case FindContentType.InnerText: xContentValue.Text = _foundElement.InnerText; break;
                                case FindContentType.OuterMarkup: xContentValue.Text = _foundElement.OuterMarkup; break;
                                case FindContentType.Content: xContentValue.Text = _foundElement.Content; break;
                                case FindContentType.TextContent: xContentValue.Text = _foundElement.TextContent; break;
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// When valid is true, e must be non-null because its text is shown; the message is only
        /// used on failure.
        /// </summary>
        private void UpdateUIDebugInfo(string message, bool valid, ArtOfTest.WebAii.ObjectModel.Element e)
        {
            if (valid)
            {
                xErrorIndicatorPass.Visibility = Visibility.Visible;

                xErrorTile.Content = "Validation succeeded!";
                xErrorInfo.IsEnabled = false;
                xErrorIndicatorFail.Visibility = Visibility.Hidden;
                xFoundElement.Content = e.ToString();
                xErrorInfo.IsExpanded = false;
            }
            else
            {
                xErrorDetails.Text = message;
                xErrorTile.Content = "Validation Failed!";
                xErrorInfo.IsEnabled = true;
                xErrorIndicatorPass.Visibility = Visibility.Hidden;
                xErrorIndicatorFail.Visibility = Visibility.Visible;
                xErrorInfo.IsExpanded = true;

                xFoundElement.Content = "(Not Found)";
                // Cleared here too, so later attribute handling falls back to the stripped search
                // or to the param itself.
                _foundElement = null;
            }



        }

        private void SetupUIForFindParamType()
        {
            if (_setFindParam != null)
            {
                // For AttributesOnly, the attributes are the whole search, so the checkbox is
                // forced on and locked.
                if (_setFindParam.Type == FindType.AttributesOnly)
                {
                    //add attributes is not applicable. Find params is the attributes.
                    xadditionalacl.IsEnabled = false;
                    xAdditionAttributeChecks.IsEnabled = false;
                    xAdditionAttributeChecks.IsChecked = true;
                    xMethodDetails.Visibility = Visibility.Collapsed;
                    xQuickHelp.Text = "Find using AttributesOnly will find the element by trying to match one or more of its attributes (i.e. Id, class, alt..etc)";
                }
                else
                {
                    xMethodDetails.Visibility = Visibility.Visible;
                    xadditionalacl.IsEnabled = true;
                    xAdditionAttributeChecks.IsEnabled = true;
                    xAdditionAttributeChecks.IsChecked =
                                _setFindParam.Attributes.Count > 0 ||
                                _setFindParam.PartialAttributes.Count > 0;
                }

                // Syncs the attribute list's enabled state with the IsChecked value set above.
                xAdditionAttributeChecks_Click(null, null);

                switch (_setFindParam.Type)
                {

                    case FindType.AttributesOnly:
                        {
                            xContent.Visibility = Visibility.Hidden;
                            xXPathContent.Visibility = Visibility.Hidden;
                            xTagIndexContent.Visibility = Visibility.Hidden;
                            break;
                        }

                    case FindType.Content:
                        {
                            xContent.Visibility = Visibility.Visible;
                            xXPathContent.Visibility = Visibility.Hidden;
                            xTagIndexContent.Visibility = Visibility.Hidden;
                            xContentType.SelectedValue = _setFindParam.ContentType.ToString();

                            string ctrContentValue;
                            // Splits the stored prefix, e.g. "p:Test" selects Partial and puts
                            // "Test" in the box.
                            ContentCompareType v = GetCompareType(_setFindParam.ContentValue, out ctrContentValue);
                            xContentCompareType.SelectedValue = v.ToString();
                            xContentValue.Text = ctrContentValue;

                            xQuickHelp.Text = "Find using Content can be used to find an element using its TextContent, InnerText ..etc";
                            break;
                        }

                    case FindType.TagIndex:
                        {
                            xContent.Visibility = Visibility.Hidden;
                            xXPathContent.Visibility = Visibility.Hidden;
                            xTagIndexContent.Visibility = Visibility.Visible;

                            xTagName.Text = _setFindParam.TagName;
                            xTagIndex.Text = _setFindParam.TagIndex.ToString();

                            xQuickHelp.Text = "Find using Tag index will find the element with the specified tag name at the specified tag index within the DOM.";

                            // A found element replaces the stored values, so the fields show where
                            // the element really is.
                            if (_foundElement != null)
                            {
                                xTagName.Text = _foundElement.TagName;
                                xTagIndex.Text = _foundElement.TagNameIndex.ToString();
                            }

                            break;
                        }

                    case FindType.XPath:
                        {
                            xContent.Visibility = Visibility.Hidden;
                            xXPathContent.Visibility = Visibility.Visible;
                            xTagIndexContent.Visibility = Visibility.Hidden;
                            xXPath.Text = _setFindParam.XPath;

                            xQuickHelp.Text = "Find using XPath will find the element using the specified XML XPath.";

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Reverses the prefix that UpdateFindParam writes. It needs more than two characters and a
        /// colon at index 1, so "p:" alone stays Exact as "p:". For example, "x:Te.t" gives RegEx
        /// and "Te.t", and "abc" gives Exact and "abc".
        /// </summary>
        private ContentCompareType GetCompareType(string value, out string contentValue)
        {
            contentValue = value;

            //Example of a content value: Id equals: p:Test
            //these patterns are hard coded to the FindParam validations.
            if (!string.IsNullOrEmpty(value) && value.Length > 2 && value[1] == ':')
            {
                //This is a partial match of content value (ie:Id contains "Test")
                if (value[0] == 'p')
                {
                    contentValue = value.Substring(2);
                    return ContentCompareType.Partial;
                }
                //this is a regular expression match of this content value (ie: id matches regex: "Te.t")
                else if (value[0] == 'x')
                {
                    contentValue = value.Substring(2);
                    return ContentCompareType.RegEx;
                }
                else if (value[0] == 'l')
                {
                    //this is a define value that exists in the lambda list. its not an exact compare. But right not it shown as exact.
                    contentValue = value;
                    // An "l:" value is kept whole and shown as Exact, so saving it again writes it
                    // back with the prefix.
                    return ContentCompareType.Exact;
                }
            }

            //normal exact matching occured.
            return ContentCompareType.Exact;
        }

        /// <summary>
        /// Picks the attribute source in this order: full match, stripped match, then the param's
        /// own lists. It then ticks the param's attributes and marks each one against the chosen
        /// element, or marks it undetermined when no element exists.
        /// </summary>
        private void PopulateAttributes()
        {
            bool attributesFound = false;

            if (_foundElement != null)
            {
                xAttributesCollection.Bind(_foundElement.Attributes, false);
                attributesFound = _foundElement.Attributes.Count > 0;
            }
            else if (_foundElementNoAttributes != null)
            {
                xAttributesCollection.Bind(_foundElementNoAttributes.Attributes, false);
                attributesFound = _foundElementNoAttributes.Attributes.Count > 0;
            }
            else if (_setFindParam != null)
            {
                xAttributesCollection.Bind(_setFindParam.Attributes, false);
                // Exact attributes are bound first, then the partial ones.
                xAttributesCollection.Bind(_setFindParam.PartialAttributes, true);
                attributesFound = _setFindParam.Attributes.Count + _setFindParam.PartialAttributes.Count > 0;
            }

            if (!attributesFound)
            {
                // Collapsed when empty, so the section takes no room.
                xAttributes.Header = "Attributes (None found)";
                xAttributes.IsExpanded = false;
            }
            else
            {
                xAttributes.Header = "Attributes";
                xAttributes.IsExpanded = true;
            }

            // The param's attributes are ticked whichever source filled the list, so saved
            // selections are kept on rebind.
            xAttributesCollection.SelectAttributes(_setFindParam.Attributes, true, AttributeMatchType.Exact);
            xAttributesCollection.SelectAttributes(_setFindParam.PartialAttributes, true, AttributeMatchType.Partial);

            if (_foundElement != null || _foundElementNoAttributes != null)
            {
                // The full match is preferred over the stripped one.
                Element element = _foundElement == null ? _foundElementNoAttributes : _foundElement;

                foreach (iAttribute attribute in _setFindParam.Attributes)
                {
                    // Exact attributes are checked with partial matching off, and partial ones
                    // below with it on, both using ordinal ignore-case comparison.
                    if (element.ContainsAttribute(attribute, false, StringComparison.OrdinalIgnoreCase, false))
                    {
                        // Editors are looked up by attribute name, so every attribute in the param
                        // needs an editor of that name in the bound list.
                        xAttributesCollection.AttributeEditors[attribute.Name].SetErrorState(ValidationErrorState.Valid);
                    }
                    else
                    {
                        xAttributesCollection.AttributeEditors[attribute.Name].SetErrorState(ValidationErrorState.Error);
                    }
                }

                foreach (iAttribute attribute in _setFindParam.PartialAttributes)
                {
                    if (element.ContainsAttribute(attribute, true, StringComparison.OrdinalIgnoreCase, false))
                    {
                        xAttributesCollection.AttributeEditors[attribute.Name].SetErrorState(ValidationErrorState.Valid);
                    }
                    else
                    {
                        xAttributesCollection.AttributeEditors[attribute.Name].SetErrorState(ValidationErrorState.Error);
                    }
                }
            }
            else
            {
                // No element to compare against: only the ticked editors are set to undetermined.
                foreach (FindParamAttributeEditor editor in xAttributesCollection.AttributeEditors.Values)
                {
                    if (editor.Selected)
                    {
                        editor.SetErrorState(ValidationErrorState.Undetermined);
                    }
                }
            }
        }
        #endregion Private Methods

        #region IDesignerDocumentUI Implementation

        /// <summary>
        /// Returns true only when the user declines to go on with a failing search, in which case
        /// nothing is written. Otherwise it returns false.
        /// </summary>
        public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            if (prompt == System.Windows.Forms.DialogResult.OK)
            {
                if (!_noDOM)
                {
                    // Revalidates with the current edits, so the warning reflects exactly what
                    // would be saved.
                    ValidateParam(true);
                    if (_inError)
                    {
                        // Only Yes goes on to save; No and Cancel both take the early return.
                        if (Utils.ShowWarningDialog(
                                "The current search is in error. This indicates that your search will not find any elements on the page and will cause your scenario to fail. Do you want to continue?", 
                                System.Windows.Forms.MessageBoxButtons.YesNoCancel
                            ) != System.Windows.Forms.DialogResult.Yes)
                        {
                            return true;
                        }
                    }
                }

                // Shadows keys are the descriptors that use this element. With exactly one, it is
                // updated directly and its test is told that it changed.
                if (_node.Shadows.Keys.Count == 1)
                {
                    _node.Shadows.Keys.First().FindInfo.FindParam = _setFindParam;
                    _node.Shadows.Keys.First().OwnerTest.OnTestChanged();
                }
                else if (_node.Shadows.Keys.Count > 1)
                {
                    // With several, the user picks which tests get the new param. Cancelling the
                    // selector writes nothing but still returns false.
                    ElementExplorer.TestcaseSelector selector = new ElementExplorer.TestcaseSelector();
                    selector.Init(_node.Shadows.Keys.ToList());

                    if (selector.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        foreach (ElementDescriptor descriptor in selector.SelectedDescriptors)
                        {
                            // Every chosen descriptor gets the same FindParam instance, not a
                            // copy.
                            descriptor.FindInfo.FindParam = _setFindParam;
                            descriptor.OwnerTest.OnTestChanged();
                        }
                    }
                }
            }

            return false;
        }

        public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
            if (prompt == System.Windows.Forms.DialogResult.OK)
            {
                Orchestrator.Current.ElementsExplorer.RefreshElements();
            }
            else
            {
                // Undoes the assignment that a Recorder validation may have made to the
                // descriptor.
                _nodeElementDescriptor.FindInfo.FindParam = _oldNodeDescriptorFindParam;
            }

            // Drops the handler that Bind may have added, so the closed editor doesn't revalidate
            // on later page loads.
            Orchestrator.Current.RecordingSurface.Recorder.DocumentCompleted -= new EventHandler<EventArguments.NavigateToEventArgs>(NavigateAndValidate);
        }

        public DocumentUIHost.HostDocumentActionType Action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = value;
            }
        }

        /// <summary>
        /// Opens a rule editor at the cursor, seeded with the content value; OK copies its text
        /// back.
        /// </summary>
        private void editBtn_Click(object sender, RoutedEventArgs e)
        {
            RulesEditor.RuleEditBox editor = new RulesEditor.RuleEditBox();
            editor.Text = xContentValue.Text;
            editor.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            editor.SetDesktopLocation(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
            if (editor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                xContentValue.Text = editor.Text;
            }
            // Needed because a WinForms form shown with ShowDialog is not disposed when it closes.
            editor.Dispose();
        }

        #endregion

        /// <summary>
        /// Navigates the recorder to the element's page. _isLive is set at once, before loading
        /// ends, so NavigateAndValidate hides the notice even if that validation fails.
        /// </summary>
        private void Hyper_OnClick(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_url)) 
            {
                Orchestrator.Current.RecordingSurface.Recorder.NavigateTo(_url);
                _isLive = true;
            }
        }

        /// <summary>
        /// Runs on each recorder DocumentCompleted while subscribed, and revalidates using the
        /// current edits.
        /// </summary>
        private void NavigateAndValidate(object sender, EventArguments.NavigateToEventArgs e)
        {
            ValidateParam(true);

            if (!_inError || _isLive)
            {
                xNotice.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Walks up from the node to its Page ancestor. An empty string means there is none, and
        /// Bind then shows no link.
        /// </summary>
        private string GetLivePageUrl()
        {
            PageUri uri = _node.GetParentOfKind<PageUri>(NodeKind.Page);

            if (uri != null)
            {
                return uri.EntireUrl;
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
