/*
 * Builds the Quick Tasks screen for the element under the host menu. It matches a verification
 * translator to that element, creates the descriptor types offered by the translator and its
 * group, and keeps each quick task that accepts the matched locator element. Those tasks are
 * copied into extraction, verification and wait lists, which QuickTasksMain reads through internal
 * properties. Initialize must run first, since it creates the screen and the three lists that
 * Start refills. Double-clicking a menu item records its descriptor with the item's assigned role
 * and closes the menu.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.UI.RecordingSurface;

namespace ArtOfTest.Common.Surface
{
    internal class QuickTasksApp : IWizzardApp, IMenuApplication
    {
        private IMenu _menuHost;

        private QuickTasksMain _main;

        /// <summary>
        /// Match from the latest LoadQuickTasks call; Start reads it for the title, and it is null
        /// when no translator matched.
        /// </summary>
        TranslatorMatch _currentTranslatorMatch;

        List<QuickTaskMenuItem> _currentVerifications;
        List<QuickTaskMenuItem> _currentSyncs;
        List<QuickTaskMenuItem> _currentExtractions;

        /// <summary>
        /// Initialize creates the three lists once, and each LoadQuickTasks call clears and refills
        /// them, so QuickTasksMain sees the same list instances across calls.
        /// </summary>
        internal List<QuickTaskMenuItem> CurrentVerifications
        {
            get { return _currentVerifications; }
            set { _currentVerifications = value; }
        }

        internal List<QuickTaskMenuItem> CurrentSyncs
        {
            get { return _currentSyncs; }
            set { _currentSyncs = value; }
        }

        internal List<QuickTaskMenuItem> CurrentExtractions
        {
            get { return _currentExtractions; }
            set { _currentExtractions = value; }
        }

        #region IWizzardApp Members

        /// <summary>
        /// Refills the task lists, titles the screen with the matched translator's name when there
        /// is one, and builds the UI from the lists; without a translator the title keeps its
        /// previous text.
        /// </summary>
        public IWizzardScreen Start()
        {
            LoadQuickTasks();

            if (_currentTranslatorMatch != null && _currentTranslatorMatch.Translator != null)
            {
                _main.TitleText.Text = _currentTranslatorMatch.Translator.Name;
            }

            _main.LoadQuickTaskUI();

            return _main;
        }

        #endregion

        /// <summary>
        /// Refreshes HTML elements, matches a translator and splits its quick tasks into
        /// extraction, verification and wait lists, emptied first. Any exception is traced and
        /// swallowed.
        /// </summary>
        private void LoadQuickTasks()
        {
            try
            {
                _currentSyncs.Clear();
                _currentVerifications.Clear();
                _currentExtractions.Clear();

                // Only Html-technology elements are refreshed before the translator is matched.
                if (_menuHost.CurrentElement.Element.TechnologyType == TechnologyType.Html)
                {
                    _menuHost.CurrentElement.Element.Refresh();
                }

                // see if we have a translator mac for this element.
                _currentTranslatorMatch = _menuHost.Manager.TranslationManager.MatchTranslator(
                                            _menuHost.CurrentElement.Element,
                                            TranslatorSupportTypes.Verification);

                // A match without a locator element produces no tasks, and the failure is only
                // traced.
                if (_currentTranslatorMatch != null && _currentTranslatorMatch.LocatorElement != null)
                {
                    List<QuickTaskMenuItem> quickTasks = GetVerificationsQuickTasks(_currentTranslatorMatch);

                    // filter by role
                    QuickTaskMenuItem modifiedCopy;
                    // One task can land in several lists. A role with both the Extraction and
                    // Verification flags yields two copies, each with its own AssignedRole. The
                    // switch below has only a default branch, so it adds a Wait copy of every
                    // task. For example, a task whose Role is Extraction|Verification appears in
                    // all three lists.
                    foreach (QuickTaskMenuItem item in quickTasks)
                    {
                        if ((item.Task.Role & QuickTaskRole.Extraction) == QuickTaskRole.Extraction)
                        {
                            // A clone is taken so that each list entry carries its own
                            // AssignedRole while sharing the same IQuickTask.
                            modifiedCopy = item.Clone();
                            modifiedCopy.AssignedRole = VerificationDescriptorRole.Extraction;
                            _currentExtractions.Add(modifiedCopy);
                        }

                        if ((item.Task.Role & QuickTaskRole.Verification) == QuickTaskRole.Verification)
                        {
                            modifiedCopy = item.Clone();
                            modifiedCopy.AssignedRole = VerificationDescriptorRole.Verification;
                            _currentVerifications.Add(modifiedCopy);
                        }

                        switch (item.Task.Role)
                        {
                            default:
                                modifiedCopy = item.Clone();
                                modifiedCopy.AssignedRole = VerificationDescriptorRole.Wait;
                                _currentSyncs.Add(modifiedCopy);
                                break;
                        }
                    }
                }
                else
                {
                    TraceInfo.Error.WriteLine("LoadQuickTasks: TranslatorMatch was null for element '{0}'", _menuHost.CurrentElement);
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.WriteException(ex, null);
            }
        }

        /// <summary>
        /// Collects tasks from the translator's verification provider first and then from the
        /// group's; both sets are tested against the same locator element, and duplicates are kept.
        /// </summary>
        private List<QuickTaskMenuItem> GetVerificationsQuickTasks(TranslatorMatch match)
        {
            List<QuickTaskMenuItem> quickTasks = new List<QuickTaskMenuItem>();

            if (match.Translator.HasVerificationProvider)
            {
                quickTasks.AddRange(GetQuickTaskMenuItemFromTypes(match.Translator.VerificationProvider.GetVerifications(), match.LocatorElement));
            }

            if (match.Group.HasVerificationProvider)
            {
                quickTasks.AddRange(GetQuickTaskMenuItemFromTypes(match.Group.VerificationProvider.GetVerifications(), match.LocatorElement));
            }

            return quickTasks;
        }

        /// <summary>
        /// Creates each descriptor type through its parameterless constructor and keeps only the
        /// quick tasks whose Initialize accepts the element. An exception from a type is swallowed
        /// and that type is skipped, but any tasks it added before the exception stay in the list.
        /// </summary>
        private QuickTaskMenuItem[] GetQuickTaskMenuItemFromTypes(Type[] types, ITargetElement element)
        {
            List<QuickTaskMenuItem> menuItems = new List<QuickTaskMenuItem>();

            AutomationDescriptor desc;
            QuickTaskMenuItem item;
            foreach (Type type in types)
            {
                try
                {
                    desc = (AutomationDescriptor)Activator.CreateInstance(type);

                    if (desc.HasQuickTasks)
                    {
                        foreach (IQuickTask quickTask in desc.QuickTasks.GetQuickTasks())
                        {
                            // this makes sure the node supports this element, if
                            // we have a 'hasChildren' task, make sure this node has 
                            // a child!
                            if (quickTask.Initialize(element))
                            {
                                item = new QuickTaskMenuItem(quickTask);
                                menuItems.Add(item);
                            }
                        }
                    }
                }
                catch
                {
                }
            }

            return menuItems.ToArray();
        }

        /// <summary>
        /// Handles a double-click on a menu item, taking the sender as the QuickTaskMenuItem. Only
        /// tasks whose GetTask returns a VerificationDescriptor are recorded, after their role is
        /// set from AssignedRole. The menu is exited in every case, whether a task was recorded or
        /// not.
        /// </summary>
        private void qi_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            QuickTaskMenuItem item = (QuickTaskMenuItem)sender;

            if (item != null)
            {
                VerificationDescriptor desc = item.Task.GetTask() as VerificationDescriptor;
                if (desc != null)
                {
                    desc.SetRole(item.AssignedRole);

                    _menuHost.Manager.TranslationManager.InvokeRecordDescriptors(new AutomationDescriptor[] { desc });
                }
            }

            _menuHost.Exit();
        }

        #region IMenuApplication Members

        /// <summary>
        /// Creates the QuickTasksMain screen with this app as its owner and allocates the three
        /// lists that LoadQuickTasks clears; Start depends on both.
        /// </summary>
        public void Initialize(IMenu menuHost)
        {
            _menuHost = menuHost;

            _main = new QuickTasksMain(this);

            _currentSyncs = new List<QuickTaskMenuItem>();
            _currentVerifications = new List<QuickTaskMenuItem>();
            _currentExtractions = new List<QuickTaskMenuItem>();
        }

        #endregion

        #region IApplication Members

        /// <summary>
        /// Icons are rebuilt from relative resource paths on each read.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapSource ApplicationIcon
        {
            get { return new System.Windows.Media.Imaging.BitmapImage(new Uri(@"..\Resources\MenuApps\button_quicktask.png", UriKind.Relative)); }
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIconRollover
        {
            get { return new System.Windows.Media.Imaging.BitmapImage(new Uri(@"..\Resources\MenuApps\button_quicktask_on.png", UriKind.Relative)); }
        }

        public string DisplayName
        {
            get { return "Quick Tasks"; }
        }

        #endregion

        #region IMenuApplication Members

        public IMenu Menu
        {
            get { return _menuHost; }
        }

        #endregion

        #region IApplication Members

        public bool SupportsFreezeMode
        {
            get { return true; }
        }

        #endregion

        #region IAppPointer Members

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

    /// <summary>
    /// Wraps one IQuickTask with its display text and the role under which it will be recorded.
    /// </summary>
    internal class QuickTaskMenuItem
    {
        #region Fields (3)

        ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask _quickTask;
        VerificationDescriptorRole _assignedRole;
        string _text;

        #endregion Fields 

        #region Constructors (2) 

        /// <summary>
        /// Copies the task and the text but not AssignedRole, so a copy starts with the enum's
        /// default role until the caller assigns one, as LoadQuickTasks does after every Clone.
        /// </summary>
        public QuickTaskMenuItem(QuickTaskMenuItem menuItem)
        {
            _quickTask = menuItem.Task;
            Text = menuItem.Text;
        }

        /// <summary>
        /// Builds one-line display text. CR and LF become spaces, and text longer than 75
        /// characters is cut to 75 plus "...". The first character is lowercased when the text has
        /// at least two characters. For example, a 100-character text starting "Verify" becomes 78
        /// characters starting "verify".
        /// </summary>
        public QuickTaskMenuItem(ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask quickTask)
        {
            string text = quickTask.GetDisplayText();

            text = text.Replace('\n', ' ');
            text = text.Replace('\r', ' ');

            if (text.Length > 75)
            {
                text = text.Substring(0, 75) + "...";
            }

            if (text.Length > 1)
            {
                text = String.Format("{0}{1}", char.ToLower(text[0]), text.Substring(1));
            }

            _text = text;
            _quickTask = quickTask;
        }

        #endregion Constructors 

        #region Methods (1) 

        public QuickTaskMenuItem Clone()
        {
            return new QuickTaskMenuItem(this);
        }

        #endregion Methods 

        #region Properties (3) 

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask Task
        {
            get { return _quickTask; }
        }

        public VerificationDescriptorRole AssignedRole
        {
            get { return _assignedRole; }
            set { _assignedRole = value; }
        }

        #endregion Properties 
    }

    /// <summary>
    /// Observable list type for menu items; it adds no members of its own.
    /// </summary>
    internal class QuickTaskMenuItemCollection : System.Collections.ObjectModel.ObservableCollection<QuickTaskMenuItem>
    {

    }
}
