/*
 * Builds a tree of view models that mirrors project elements. Each constructor wraps one element
 * and eagerly builds its whole subtree: folder and project children are wrapped recursively, code
 * files are skipped, and tests are tagged with their kind and license allowance. Siblings are kept
 * grouped by element type, with non-tests ahead of tests, and each group is ordered by name. A
 * folder's enabled state is derived from its children, so a change on any node raises change
 * notifications up through its ancestors.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media.Imaging;
using Telerik.Licensing;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    public class ProjectTreeViewItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Static images, loaded once and shared by every node.
        /// </summary>
        private static readonly BitmapImage ProjectImage = new BitmapImage(new Uri("pack://application:,,,/ArtOfTest.WebAii.Design;component/Resources/ProjectIcon.png"));
        private static readonly BitmapImage FolderImage = new BitmapImage(new Uri("pack://application:,,,/ArtOfTest.WebAii.Design;component/Resources/Folder.png"));
        private static readonly BitmapSource DefaultTestImage = new BitmapImage(new Uri("pack://application:,,,/ArtOfTest.WebAii.Design;component/Resources/TestIcon.png"));

        private readonly LightProjectElement element;

        private ProjectViewItemKind itemKind;
        private ProjectTreeViewItemViewModel parent;
        private readonly ObservableCollection<ProjectTreeViewItemViewModel> children = new ObservableCollection<ProjectTreeViewItemViewModel>();
        private bool isEnabled = true;
        private bool isExpanded = true;


        public ProjectTreeViewItemViewModel(LightProjectElement element, ProjectTreeViewItemViewModel parent = null)
        {
            this.element = element;
            // Children are built before this node's parent is stored. Each child receives this
            // node as its parent, so the child's Parent is valid.
            PopulateChildren();

            this.parent = parent;
            // Set inside the constructor, before the parent's PopulateChildren can override it
            // with false for a disallowed test. Reversing that order would re-enable such tests.
            IsAllowedBySku = true;
        }

        public ObservableCollection<ProjectTreeViewItemViewModel> Children
        {
            get { return children; }
        }

        public string DisplayName
        {
            get { return element.FriendlyName; }
        }

        public string TestTypeStr
        {
            get
            {
                if (element is LightTest)
                    return (element as LightTest).TestType.ToString();

                return "NotSet"; 
            }
        }

        public ProjectTreeViewItemViewModel Parent
        {
            get { return parent; }
        }

        public ProjectViewItemKind ItemKind
        {
            get { return itemKind; }
            set { itemKind = value; }
        }

        public bool InDevelopment
        {
            // ItemKind is LightTest only when a parent's PopulateChildren assigned it from a
            // LightTest element, so the cast here matches that element.
            get { return this.ItemKind == ProjectViewItemKind.LightTest && (this.element as LightTest).InDevelopment; }
        }

        public Int32 ItemKindValue
        {
            get
            {
                // Numeric rank of the kind: project 0, folder 1, test and code-behind 2. Any other
                // kind also yields 0.
                switch (itemKind)
                {
                    case ProjectViewItemKind.Project:
                        return 0;
                    case ProjectViewItemKind.Folder:
                        return 1;
                    case ProjectViewItemKind.LightTest:
                    case ProjectViewItemKind.CodeBehind:
                        return 2;
                    default:
                        return 0;
                }
            }
        }

        public BitmapSource Image
        {
            get { return GetImage(); }
        }

        public LightProjectElement Element
        {
            get { return element; }
        }

        public bool IsEnabled
        {
            get
            {
                // A node that is not allowed by the SKU is disabled, whatever its field or
                // children say.
                if (!this.IsAllowedBySku)
                {
                    return false;
                }

                if (Element is LightFolder)
                {
                    // A folder is enabled when any child is enabled, checked recursively. An empty
                    // folder is disabled, and its own isEnabled field is ignored.
                    foreach (ProjectTreeViewItemViewModel child in Children)
                    {
                        if (child.IsEnabled)
                            return true;
                    }
                    return false;
                }
                else
                {
                    return isEnabled;
                }
            }
            set
            {
                // Notifies only on a real change. Because folder values depend on their children,
                // every ancestor up to the root raises IsEnabled too.
                if (isEnabled != value)
                {
                    isEnabled = value;
                    
                    var currentViewModel = this.Parent;
                    while (currentViewModel != null)
                    {
                        // force parent to raise IsEnabled property changed
                        currentViewModel.OnPropertyChanged(() => currentViewModel.IsEnabled);
                        currentViewModel = currentViewModel.Parent;
                    }

                    // raise IsEnabled for itself
                    OnPropertyChanged(() => IsEnabled);
                }
            }
        }

        public bool IsAllowedBySku { get; set; }

        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }
            set
            {
                
                // Starts true, so the tree is shown expanded. Notifies only on a real change.
                if (isExpanded != value)
                {
                    isExpanded = value;
                    OnPropertyChanged(() => IsExpanded);
                }
            }
        }


        private BitmapSource GetImage()
        {
            // Project is tested before folder, because PopulateChildren also treats a project as a
            // folder; this way it gets its own icon. Any other element gets no image.
            if (Element is LightProject)
                return ProjectImage;
            if (Element is LightFolder)
                return FolderImage;

            if (Element is LightTest)
            {
                return GetTestIcon(Element as LightTest);
            }
            return null;
        }

        private BitmapSource GetTestIcon(LightTest test)
        {
            // Falls back to the default test icon unless an Orchestrator is current and has a
            // package registered for the test type. In that case the package's SmallIcon is used.
            BitmapSource s = DefaultTestImage;

            if (Orchestrator.Current != null)
            {
                TestType t = test.TestType;
                // Manual tests may report Wpf or Web (the default type of a test whose type is unknown) as their type, so they are mapped to
                // Manual before the package icon lookup.
                if (t == TestType.Wpf || t == TestType.Web)
                {
                    if (test.IsManual)
                    {
                        t = TestType.Manual;
                    }
                }

                if (Orchestrator.Current.Packages.TryGetValue(t, out var p))
                    s = p.SmallIcon;
            }

            return s;
        }


        private void PopulateChildren()
        {
            // Only folder-like elements have children. ItemKind is set here, so a node's kind
            // depends on this method or on its parent's.
            LightFolder folder = element as LightFolder;
            if (folder != null)
            {
                ItemKind = element is LightProject ? ProjectViewItemKind.Project : ProjectViewItemKind.Folder;

                foreach (var childElement in folder.Children)
                {
                    if (childElement is LightCodeFile)
                    {
                        // skip handled inside the test element            
                        continue;
                    }

                    // Each child's constructor populates its own subtree before the child is
                    // sorted in here.
                    ProjectTreeViewItemViewModel itemViewModel = new ProjectTreeViewItemViewModel(childElement, this);
                    LightTest testElement = childElement as LightTest;
                    if (testElement != null)
                    {
                        itemViewModel.ItemKind = ProjectViewItemKind.LightTest;

                        var testTypeStr = testElement.TestType.ToString();

                        // The license check goes by the test type's name string.
                        if (!LicenseManager.SkuManager.IsTestTypeAllowedByActiveSku(testTypeStr))
                        {
                            itemViewModel.IsAllowedBySku = false;
                        }
                    }

                    this.AddOrInsertToChildren(itemViewModel);
                }
            }
        }

        /// <summary>
        /// Inserts the item before the first sibling of the same exact element type whose name
        /// compares greater than or equal to its name, ignoring case. Example: children [Folder
        /// "b", Test "x"]; adding Folder "a" matches "b" and is inserted at index 0. With an equal
        /// name, the new item goes before the existing one.
        /// </summary>
        private void AddOrInsertToChildren(ProjectTreeViewItemViewModel itemViewModel)
        {
            var insertIndex = -1;

            // A deferred query, evaluated again by the foreach and by Count below.
            var items = from item in Children.OfType<ProjectTreeViewItemViewModel>()
                        where item.Element.GetType() == itemViewModel.Element.GetType()
                        select item;

            foreach (var item in items)
            {
                if (String.Compare(item.DisplayName, itemViewModel.DisplayName, true) >= 0)
                {
                    insertIndex = Children.IndexOf(item);
                    break;
                }
            }

            if (insertIndex < 0)
            {
                // A test with no greater-named test sibling goes to the end.
                if (itemViewModel.Element is LightTest)
                {
                    Children.Add(itemViewModel);
                }
                else
                {
                    // insert before all tests
                    var firstTest = Children.FirstOrDefault(item => item.Element is LightTest);
                    if (firstTest == null)
                    {
                        Children.Add(itemViewModel);
                    }
                    else
                    {
                        // Uses the number of same-type siblings as the index, relying on them
                        // being the first entries. Example: children [Folder "a", Test "x"];
                        // adding Folder "c" finds no match, so index = 1 and it lands just before
                        // the test.
                        var index = items.Count();
                        Children.Insert(index, itemViewModel);
                    }
                }
            }
            else
            {
                Children.Insert(insertIndex, itemViewModel);
            }
        }
    }
}
