/*
 * Offers the quick tasks that apply to the element under the menu host, split into verification,
 * sync and extraction lists. Initialize must run first: it stores the host, builds the main screen
 * and creates the three lists. Start then refills the lists through LoadQuickTasks. That method
 * matches a translator for the element, gathers tasks from the verification providers of the
 * translator and its group, and clones each task once per role flag it carries. The screen title
 * takes the translator name when one is matched, and the main screen's UI is loaded before it is
 * returned.
 */
namespace ArtOfTest.Common.Surface
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.Translation;
    using ArtOfTest.Common.Design.UI;

    /// <summary>
    /// Implementation of IWizzardApp that provides user a quick way to access 
    /// arbitrary tasks for an element.
    /// </summary>
    internal class QuickTasksApp : IWizzardApp
    {
        #region Fields

        private IMenu _menuHost;
        private QuickTasksMain _main;
        private TranslatorMatch _currentTranslatorMatch;
        #endregion

        #region IWizardApp Members
        /// <summary>
        /// LoadQuickTasks fills this list in place with Clear and Add, so a reference taken from it
        /// stays tied to the live list unless the setter replaces it.
        /// </summary>
        internal List<QuickTaskMenuItem> CurrentVerifications {
            get { return this._currentVerifications; }
            set { this._currentVerifications = value; }
        }

        internal List<QuickTaskMenuItem> CurrentSyncs {
            get { return this._currentSyncs; }
            set { this._currentSyncs = value; }
        }

        internal List<QuickTaskMenuItem> CurrentExtractions {
            get { return this._currentExtractions; }
            set { this._currentExtractions = value; }
        }

        public IWizzardScreen Start()
        {
            // Loading comes first so the title and the UI built below see the fresh match and
            // lists.
            this.LoadQuickTasks();
            if (this._currentTranslatorMatch != null && this._currentTranslatorMatch.Translator != null)
            {
                this._main.TitleText.Text = this._currentTranslatorMatch.Translator.Name;
            }

            this._main.LoadQuickTaskUI();
            return this._main;
        }
            
        private void LoadQuickTasks()
        {
            try
            {
                // Lists are emptied on every load so repeated Start calls do not pile up entries
                // from earlier elements.
                this._currentSyncs.Clear();
                this._currentVerifications.Clear();
                this._currentExtractions.Clear();

                // For Win elements the element is refreshed before translator matching so the
                // match works from its current state.
                if (this._menuHost.CurrentElement.Element.TechnologyType == TechnologyType.Win)
                {
                    // This is required for lightning rod because it created below
                    // uses the current element information as reported in OLE
                    // Refresh will fix this problem.
                    this._menuHost.CurrentElement.Element.Refresh();
                }
                
                this._currentTranslatorMatch = this._menuHost.Manager.TranslationManager.MatchTranslator(
                                                                                        this._menuHost.CurrentElement.Element, 
                                                                                        TranslatorSupportTypes.VerificationProvider);

                // The lists are filled only when a match with a locator element is found.
                if (this._currentTranslatorMatch != null && this._currentTranslatorMatch.LocatorElement != null)
                {
                    // A task whose Role holds both Verify and Sync yields two clones, one in the
                    // verification list and one in the sync list, each with that single
                    // AssignedRole; a task with none of the three flags is dropped.
                    List<QuickTaskMenuItem> menuItems = this.GetVerificationsQuickTasks(this._currentTranslatorMatch);

                    foreach(QuickTaskMenuItem qt in menuItems)
                    {
                        if ((qt.Task.Role & VerificationDescriptorRole.Extraction) == VerificationDescriptorRole.Extraction)
                        {
                            QuickTaskMenuItem qti = qt.Clone();
                            qti.AssignedRole = VerificationDescriptorRole.Extraction;
                            this._currentExtractions.Add(qti);
                        }
                        if ((qt.Task.Role & VerificationDescriptorRole.Verify) == VerificationDescriptorRole.Verify)
                        {
                            QuickTaskMenuItem qti = qt.Clone();
                            qti.AssignedRole = VerificationDescriptorRole.Verify;
                            this._currentVerifications.Add(qti);
                        }
                        if ((qt.Task.Role & VerificationDescriptorRole.Sync) == VerificationDescriptorRole.Sync)
                        {
                            QuickTaskMenuItem qti = qt.Clone();
                            qti.AssignedRole = VerificationDescriptorRole.Sync;
                            this._currentSyncs.Add(qti);
                        }
                    }
                }
                else
                {
                    TraceInfo.Trace(String.Format("LoadQuickTasks: TranslatorMatch was null for element '{0}'",
                        this._menuHost.CurrentElement.ToString()));
                }
            }
            catch (Exception e)
            {
                // Any exception here is only traced, so Start still shows the screen with whatever
                // the lists hold at that point.
                TraceInfo.TraceException(e, "LoadQuickTasks");
            }
        }

        /// <summary>
        /// Translator tasks come before group tasks in the result; each provider's types are turned
        /// into menu items against the match's locator element.
        /// </summary>
        private List<QuickTaskMenuItem> GetVerificationsQuickTasks(TranslatorMatch match)
        {
            List<QuickTaskMenuItem> output = new List<QuickTaskMenuItem>();

            if (match.Translator.HasVerificationProvider)
            {
                output.AddRange(this.GetQuickTaskMenuItemFromTypes(
                            match.Translator.VerificationProvider.GetVerifications(), match.LocatorElement));
            }

            // If the group has verifications to offer grab them as well
            if (match.Group.HasVerificationProvider)
            {
                output.AddRange(this.GetQuickTaskMenuItemFromTypes(
                            match.Group.VerificationProvider.GetVerifications(), match.LocatorElement));
            }

            return output;
        }

        /// <summary>
        /// Each type is created through its parameterless constructor and cast to
        /// AutomationDescriptor; only tasks whose Initialize accepts the element become menu items.
        /// Any exception for a type is swallowed, so that type contributes the items added before
        /// the failure and the loop moves on to the next type.
        /// </summary>
        private QuickTaskMenuItem[] GetQuickTaskMenuItemFromTypes(Type[] types, ITargetElement element)
        {
            var menuItems = new List<QuickTaskMenuItem>();
            foreach (Type t in types)
            {
                try
                {
                    AutomationDescriptor desc = (AutomationDescriptor)Activator.CreateInstance(t);
                    if (desc.HasQuickTasks)
                    {
                        foreach (IQuickTask qt in desc.QuickTasks.GetQuickTasks())
                        {
                            if (qt.Initialize(element))
                            {
                                var menuItem = new QuickTaskMenuItem(qt);
                                menuItems.Add(menuItem);
                            }
                        }
                    }
                }
                catch
                {
                    // fail silent 
                }
            }

            return menuItems.ToArray();
        }

        /// <summary>
        /// Records the clicked item's task as a descriptor with the item's assigned role, then
        /// closes the menu; the menu closes even when the sender is not a QuickTaskMenuItem, in
        /// which case nothing is recorded.
        /// </summary>
        private void qi_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            QuickTaskMenuItem qti = sender as QuickTaskMenuItem;
            if (qti != null)
            {
                // The assigned role is applied here because one task can back several items, each
                // listed under a different role.
                VerificationDescriptor vd = qti.Task.GetTask() as VerificationDescriptor;
                vd.SetRole(qti.AssignedRole);
                this._menuHost.Manager.TranslationManager.InvokeRecordDescriptors(vd);
            }
            this._menuHost.Exit();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Must run before Start, which dereferences the host, the main screen and these lists.
        /// </summary>
        public void Initialize(IMenu menuHost)
        {
            this._menuHost = menuHost;
            this._main = new QuickTasksMain(this);
            this._currentSyncs = new List<QuickTaskMenuItem>();
            this._currentVerifications = new List<QuickTaskMenuItem>();
            this._currentExtractions = new List<QuickTaskMenuItem>();
        }
        #endregion

        #region IMenuApplication Members

        List<QuickTaskMenuItem> _currentVerifications;
        List<QuickTaskMenuItem> _currentSyncs;
        List<QuickTaskMenuItem> _currentExtractions;

        /// <summary>
        /// Each read builds a new image from a relative path.
        /// </summary>
        public BitmapSource ApplicationIcon
        {
            get { return new BitmapImage(new Uri(@"..\Resources\MenuApps\button_quicktask.png", UriKind.Relative)); }
        }

        public BitmapSource ApplicationIconRollover
        {
            get { return new BitmapImage(new Uri(@"..\Resources\MenuApps\button_quicktask_on.png", UriKind.Relative)); }
        }

        public string DisplayName
        {
            get { return "Quick Tasks"; }
        }

        /// <summary>
        /// Returns the menu that the app is associated.
        /// </summary>
        public IMenu Menu { get { return this._menuHost; } }

        /// <summary>
        /// True if this application supports freeze mode, false otherwise.
        /// </summary>
        public bool SupportsFreezeMode
        {
            get { return true; }
        }

        public TechnologyType Technology
        {
            get { return TechnologyType.Web; }
        }

        public bool TechnologySpecific
        {
            get { return false; }
        }

        #endregion
    }
}
