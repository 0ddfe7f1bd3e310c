/*
 * Holds an application's visual tree. Refresh fetches the tree text from the managed proxy and
 * rebuilds the elements through XamlTreeBuilder. It then points the tree's own scoped VisualFind
 * at the new root and stores a hash of the text. Later refreshes send that hash, and an empty
 * reply counts as no change.
 */
using System;
using System.Windows.Resources;
using System.Security.Cryptography;

namespace ArtOfTest.WebAii.Silverlight
{
    public sealed class VisualTree
    {
        #region Fields


        IApplication _parentApp;
        XamlTreeBuilder _builder;
        VisualFind _find;
        string _tree;
        string _lastHash;
        /// <summary>
        /// Set to 1 while a rebuild is running, using Interlocked.Exchange, so that overlapping
        /// refreshes do not build at the same time.
        /// </summary>
        int _refreshing = 0;

        bool _neverRefreshed = true;


        #endregion
        internal VisualTree(IApplication app)
        {
            _parentApp = app;
            _find = new VisualFind(null, app);
            _builder = new XamlTreeBuilder(app);
            
        }

        #region Methods
        #region Public

        /// <summary>
        /// Re-reads the visual tree and re-applies all the search logic
        /// </summary>
        /// <returns>bool - a value indicating whether the Visual Tree has changed since the last time it was refreshed</returns>
        public bool Refresh()
        {
            // The first call fetches the whole tree. After that, an empty reply for the last hash
            // returns false and leaves the built elements and the stored hash as they were.
            if (_neverRefreshed)
            {
                _tree = _parentApp.ManagedProxy.GetVisualTree(Root);
                return Refresh(_tree);
            }
            else
            {
                _tree = _parentApp.ManagedProxy.GetVisualTree(Root, _lastHash);
                return (!string.IsNullOrEmpty(_tree)) && Refresh(_tree);
            }
        }

        internal bool Refresh(string xamlTree)
        {
            // A concurrent caller gets false at once instead of waiting.
            if (System.Threading.Interlocked.Exchange(ref _refreshing, 1) == 1)
            {
                // Something is concurrently trying to refresh
                return false;
            }

            try
            {
                _tree = xamlTree;

                _builder.BuildDomTree(_tree, true);

                // The root is assigned after the build so the scoped find searches the new tree
                // rather than the old one.
                Find.SearchRoot = Root;

                _lastHash = XamlTreeBuilder.GenerateHash(_tree);

                _neverRefreshed = false;

                return true;
            }
            finally
            {
                // Cleared in finally, so a build that throws does not block later refreshes.
                _refreshing = 0;
            }
        }
        #endregion
        #endregion
        #region Properties
        #region Public

        public FrameworkElement Root
        {
            get { return _builder.Root; }
        }

        public VisualFind Find
        {
            get { return _find; }
        }

        internal string LastHash
        {
            get { return _lastHash; }
        }

        #endregion
        internal string TreeAsString
        {
            get
            {
                return _tree;
            }
        }
        #endregion
    }

    public class VisualTreeUnavailableException : Exception
    {
        public VisualTreeUnavailableException(string message, Exception inner) : base(message, inner) { }
    }
}
