using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Wpf;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The model of the find element dialog (FindElementView): the element being edited (a node of the project's
    /// elements, or an element of a running test), its find expression shown as filter groups (one group a chain of the
    /// expression, one filter a clause), the element it finds on the connected host, the suggested clauses taken from
    /// that element and the hosts the dialog can connect to.
    /// </summary>
    public class FindElementModel : PropertyChangeNotification, IFindElementModel
    {
        private ElementNode currentNode;
        private FindExpressionElement expression;
        private FindExpressionElement original;
        private IAutomationHost currentHost;
        private ITargetElement currentElement;
        private ITargetElement rootNode;
        private ITargetElement replaceElement;
        private string currentElementName;
        private string hintPanelFindText;
        private string advancedText;
        private string backupClause;
        private DateTime validationTimeStamp;
        private bool isConnected;
        private bool isDirty;
        private bool isDataDriven;
        private bool canBeDataBound = true;
        private bool isFromBackupSearch;
        private readonly List<ElementDescriptor> elementDescriptors = new List<ElementDescriptor>();

        public FindElementModel()
        {
            FilterGroups = new ObservableCollection<FilterGroupModel>();
            Suggestions = new ObservableCollection<SuggestedExpressionModel>();
            VisibleHosts = new ObservableCollection<SelectHostModel>();
        }

        #region Callbacks

        /// <summary>
        /// Asked to validate the expression (a filter group, a data binding or a chosen suggestion changed it).
        /// </summary>
        public EventHandler ValidationRequest { get; set; }

        /// <summary>
        /// Shows an error to the user.
        /// </summary>
        public Action<GenericEventArgs<string>> ErrorCallBack { get; set; }

        /// <summary>
        /// Raised when the connected host can no longer be brought up to date (it was closed).
        /// </summary>
        public event Action CurrentHostStateFailed;

        #endregion

        #region The element

        public ElementNode CurrentNode
        {
            get { return currentNode; }
        }

        public ElementDescriptor CurrentDescriptor { get; set; }

        /// <summary>
        /// The element the expression (or its backup search) found on the connected host.
        /// </summary>
        public ITargetElement CurrentElement
        {
            get { return currentElement; }
            private set
            {
                currentElement = value;
                OnPropertyChanged("CurrentElement");
                OnPropertyChanged("IsCorrectTechnologyType");
            }
        }

        /// <summary>
        /// The technology of the element as it was recorded.
        /// </summary>
        public TechnologyType OriginalTechType { get; private set; }

        /// <summary>
        /// The control type of the element picked to replace the one recorded; null while it is not replaced.
        /// </summary>
        public Type NewElementNodeType { get; private set; }

        public string CurrentElementName
        {
            get { return currentElementName; }
            set
            {
                currentElementName = value;
                OnPropertyChanged("CurrentElementName");
            }
        }

        /// <summary>
        /// Where the element lives: its page's address, or the executable of its WPF application.
        /// </summary>
        public string CurrentPath
        {
            get
            {
                if (currentNode == null)
                {
                    return string.Empty;
                }
                if (OriginalTechType == TechnologyType.Wpf)
                {
                    WpfAppNode app = currentNode.GetParentOfKind<INodeData>((int)NodeKind.WpfApplication) as WpfAppNode;
                    return app == null ? string.Empty : app.ExecutablePath;
                }
                PageUri page = currentNode.GetParentOfKind<INodeData>((int)NodeKind.PageUri) as PageUri;
                return page == null ? string.Empty : page.EntireUrl;
            }
        }

        public List<ElementDescriptor> ElementDescriptors
        {
            get { return elementDescriptors; }
        }

        /// <summary>
        /// Whether the element found is of the technology the element was recorded in (XAML elements of any kind count
        /// as one).
        /// </summary>
        public bool IsCorrectTechnologyType
        {
            get
            {
                if (CurrentElement == null)
                {
                    return false;
                }
                TechnologyType found = CurrentElement.TechnologyType;
                return found == OriginalTechType
                    || ((found & TechnologyType.SilverlightAll) != 0 && (OriginalTechType & TechnologyType.SilverlightAll) != 0);
            }
        }

        public bool CanSwitchElement { get; set; }

        #endregion

        #region The expression

        public ObservableCollection<FilterGroupModel> FilterGroups { get; private set; }

        public ObservableCollection<SuggestedExpressionModel> Suggestions { get; private set; }

        public bool IsDirty
        {
            get { return isDirty; }
            set
            {
                isDirty = value;
                OnPropertyChanged("IsDirty");
            }
        }

        public bool SupportElementSplit { get; set; }

        public bool CanBeDataBound
        {
            get { return canBeDataBound; }
            set
            {
                canBeDataBound = value;
                OnPropertyChanged("CanBeDataBound");
            }
        }

        public bool IsDataDriven
        {
            get { return isDataDriven; }
            set
            {
                isDataDriven = value;
                OnPropertyChanged("IsDataDriven");
            }
        }

        public string DataDrivenFilter { get; set; }

        /// <summary>
        /// The expression as text (its clauses separated by commas, '|' between chains), edited in the advanced view.
        /// </summary>
        public string AdvancedText
        {
            get { return advancedText; }
            set
            {
                advancedText = value;
                OnPropertyChanged("AdvancedText");
            }
        }

        /// <summary>
        /// The expression of the element marked to replace the current one.
        /// </summary>
        public string HintPanelFindText
        {
            get { return hintPanelFindText; }
            set
            {
                hintPanelFindText = value;
                OnPropertyChanged("HintPanelFindText");
            }
        }

        public bool IsFromBackupSearch
        {
            get { return isFromBackupSearch; }
            private set
            {
                isFromBackupSearch = value;
                OnPropertyChanged("IsFromBackupSearch");
            }
        }

        public DateTime ValidationTimeStamp
        {
            get { return validationTimeStamp; }
            set
            {
                validationTimeStamp = value;
                OnPropertyChanged("ValidationTimeStamp");
            }
        }

        #endregion

        #region The host

        public IAutomationHost CurrentHost
        {
            get { return currentHost; }
            set
            {
                currentHost = value;
                OnPropertyChanged("CurrentHost");
            }
        }

        public bool IsConnected
        {
            get { return isConnected; }
            set
            {
                isConnected = value;
                OnPropertyChanged("IsConnected");
            }
        }

        /// <summary>
        /// The top of the connected host's DOM, browsed to pick a replacement when the element is not found.
        /// </summary>
        public ITargetElement RootNode
        {
            get { return rootNode; }
            set
            {
                rootNode = value;
                OnPropertyChanged("RootNode");
            }
        }

        /// <summary>
        /// The model of the dialog's connect-to-application panel, for the element's technology.
        /// </summary>
        public ConnectToAppControlModel ConnectToAppModel { get; private set; }

        /// <summary>
        /// The browsers or applications of the element's technology that run now.
        /// </summary>
        public ObservableCollection<SelectHostModel> VisibleHosts { get; private set; }

        /// <summary>
        /// Whether the dialog opens without its welcome (connect) panel: the user's setting.
        /// </summary>
        public bool HideWelcomeScreen
        {
            get { return Orchestrator.Current.Project.UserSettings.HideFindExpressionWelcome; }
            set { Orchestrator.Current.Project.UserSettings.HideFindExpressionWelcome = value; }
        }

        #endregion

        #region Loading

        public void LoadNode(ElementNode node)
        {
            LoadNode(node, null);
        }

        /// <summary>
        /// Edits the element of a node of the project's elements, searched on the given host (none: not connected).
        /// </summary>
        public void LoadNode(ElementNode node, IAutomationHost host)
        {
            currentNode = node;
            CurrentDescriptor = node.AssociatedDescriptor;
            elementDescriptors.Clear();
            elementDescriptors.AddRange(node.Shadows.Keys);
            if (CurrentDescriptor != null && !elementDescriptors.Contains(CurrentDescriptor))
            {
                elementDescriptors.Insert(0, CurrentDescriptor);
            }
            Load((FindExpressionElement)node.NodeData, node.Name, host);
        }

        /// <summary>
        /// Edits the element of a step being debugged (no node of the project's elements), searched on its host.
        /// </summary>
        public void LoadExpressionElement(FindExpressionElement element, IAutomationHost host)
        {
            currentNode = null;
            CurrentDescriptor = null;
            elementDescriptors.Clear();
            Load(element, element.FriendlyName, host);
        }

        private void Load(FindExpressionElement element, string name, IAutomationHost host)
        {
            original = element;
            expression = (FindExpressionElement)element.Clone();
            OriginalTechType = element.TechnologyType;
            CurrentElementName = name;
            backupClause = element.BackupSearchClause;
            NewElementNodeType = null;
            CurrentElement = null;
            IsFromBackupSearch = false;
            IsDataDriven = element.IsDataDriven;
            CanBeDataBound = !IsDataDriven;
            CurrentHost = host;
            IsConnected = host != null;
            ConnectToAppModel = new ConnectToAppControlModel(OriginalTechType) { ParentModel = this };
            OnPropertyChanged("ConnectToAppModel");
            IsDirty = false;
            SupportElementSplit = false;
        }

        #endregion

        #region Filters from and to the expression

        /// <summary>
        /// Shows the expression being edited as filter groups: one group a chain, the chains after the first under
        /// THEN.
        /// </summary>
        public void BuildSentencesFromCurrentExpression()
        {
            FilterGroups.Clear();
            IFindExpression edited = EditedExpression;
            if (edited == null)
            {
                return;
            }

            for (int chain = 0; chain <= edited.ChainStops.Count; chain++)
            {
                FilterGroupModel group = NewGroup();
                foreach (FindClause clause in edited.GetClauses(chain))
                {
                    FilterModel filter = new FilterModel(group) { TechType = FilterTechType };
                    filter.Clause = clause;
                    group.Filters.Add(filter);
                }
                if (group.Filters.Count > 0)
                {
                    FilterGroups.Add(group);
                }
            }
            IsDirty = false;
        }

        /// <summary>
        /// The element with the expression the filters make now (in place of the expression edited, the others of
        /// the element kept); withBackupClause keeps the backup search path on it.
        /// </summary>
        public FindExpressionElement GenerateFindExpression(bool withBackupClause)
        {
            FindExpressionElement result = (FindExpressionElement)expression.Clone();
            result.BackupSearchClause = withBackupClause ? backupClause : null;
            if (result.FindExpressions.Count == 0)
            {
                return result;
            }

            ReplaceEditedExpression(result, BuildClauses().ToArray());
            result.ClearUniqueKey();
            return result;
        }

        private List<string> BuildClauses()
        {
            List<string> clauses = new List<string>();
            foreach (FilterGroupModel group in FilterGroups)
            {
                List<string> groupClauses = group.Filters
                    .Where(f => !string.IsNullOrEmpty(f.Name))
                    .Select(f => f.NewClause)
                    .Where(c => c != null)
                    .Select(c => c.Clause)
                    .ToList();
                if (groupClauses.Count == 0)
                {
                    continue;
                }
                if (clauses.Count > 0)
                {
                    clauses.Add(FindSpecialChars.Pipe.ToString());
                }
                clauses.AddRange(groupClauses);
            }
            return clauses;
        }

        /// <summary>
        /// The expression edited: the last of the element's expressions (a Silverlight element keeps its host page's
        /// HTML expression before its XAML one).
        /// </summary>
        private IFindExpression EditedExpression
        {
            get
            {
                return expression == null || expression.FindExpressions.Count == 0 ? null : expression.FindExpressions.Last().Value;
            }
        }

        /// <summary>
        /// The kind of clause the filters make: HTML clauses for an HTML expression, else XAML ones (FilterModel
        /// names XAML clauses by Silverlight).
        /// </summary>
        private TechnologyType FilterTechType
        {
            get
            {
                IFindExpression edited = EditedExpression;
                return edited == null || edited is HtmlFindExpression ? TechnologyType.Html : TechnologyType.Silverlight;
            }
        }

        private FilterGroupModel NewGroup()
        {
            return new FilterGroupModel(this) { IsThenGroup = FilterGroups.Count > 0 };
        }

        public void AddBlankGroup()
        {
            FilterGroupModel group = NewGroup();
            group.Filters.Add(new FilterModel(group) { TechType = FilterTechType });
            FilterGroups.Add(group);
            IsDirty = true;
            SupportElementSplit = true;
        }

        public void DeleteGroup(FilterGroupModel group)
        {
            FilterGroups.Remove(group);
            if (FilterGroups.Count > 0)
            {
                FilterGroups[0].IsThenGroup = false;
            }
            IsDirty = true;
            SupportElementSplit = true;
            OnValidationRequest();
        }

        /// <summary>
        /// Puts the advanced view's text on the expression and shows it as filters again.
        /// </summary>
        public void BuildSentancesFromAdvancedText()
        {
            IFindExpression edited = EditedExpression;
            if (edited == null || AdvancedText == null)
            {
                return;
            }
            ReplaceEditedExpression(expression, AdvancedText.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()).ToArray());
            BuildSentencesFromCurrentExpression();
            IsDirty = true;
        }

        public void SetAdvanceViewText()
        {
            IFindExpression edited = EditedExpression;
            if (edited == null)
            {
                AdvancedText = string.Empty;
                return;
            }
            AdvancedText = NewExpressionLike(edited, BuildClauses().ToArray()).StringRepresentation;
        }

        /// <summary>
        /// Gives each filter the value its attribute has on the element found (the troubleshooter's update of the
        /// values after the element was found by its backup search).
        /// </summary>
        public void BuildSentancesFromCurrentElement()
        {
            if (CurrentElement == null)
            {
                return;
            }
            foreach (FilterModel filter in FilterGroups.SelectMany(g => g.Filters))
            {
                FindClause clause = filter.NewClause;
                if (clause == null)
                {
                    continue;
                }
                try
                {
                    filter.Value = clause.ExtractValue(SearchTypeOf(clause), CurrentElement);
                }
                catch (Exception ex)
                {
                    // A clause of a kind the element can't give a value for keeps its value.
                    TraceInfo.TestStudio.ReportException(ex);
                }
            }
            IsDirty = true;
        }

        /// <summary>
        /// A new expression of the edited one's type, made from the clauses.
        /// </summary>
        internal static IFindExpression NewExpressionLike(IFindExpression edited, string[] clauses)
        {
            IFindExpression built = (IFindExpression)Activator.CreateInstance(edited.GetType());
            built.Initialize(clauses);
            return built;
        }

        /// <summary>
        /// Puts a new expression of the edited one's type (the element's last expression), made from the clauses, in
        /// its place.
        /// </summary>
        internal static void ReplaceEditedExpression(FindExpressionElement element, string[] clauses)
        {
            int index = element.FindExpressions.Count - 1;
            KeyValuePair<TechnologyType, IFindExpression> edited = element.FindExpressions[index];
            element.FindExpressions[index] = new KeyValuePair<TechnologyType, IFindExpression>(edited.Key, NewExpressionLike(edited.Value, clauses));
        }

        internal static string SearchTypeOf(FindClause clause)
        {
            HtmlFindClause html = clause as HtmlFindClause;
            if (html != null)
            {
                return html.SearchType.ToString();
            }
            return ((XamlFindClause)clause).SearchType.ToString();
        }

        /// <summary>
        /// Shows the recorded expression again; whether it finds the element.
        /// </summary>
        public bool ResetFilters()
        {
            if (original != null)
            {
                expression = (FindExpressionElement)original.Clone();
                backupClause = original.BackupSearchClause;
                NewElementNodeType = null;
                IsDataDriven = original.IsDataDriven;
                CanBeDataBound = !IsDataDriven;
            }
            BuildSentencesFromCurrentExpression();
            IsDirty = false;
            SupportElementSplit = false;
            return Validate();
        }

        #endregion

        #region Finding and validating

        /// <summary>
        /// Looks for the element by its recorded expression in the connected host and its child hosts (frames),
        /// then by its backup search path; whether it was found either way.
        /// </summary>
        public bool LocateInAllHosts()
        {
            return Locate(expression);
        }

        /// <summary>
        /// Looks for the element by the expression the filters make now, marking the filters the element found by the
        /// backup search doesn't match; whether the expression finds it.
        /// </summary>
        public bool Validate()
        {
            bool found = Locate(GenerateFindExpression(true)) && !IsFromBackupSearch;
            foreach (FilterModel filter in FilterGroups.SelectMany(g => g.Filters))
            {
                filter.IsWrong = !found && CurrentElement != null && !MatchesClause(filter);
            }
            ValidationTimeStamp = DateTime.Now;
            return found;
        }

        private bool MatchesClause(FilterModel filter)
        {
            try
            {
                FindClause clause = filter.NewClause;
                return clause == null || clause.Match(CurrentElement);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool Locate(FindExpressionElement findExpression)
        {
            CurrentElement = null;
            IsFromBackupSearch = false;
            if (CurrentHost == null)
            {
                return false;
            }

            try
            {
                CurrentHost.EnsureStateIsCurrent();
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                CurrentHost = null;
                IsConnected = false;
                if (CurrentHostStateFailed != null)
                {
                    CurrentHostStateFailed();
                }
                return false;
            }

            IAutomationHost foundIn;
            ITargetElement found = ExecutionUtils.Locate(CurrentHost, findExpression, out foundIn);
            if (found == null && !string.IsNullOrEmpty(findExpression.BackupSearchClause))
            {
                ITargetElement failLocation;
                found = ElementsGenerator.FindUsingBackupXPath(findExpression.BackupSearchClause, CurrentHost.GetHostRoot(), out failLocation);
                IsFromBackupSearch = found != null;
            }
            CurrentElement = found;
            return found != null;
        }

        public void OnValidationRequest()
        {
            if (ValidationRequest != null)
            {
                ValidationRequest(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The element's path of child positions from the top of its DOM, kept on the expression saved to find it
        /// when the expression no longer does.
        /// </summary>
        public void GenerateBackupClause()
        {
            if (CurrentElement != null && CurrentElement.TechnologyType == TechnologyType.Html && !IsFromBackupSearch)
            {
                backupClause = HtmlFindClause.GenerateXPath(CurrentElement);
            }
        }

        #endregion

        #region Suggestions

        /// <summary>
        /// Suggests a clause for each attribute the element has (its tag and text content too for HTML; its name,
        /// automation id, tag and text for XAML), each offered with the value the element has.
        /// </summary>
        public void BuildSuggestions(ITargetElement element)
        {
            Suggestions.Clear();
            if (element == null)
            {
                return;
            }

            List<string> clauses = new List<string>();
            if (element.TechnologyType == TechnologyType.Html)
            {
                HtmlFindClause probe = new HtmlFindClause("tagname=x");
                clauses.Add("tagname=" + probe.ExtractValue(HtmlSearchType.TagName.ToString(), element));
                string text = probe.ExtractValue(HtmlSearchType.ContentText.ToString(), element);
                if (!string.IsNullOrEmpty(text))
                {
                    clauses.Add("textcontent=" + text);
                }
                var attributes = element.ParsedElement.Attributes;
                foreach (string name in attributes.AllKeys)
                {
                    if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(attributes[name]))
                    {
                        clauses.Add(name + "=" + attributes[name]);
                    }
                }
            }
            else if ((element.TechnologyType & TechnologyType.SilverlightAll) != 0)
            {
                XamlFindClause probe = new XamlFindClause("XamlTag=x");
                foreach (XamlSearchType type in new[] { XamlSearchType.Name, XamlSearchType.AutomationId, XamlSearchType.XamlTag, XamlSearchType.TextContent })
                {
                    string value = probe.ExtractValue(type.ToString(), element);
                    if (!string.IsNullOrEmpty(value))
                    {
                        clauses.Add(type + "=" + value);
                    }
                }
            }

            foreach (string clause in clauses)
            {
                FindClause searchClause = element.TechnologyType == TechnologyType.Html ? (FindClause)new HtmlFindClause(clause) : new XamlFindClause(clause);
                Suggestions.Add(new SuggestedExpressionModel(this)
                {
                    SearchClause = searchClause,
                    IsHideState = FilterGroups.SelectMany(g => g.Filters).Any(f => string.Equals(f.Name, searchClause.Name, StringComparison.OrdinalIgnoreCase))
                });
            }
        }

        public void RebuildSuggestions(FilterGroupModel group)
        {
            BuildSuggestions(CurrentElement);
        }

        /// <summary>
        /// Adds a chosen suggestion as a filter of the selected group (the last when none is selected).
        /// </summary>
        public void AddSuggestion(SuggestedExpressionModel suggestion)
        {
            if (FilterGroups.Count == 0)
            {
                FilterGroups.Add(NewGroup());
            }
            FilterGroupModel group = FilterGroups.FirstOrDefault(g => g.IsSelected) ?? FilterGroups.Last();
            FilterModel filter = new FilterModel(group) { TechType = FilterTechType };
            filter.Clause = suggestion.SearchClause;
            group.Filters.Add(filter);
            suggestion.IsHideState = true;
            IsDirty = true;
            SupportElementSplit = true;
            OnValidationRequest();
        }

        /// <summary>
        /// A filter that leaves an attribute offers its suggestion again.
        /// </summary>
        public void OnFilterNameChanging(string oldName)
        {
            foreach (SuggestedExpressionModel suggestion in Suggestions.Where(s => string.Equals(s.AttributeValue, oldName, StringComparison.OrdinalIgnoreCase)))
            {
                suggestion.IsHideState = false;
            }
        }

        /// <summary>
        /// A filter that takes an attribute hides its suggestion.
        /// </summary>
        public void OnFilterNameChanged(string newName)
        {
            foreach (SuggestedExpressionModel suggestion in Suggestions.Where(s => string.Equals(s.AttributeValue, newName, StringComparison.OrdinalIgnoreCase)))
            {
                suggestion.IsHideState = true;
            }
        }

        #endregion

        #region Replacing the element

        /// <summary>
        /// Starts the pick of a replacing element from the top of the connected host's DOM.
        /// </summary>
        public void InitializeReplaceElementDom()
        {
            replaceElement = null;
            HintPanelFindText = string.Empty;
            if (CurrentHost != null && RootNode == null)
            {
                RootNode = CurrentHost.GetHostRoot();
            }
        }

        /// <summary>
        /// The element marked in the DOM to replace the current one: the expression it would be found by is shown.
        /// </summary>
        public void BuildReplaceElementFindClauses(ITargetElement element)
        {
            replaceElement = element;
            FindExpressionElement found = ExpressionOf(element);
            HintPanelFindText = found == null ? string.Empty : found.Expression;
        }

        /// <summary>
        /// The element picked in the DOM shown when it was not found replaces it.
        /// </summary>
        public void ReplaceElementFromDom()
        {
            ReplaceElement(replaceElement);
        }

        /// <summary>
        /// The element marked in the select-new-element DOM replaces it.
        /// </summary>
        public void ReplaceElementFromElementsDom()
        {
            ReplaceElement(replaceElement);
        }

        private void ReplaceElement(ITargetElement element)
        {
            FindExpressionElement found = ExpressionOf(element);
            if (found == null)
            {
                return;
            }
            string friendlyName = expression.FriendlyName;
            expression = found;
            expression.FriendlyName = friendlyName;
            backupClause = found.BackupSearchClause;
            NewElementNodeType = ElementsGenerator.GetTypeFromElement(element);
            BuildSentencesFromCurrentExpression();
            IsDirty = true;
            SupportElementSplit = true;
        }

        /// <summary>
        /// The find expression the recorder gives the element, on the page (or window) of the element edited.
        /// </summary>
        private FindExpressionElement ExpressionOf(ITargetElement element)
        {
            if (element == null)
            {
                return null;
            }
            try
            {
                INodeData page = currentNode == null ? (CurrentDescriptor != null ? CurrentDescriptor.PageUri : null)
                    : currentNode.GetParentOfKind<INodeData>((int)(OriginalTechType == TechnologyType.Wpf ? NodeKind.WpfApplication : NodeKind.PageUri));
                return ElementsGenerator.CreateElementDescriptor(CurrentElementName, element, page, null).FindExpressionInfo;
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                if (ErrorCallBack != null)
                {
                    ErrorCallBack(new GenericEventArgs<string>("Unable to build a find expression for the selected element: " + ex.Message));
                }
                return null;
            }
        }

        #endregion

        #region Hosts

        /// <summary>
        /// Lists the running browsers (for web elements) or applications (for WPF ones) the recorder of the element's
        /// kind knows, each marked when a recorder is attached to it; hasBrowser adds the recorder's own browser
        /// when the manager reports none.
        /// </summary>
        public void LoadExistingHosts(bool hasBrowser)
        {
            VisibleHosts.Clear();
            IRecorderWindowManager manager = Orchestrator.Current.GetRecorderWindowManagerFromTechnology(OriginalTechType);
            if (manager == null)
            {
                return;
            }

            TechnologyType hostType = OriginalTechType == TechnologyType.Wpf ? TechnologyType.Wpf : TechnologyType.Html;
            foreach (KeyValuePair<object, bool> instance in manager.GetRunningApplicationInstances(null))
            {
                SelectHostModel host = new SelectHostModel { TechType = hostType, IsRecorderAttached = instance.Value };
                if (hostType == TechnologyType.Wpf)
                {
                    host.ApplicationWindow = instance.Key as ProcessViewModel;
                }
                else
                {
                    host.BrowserWindow = instance.Key as Window;
                }
                VisibleHosts.Add(host);
            }

            if (hasBrowser && hostType == TechnologyType.Html && !VisibleHosts.Any(h => h.IsRecorderAttached))
            {
                Browser active = manager.Manager.ActiveBrowser;
                VisibleHosts.Add(new SelectHostModel { TechType = hostType, IsRecorderAttached = true, BrowserWindow = active.Window });
            }
        }

        #endregion
    }
}
