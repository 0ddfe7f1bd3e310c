/*
 * Exposes the element operations and element-loading events of a FileSystemProvider to the rest of
 * the project model. Add, refresh, code generation and test-as-step fixes are passed straight to
 * the provider, while the five provider events are re-raised through virtual On methods that
 * subclasses can override. Handlers are attached in the constructor and detached in CleanUp, which
 * must detach them before the provider reference is cleared. TryMatchMergedElement looks an
 * element up in the provider's element tree by its branch.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using System;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers.Modules
{
    public class ElementsModule : ModuleBase
    {
        #region Fields

        private FileSystemProvider _fileSystemProvider;

        #endregion //---------------------*--Fields--*--------------------//

        #region Events

        /// <summary>
        /// These events are raised in the order the provider raises them; this module adds no
        /// ordering of its own.
        /// </summary>
        public event Action BeforeElementsLoad;
        public event Action<LightElementNode> ElementLoaded;
        public event Action ElementsLoaded;
        public event Action ElementsReplacementStarted;
        public event Action ElementsReplacementEnded;

        #endregion //---------------------*--Events--*--------------------//

        #region Constructs

        /// <summary>
        /// Hooking in the constructor means any provider event raised afterward reaches this
        /// module's subscribers until CleanUp runs.
        /// </summary>
        internal ElementsModule(FileSystemProvider provider)
        {
            _fileSystemProvider = provider;
            HookFileSystemProvider();
        }

        #endregion //---------------------*--Constructs--*--------------------//

        #region Properties

        protected FileSystemProvider FileSystemProvider
        {
            get
            {
                return _fileSystemProvider;
            }
        }

        protected override Project Project
        {
            get
            {
                return FileSystemProvider.OwnerProject;
            }
        }

        #endregion //---------------------*--Properties--*--------------------//

        #region Methods

        public void AddElementDescriptor(ElementDescriptor desc, string filePath)
        {
            FileSystemProvider.AddElementDescriptor(desc, filePath);
        }

        public void RefreshElements()
        {
            FileSystemProvider.RefreshElements();
        }

        public void GenerateElementsCode()
        {
            FileSystemProvider.GenerateElementsCode();
        }

        public void FixTestAsStepActionDescriptor(ExecuteTestActionDescriptor testAsStep)
        {
            FileSystemProvider.FixTestAsStepActionDescriptor(testAsStep);
        }

        /// <summary>
        /// The order matters: UnHookFileSystemProvider goes through the FileSystemProvider
        /// property, so it must run while the field still holds the provider.
        /// </summary>
        internal override void CleanUp()
        {
            UnHookFileSystemProvider();
            base.CleanUp();
            _fileSystemProvider = null;
        }

        /// <summary>
        /// Builds the element's branch and searches the provider's element tree for a matching
        /// node; on a match, target holds that node's descriptor and the result is true. Any
        /// exception from building the branch or searching is swallowed, leaving target null and
        /// returning false, so callers only need to check the return value.
        /// </summary>
        public bool TryMatchMergedElement(ElementDescriptor element, out ElementDescriptor target)
        {
            target = null;
            try
            {
                ElementNode childNode = element.GetBranch();
                ElementNode lastMach = FileSystemProvider.ElementsProvider.ElementsTree.Find(childNode);
                if (lastMach != null)
                {
                    target = lastMach.GetElementDescriptor();
                    return true;
                }
            }
            catch
            {
                
            }
            return false;
        }

        #region Daisy-chained events

        /// <summary>
        /// Each subscription here has a matching removal in UnHookFileSystemProvider; adding an
        /// event in one place without the other leaves a handler attached after CleanUp.
        /// </summary>
        private void HookFileSystemProvider()
        {
            FileSystemProvider.BeforeElementsLoad += OnBeforeElementsLoad;
            FileSystemProvider.ElementLoaded += OnElementLoaded;
            FileSystemProvider.ElementsLoaded += OnElementsLoaded;
            FileSystemProvider.ElementsReplacementStarted += OnElementsReplacementStarted;
            FileSystemProvider.ElementsReplacementEnded += OnElementsReplacementEnded;
        }

        private void UnHookFileSystemProvider()
        {
            FileSystemProvider.BeforeElementsLoad -= OnBeforeElementsLoad;
            FileSystemProvider.ElementLoaded -= OnElementLoaded;
            FileSystemProvider.ElementsLoaded -= OnElementsLoaded;
            FileSystemProvider.ElementsReplacementStarted -= OnElementsReplacementStarted;
            FileSystemProvider.ElementsReplacementEnded -= OnElementsReplacementEnded;
        }

        /// <summary>
        /// The null check skips raising when nothing has subscribed; each of the relay methods
        /// below uses the same pattern.
        /// </summary>
        protected virtual void OnElementsLoaded()
        {
            if (ElementsLoaded != null)
            {
                ElementsLoaded();
            }
        }

        protected virtual void OnElementsReplacementStarted()
        {
            if (ElementsReplacementStarted != null)
            {
                ElementsReplacementStarted();
            }
        }

        protected virtual void OnElementsReplacementEnded()
        {
            if (ElementsReplacementEnded != null)
            {
                ElementsReplacementEnded();
            }
        }

        protected virtual void OnElementLoaded(LightElementNode lightElement)
        {
            if (ElementLoaded != null)
            {
                ElementLoaded(lightElement);
            }
        }

        protected virtual void OnBeforeElementsLoad()
        {
            if (BeforeElementsLoad != null)
            {
                BeforeElementsLoad();
            }
        }

        #endregion //---------------------*--Daisy-chained Events--*--------------------//

        #endregion //---------------------*--Methods--*--------------------//
    }
}
