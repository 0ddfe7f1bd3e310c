using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Wpf;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The model of the narrative find expression builder (FindExpressionUI): the element's expression told as
    /// sentences (a narrative group a chain of the expression, one sentence a clause) or as expert text, the values of
    /// the element found on the connected browser or application offered by search type, and the hosts to connect to.
    /// </summary>
    public class FindExpressionViewModel : PropertyChangeNotification
    {
        private IAutomationHost host;
        private bool isBusy;
        private bool isConnected;
        private string expertText;
        private string expertError;
        private string validationText;
        private RadComboBoxItem browsersComboSelectedItem;
        private FindNarrativeContainerControl activeContainer;

        public FindExpressionViewModel()
        {
            Narratives = new NarrativeContainerList();
            SearchTabs = new ObservableCollection<SearchExpressionTabControl>();
            ExistingHosts = new ObservableCollection<RadComboBoxItem>();
            CurrentDisp = Dispatcher.CurrentDispatcher;
        }

        #region The element

        public ElementNode CurrentNode { get; private set; }

        /// <summary>
        /// The element being edited (a copy of the node's or the remote element's).
        /// </summary>
        public FindExpressionElement ElementInstance { get; private set; }

        /// <summary>
        /// Web for an element of a page, Wpf for one of a WPF application, Html for an element of no page (a remote
        /// recording's).
        /// </summary>
        public TechnologyType CurrentNodeType { get; private set; }

        /// <summary>
        /// The page's address, or the WPF application's executable.
        /// </summary>
        public string PageUrl { get; private set; }

        public string PageName { get; private set; }

        public string ElementName { get; private set; }

        public string ElementType { get; private set; }

        /// <summary>
        /// How many steps use the element.
        /// </summary>
        public string OtherStepsText { get; private set; }

        public bool IsRemote { get; set; }

        public void Load(ElementNode node)
        {
            CurrentNode = node;
            Load((FindExpressionElement)node.NodeData);
            WpfAppNode app = node.GetParentOfKind<INodeData>((int)NodeKind.WpfApplication) as WpfAppNode;
            PageUri page = node.GetParentOfKind<INodeData>((int)NodeKind.PageUri) as PageUri;
            if (app != null)
            {
                CurrentNodeType = TechnologyType.Wpf;
                PageUrl = app.ExecutablePath;
                PageName = app.FriendlyName;
            }
            else if (page != null)
            {
                CurrentNodeType = TechnologyType.Web;
                PageUrl = page.EntireUrl;
                PageName = page.FriendlyName;
            }
        }

        public void Load(FindExpressionElement element)
        {
            ElementInstance = (FindExpressionElement)element.Clone();
            CurrentNodeType = element.TechnologyType == TechnologyType.Wpf ? TechnologyType.Wpf : TechnologyType.Html;
            PageUrl = string.Empty;
            PageName = string.Empty;
        }

        public string GetLivePageUrl()
        {
            return CurrentNodeType == TechnologyType.Wpf ? string.Empty : PageUrl;
        }

        #endregion

        #region The host

        public Dispatcher CurrentDisp { get; set; }

        public IAutomationHost Host
        {
            get { return host; }
            set
            {
                host = value;
                OnPropertyChanged("Host");
            }
        }

        public bool IsConnected
        {
            get { return isConnected; }
            private set
            {
                isConnected = value;
                OnPropertyChanged("IsConnected");
            }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        public string ConnectedStatus { get; private set; }

        /// <summary>
        /// The browsers (the recorder's own first, in bold; the tag a window handle) or applications (the tag a process
        /// id) that run now.
        /// </summary>
        public ObservableCollection<RadComboBoxItem> ExistingHosts { get; private set; }

        public RadComboBoxItem BrowsersComboSelectedItem
        {
            get { return browsersComboSelectedItem; }
            set
            {
                browsersComboSelectedItem = value;
                OnPropertyChanged("BrowsersComboSelectedItem");
            }
        }

        public void LoadExistingBrowsers()
        {
            ExistingHosts.Clear();
            IRecorderWindowManager recorder;
            if (!Orchestrator.Current.Recorders.TryGetValue(TestType.Web, out recorder))
            {
                return;
            }
            if (recorder.GetActiveRecorderOrNull() != null)
            {
                ExistingHosts.Add(new RadComboBoxItem { Content = "Recording browser", FontWeight = FontWeights.Bold });
            }
            foreach (ArtOfTest.Common.Win32.Window window in recorder.GetRunningApplicationInstances(null).Keys.OfType<ArtOfTest.Common.Win32.Window>())
            {
                ExistingHosts.Add(new RadComboBoxItem { Content = window.Caption, Tag = window.Handle });
            }
        }

        public void LoadExistingApps()
        {
            ExistingHosts.Clear();
            IRecorderWindowManager recorder;
            if (!Orchestrator.Current.Recorders.TryGetValue(TestType.Wpf, out recorder))
            {
                return;
            }
            foreach (ProcessViewModel process in recorder.GetRunningApplicationInstances(null).Keys.OfType<ProcessViewModel>())
            {
                ExistingHosts.Add(new RadComboBoxItem { Content = process.DisplayText, Tag = process.ProcessID });
            }
        }

        public void BrowserConnected(IAutomationHost connected, string error)
        {
            Connected(connected, error);
        }

        public void ApplicationConnected(IAutomationHost connected, string error)
        {
            Connected(connected, error);
        }

        private void Connected(IAutomationHost connected, string error)
        {
            CurrentDisp.Invoke(new Action(delegate()
            {
                Host = connected;
                IsBusy = false;
                UpdateUI(error, false);
                UpdateLabels();
            }));
        }

        public void SetDisconnectedState()
        {
            Host = null;
            IsConnected = false;
            SearchTabs.Clear();
            ConnectedStatus = "Not connected";
            OnPropertyChanged("ConnectedStatus");
        }

        #endregion

        #region The narratives

        public NarrativeContainerList Narratives { get; private set; }

        /// <summary>
        /// The values the element found has, one tab a search type.
        /// </summary>
        public ObservableCollection<SearchExpressionTabControl> SearchTabs { get; private set; }

        public string ExpertText
        {
            get { return expertText; }
            set
            {
                expertText = value;
                OnPropertyChanged("ExpertText");
            }
        }

        public string ExpertError
        {
            get { return expertError; }
            private set
            {
                expertError = value;
                OnPropertyChanged("ExpertError");
            }
        }

        public string ValidationText
        {
            get { return validationText; }
            private set
            {
                validationText = value;
                OnPropertyChanged("ValidationText");
            }
        }

        private IFindExpression EditedExpression
        {
            get
            {
                return ElementInstance == null || ElementInstance.FindExpressions.Count == 0 ? null : ElementInstance.FindExpressions.Last().Value;
            }
        }

        private void SetEditedExpression(string[] clauses)
        {
            IFindExpression edited = EditedExpression;
            if (edited == null)
            {
                return;
            }
            FindElementModel.ReplaceEditedExpression(ElementInstance, clauses);
            ElementInstance.ClearUniqueKey();
        }

        /// <summary>
        /// Tells the expression as narrative groups, separated where a chain ends.
        /// </summary>
        public void BuildNarratives()
        {
            Narratives.Clear();
            activeContainer = null;
            IFindExpression edited = EditedExpression;
            if (edited == null)
            {
                return;
            }
            for (int chain = 0; chain <= edited.ChainStops.Count; chain++)
            {
                if (chain > 0)
                {
                    Narratives.AddNarrativeSeparator();
                }
                CreateNarrativeGroup();
                foreach (FindClause clause in edited.GetClauses(chain))
                {
                    activeContainer.AddSentence(new SentenceControl(new FindClauseSentence(clause)));
                }
            }
        }

        /// <summary>
        /// A new empty narrative group, which takes the sentences added next.
        /// </summary>
        public void CreateNarrativeGroup()
        {
            FindNarrativeContainerControl group = new FindNarrativeContainerControl(false);
            group.NarrativeGroupClicked += (s, e) => SetActiveContainer((FindNarrativeContainerControl)s);
            group.NarrativeGroupModified += (s, e) => Validate();
            Narratives.Add(group);
            SetActiveContainer(group);
        }

        private void SetActiveContainer(FindNarrativeContainerControl group)
        {
            if (activeContainer != null)
            {
                activeContainer.UnSelect();
            }
            activeContainer = group;
            group.Select();
        }

        /// <summary>
        /// The clause picked in the selected search tab joins the active narrative group as a sentence.
        /// </summary>
        public void AddSentenceToActiveContainer()
        {
            SearchExpressionTabControl tab = SearchTabs.FirstOrDefault(t => t.IsSelected) ?? SearchTabs.FirstOrDefault();
            FindClause clause = tab == null ? null : tab.SelectedFindClause;
            if (clause == null)
            {
                return;
            }
            if (activeContainer == null)
            {
                CreateNarrativeGroup();
            }
            activeContainer.AddSentence(new SentenceControl(new FindClauseSentence(clause)));
            Validate();
        }

        public void BuildExpertView()
        {
            IFindExpression edited = EditedExpression;
            ExpertText = edited == null ? string.Empty : string.Join(Environment.NewLine, edited.Clauses);
            ExpertError = string.Empty;
        }

        /// <summary>
        /// The expert text (a clause a line, '|' ending a chain) becomes the expression; a clause that doesn't parse is
        /// reported and leaves the expression as it was.
        /// </summary>
        public void ValidateExpertText()
        {
            string[] clauses = (ExpertText ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(c => c.Trim()).Where(c => c.Length > 0).ToArray();
            try
            {
                SetEditedExpression(clauses);
                ExpertError = string.Empty;
                BuildNarratives();
            }
            catch (Exception ex)
            {
                ExpertError = ex.Message;
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// Makes the expression from the narratives and looks for the element on the connected host; when it isn't
        /// found, the sentences the element found by the backup search fails are struck through with its value.
        /// </summary>
        public void Validate()
        {
            Narratives.CleanUp();
            string[] clauses = Narratives.BuildExpression();
            if (clauses.Length > 0)
            {
                SetEditedExpression(clauses);
            }

            foreach (FindNarrativeContainerControl group in Narratives)
            {
                group.ClearErrorSentences();
            }

            if (Host == null)
            {
                ValidationText = "Connect to validate the expression.";
                return;
            }

            if (GetElement() != null)
            {
                ValidationText = "Validation succeeded!";
                return;
            }

            ValidationText = "Validation failed: the expression finds no element.";
            ITargetElement failLocation;
            ITargetElement backup = string.IsNullOrEmpty(ElementInstance.BackupSearchClause) ? null
                : ElementsGenerator.FindUsingBackupXPath(ElementInstance.BackupSearchClause, Host.GetHostRoot(), out failLocation);
            if (backup == null || EditedExpression == null)
            {
                return;
            }

            Dictionary<FindClause, string> errors = new Dictionary<FindClause, string>();
            foreach (FindClause clause in EditedExpression.GetClauses(-1))
            {
                try
                {
                    if (!clause.Match(backup))
                    {
                        errors[clause] = clause.ExtractValue(FindElementModel.SearchTypeOf(clause), backup);
                    }
                }
                catch (Exception ex)
                {
                    TraceInfo.TestStudio.ReportException(ex);
                }
            }
            foreach (FindNarrativeContainerControl group in Narratives.Where(g => !g.IsSeparator))
            {
                group.MarkSentencesInError(errors);
            }
        }

        /// <summary>
        /// The element the expression finds on the connected host or its frames; null when none (or not connected).
        /// </summary>
        public ITargetElement GetElement()
        {
            if (Host == null || ElementInstance == null)
            {
                return null;
            }
            IAutomationHost foundIn;
            return ExecutionUtils.Locate(Host, ElementInstance, out foundIn);
        }

        /// <summary>
        /// Shows what the connected host gives: the values of the element found, by search type; the error of the
        /// connection, when any. suppressNotification leaves the connection state unannounced.
        /// </summary>
        public void UpdateUI(string error, bool suppressNotification)
        {
            SearchTabs.Clear();
            if (suppressNotification)
            {
                isConnected = Host != null;
            }
            else
            {
                IsConnected = Host != null;
            }

            if (!string.IsNullOrEmpty(error))
            {
                ValidationText = error;
            }

            ITargetElement element = GetElement();
            if (element == null)
            {
                return;
            }

            if (element.TechnologyType == TechnologyType.Html)
            {
                AddTab("Attributes", element.ParsedElement.Attributes.AllKeys.Where(k => !string.IsNullOrEmpty(k))
                    .Select(k => new HtmlFindClause(k + "=" + element.ParsedElement.Attributes[k])));
                HtmlFindClause probe = new HtmlFindClause("tagname=x");
                AddTab("Content", new[] { HtmlSearchType.ContentText, HtmlSearchType.InnerText, HtmlSearchType.InnerMarkup }
                    .Select(t => new HtmlFindClause(t.ToString().ToLowerInvariant() + "=" + probe.ExtractValue(t.ToString(), element))));
                AddTab("Tag", new[] { HtmlSearchType.TagName, HtmlSearchType.TagIndex }
                    .Select(t => new HtmlFindClause(t.ToString().ToLowerInvariant() + "=" + probe.ExtractValue(t.ToString(), element))));
            }
            else
            {
                XamlFindClause probe = new XamlFindClause("XamlTag=x");
                AddTab("Properties", new[] { XamlSearchType.Name, XamlSearchType.AutomationId, XamlSearchType.Uid, XamlSearchType.XamlTag, XamlSearchType.TextContent }
                    .Select(t => new XamlFindClause(t + "=" + probe.ExtractValue(t.ToString(), element))));
            }
        }

        private void AddTab<T>(string searchType, IEnumerable<T> clauses) where T : FindClause
        {
            Dictionary<string, FindClause> values = new Dictionary<string, FindClause>();
            foreach (T clause in clauses.Where(c => !string.IsNullOrEmpty(c.Value)))
            {
                values[clause.Name] = clause;
            }
            if (values.Count > 0)
            {
                SearchTabs.Add(new SearchExpressionTabControl(searchType, values));
            }
        }

        public void UpdateLabels()
        {
            ElementName = ElementInstance == null ? string.Empty : ElementInstance.FriendlyName;
            ElementType = ElementInstance == null || ElementInstance.ControlType == null ? string.Empty : ElementInstance.ControlType.Name;
            OtherStepsText = CurrentNode == null ? string.Empty : string.Format("Used in {0} step(s)", CurrentNode.Shadows.Count);
            ConnectedStatus = IsConnected ? "Connected to " + Host.FriendlyName : "Not connected";
            OnPropertyChanged("ElementName");
            OnPropertyChanged("ElementType");
            OnPropertyChanged("OtherStepsText");
            OnPropertyChanged("ConnectedStatus");
            OnPropertyChanged("PageName");
            OnPropertyChanged("PageUrl");
        }

        #endregion
    }
}
