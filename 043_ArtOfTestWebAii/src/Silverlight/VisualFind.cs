/*
 * Finds elements of an application's visual tree by text content, type, name, automation id,
 * custom predicate or find expression, and turns automation reference paths back into elements. A
 * find is either unscoped or scoped to a root element. An unscoped find searches the application's
 * main tree and then its popup trees, handing each search to that tree's own find. A scoped find,
 * such as the one each VisualTree owns, lets the base tree crawler search under its root. Single
 * lookups pass a miss to ReturnOrThrow, where Strategy chooses between waiting, a proxy, null or
 * an exception. A found element gets a VisualFindInfo so it can be searched for again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Web;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Exceptions;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Xaml;
using System.Windows;
using System.Windows.Controls.Primitives;




namespace ArtOfTest.WebAii.Silverlight
{
    public sealed class VisualFind:
        TreeCrawler<FrameworkElement, XamlFindExpression, XamlFindClause>
    {
        /// <summary>
        /// The application whose trees and popups are searched; when it is null the constructor
        /// sets the return-null strategy.
        /// </summary>
        IApplication _parentApp;
        FindStrategy _strategy;
        /// <summary>
        /// How long, in milliseconds, a proxy made under AlwaysWaitForElementsVisible waits to
        /// become visible. It is 30000 unless changed through WaitOnElementsTimeout.
        /// </summary>
        int _waitForElementsTimeout;
        /// <summary>
        /// The root of a scoped search; when it is null, SearchRoot fills it from the application's
        /// tree root on first read.
        /// </summary>
        FrameworkElement _searchRoot;
        /// <summary>
        /// True for finds built with a root element. It sends SearchRoot, ByExpression,
        /// AllByExpression, ByReference and RefreshRoot down their scoped paths.
        /// </summary>
        bool _scopedSearch;

        /// <summary>
        /// Picks the starting strategy. It is WhenNotVisibleReturnNull with no application or when
        /// the application is a recording host. Otherwise it copies the application's own find
        /// strategy, or uses AlwaysWaitForElementsVisible when the application has no find.
        /// </summary>
        internal VisualFind(IApplication parentApp)
        {
            _parentApp = parentApp;

            if (_parentApp == null || _parentApp.IsRecordingHost)
            {
                _strategy = FindStrategy.WhenNotVisibleReturnNull;
            }
            else if(_parentApp.Find!=null)
            {
                _strategy = _parentApp.Find.Strategy;
            }
            else
            {
                _strategy = FindStrategy.AlwaysWaitForElementsVisible;
            }


            _waitForElementsTimeout = 30000;
        }

        /// <summary>
        /// Builds a scoped find. A null root is allowed, because SearchRoot then adopts the
        /// application's tree root on first use; VisualTree builds its find this way.
        /// </summary>
        internal VisualFind(FrameworkElement rootElement, IApplication parentApp)
            : this(parentApp)
        {
            _searchRoot = rootElement;
            _scopedSearch = true;
        }

        /// <summary>
        /// Builds one textcontent clause and casts each match. No matches gives an empty list, with
        /// no strategy handling, except in the empty-tree case inside AllByExpression.
        /// </summary>
        public IList<FrameworkElement> AllByTextContent(string textContent)
        {
            return ReturnStronglyTypedCollection<FrameworkElement>(AllByExpression(new XamlFindExpression(new string[]{"textcontent="+textContent})));
        }

        /// <summary>
        /// An interface T is first mapped to its control type, and the control type is then mapped
        /// to the XAML tag that the search matches on.
        /// </summary>
        public IList<T> AllByType<T>()
           where T : IFrameworkElement
        {
            Type controlType = typeof(T);

            if (controlType.IsInterface)
                controlType = FrameworkElement.GetControlTypeFromInterface(typeof(T) );


            return ReturnStronglyTypedCollection<T>(AllByType(FrameworkElement.GetTagNameFromType(controlType) ));
        }
        
        public IList<FrameworkElement> AllByType(string controlType)
        {
            return AllByExpression(new XamlFindExpression(new string[] { "xamltag=" + controlType}));
        }


        public IList<FrameworkElement> AllByName(string name)
        {
            return AllByExpression( new XamlFindExpression( new string[] {"name=" + name}));
        }

        public IList<T> AllByName<T>(string name)
            where T: IFrameworkElement
        {
            Type toFindType = typeof(T);
            if (toFindType.IsInterface)
                toFindType = FrameworkElement.GetControlTypeFromInterface(typeof(T) );

            return ReturnStronglyTypedCollection<T>(AllByName(name, FrameworkElement.GetTagNameFromType(toFindType) ) );

        }

        /// <summary>
        /// Filters the name matches by tag using a case-insensitive compare, so a controlType of
        /// "button" also keeps elements whose tag is "Button".
        /// </summary>
        public IList<FrameworkElement> AllByName(string name, string controlType)
        {
            return (from fx in AllByName(name)
                    where fx.XamlTag.Equals(controlType, StringComparison.OrdinalIgnoreCase) 
                    select fx ).ToList();
        }



        public IList<FrameworkElement> AllByAutomationId(string id)
        {
            return AllByExpression(new XamlFindExpression(new string[] { "automationid=" + id }));
        }

        public IList<T> AllByAutomationId<T>(string id)
            where T : IFrameworkElement
        {
            Type toFindType = typeof(T);
            if (toFindType.IsInterface)
                toFindType = FrameworkElement.GetControlTypeFromInterface(typeof(T));

            return ReturnStronglyTypedCollection<T>(AllByAutomationId(id, FrameworkElement.GetTagNameFromType(toFindType)));
        }
        /// <summary>
        /// Same tag filter as AllByName: searches by automation id first, then drops matches whose
        /// XamlTag differs, ignoring case.
        /// </summary>
        public IList<FrameworkElement> AllByAutomationId(string id, string controlType)
        {
            return (from fx in AllByAutomationId(id)
                    where fx.XamlTag.Equals(controlType, StringComparison.OrdinalIgnoreCase)
                    select fx).ToList();
        }

        /// <summary>
        /// Starts from SearchRoot, so a scoped find only looks under its root element.
        /// </summary>
        public IList<FrameworkElement> AllByCustom(Predicate<FrameworkElement> customLogic)
        {
            return AllByCustom(SearchRoot, customLogic, true);
        }


        /// <summary>
        /// Unlike the All... methods, a miss here goes through ReturnOrThrow, so Strategy decides
        /// the outcome. A null reaches the caller only when ReturnOrThrow returns null.
        /// </summary>
        public FrameworkElement ByTextContent(string textContent)
        {
            XamlFindExpression expression = new XamlFindExpression(new string[] {"textcontent="+textContent});

            FrameworkElement found = ReturnOrThrow(ByExpression(expression), string.Format("Unable to find element containing text '{0}'", textContent));
            if (found == null)
                return null;

            // Records the expression and this find on the result, so the element can be looked up
            // again later, as VisualWait does with proxies.
            found.FindInfo = new VisualFindInfo(expression, this);
            return found;
        }


        /// <summary>
        /// Finds the element by expression and returns it as T; null when nothing matches.
        /// </summary>
        public T ByExpression<T>(XamlFindExpression expression)
            where T : IFrameworkElement
        {
            // Skips ReturnOrThrow and checks for null itself, so a miss gives default(T) whatever
            // the strategy is.
            FrameworkElement found = ByExpression(expression);
            return found == null ? default(T) : InternalAs<T>(found);
        }

        public T ByName<T>(string name)
            where T : IFrameworkElement
        {
            // ByName's result goes through InternalAs; under WhenNotVisibleReturnNull a miss
            // becomes default(T).
            return InternalAs<T>(ByName(name));
        }
        
        public FrameworkElement ByName(string name)
        {
            XamlFindExpression expression = new XamlFindExpression(new string[] { "name=" + name });
            FrameworkElement found = ReturnOrThrow(ByExpression(expression), string.Format("Unable to find element name '{0}'", name));
            if(found!=null)
                found.FindInfo = new VisualFindInfo(expression, this);
            return found;
        }

        public FrameworkElement ByAutomationId(string id)
        {
            return ByAutomationId( id , null);
        }

        /// <summary>
        /// Adds an xamltag clause only when a tag is given. The generic overload therefore narrows
        /// the search to T's tag, while the public one-argument form matches any type.
        /// </summary>
        private FrameworkElement ByAutomationId(string id, string xamlTag)
        {
            XamlFindExpression expression  = null;
            if (string.IsNullOrEmpty(xamlTag))
            {
                expression = new XamlFindExpression(new string[] { "automationid=" + id });
            }
            else
            {
                expression = new XamlFindExpression(new string[] { "automationid=" + id, "xamltag=" + xamlTag });
            }

            FrameworkElement found = ReturnOrThrow(ByExpression(expression), string.Format("Unable to find element with AutomationId '{0}'", id));
            if (found != null)
                found.FindInfo = new VisualFindInfo(expression, this);
            return found;
        }

        /// <summary>
        /// Searches from SearchRoot through the three-argument ByExpression overload, then applies
        /// the same Strategy handling as the other single lookups.
        /// </summary>
        public FrameworkElement ByAutomationId(string id, bool includeRoot)
        {
            XamlFindExpression expression = new XamlFindExpression(new string[] { "automationid=" + id });
            FrameworkElement found = ReturnOrThrow(ByExpression(SearchRoot, expression, true),
                string.Format("Unable to find element with AutomationId '{0}'", id));
            if (found != null)
                found.FindInfo = new VisualFindInfo(expression, this);
            return found;
        }
        /// <summary>
        /// Passes typeof(T) straight to GetTagNameFromType; unlike ByType&lt;T&gt;, it does not
        /// first map an interface to a control type.
        /// </summary>
        public T ByAutomationId<T>(string id)
            where T : IFrameworkElement
        {
            return InternalAs<T>(ByAutomationId(id, FrameworkElement.GetTagNameFromType(typeof(T) )));
        }

        public T ByType<T>()
            where T: IFrameworkElement
        {
            Type controlType = typeof(T);

            if (controlType.IsInterface)
                controlType = FrameworkElement.GetControlTypeFromInterface(typeof(T) );

            return InternalAs<T>(ByType(FrameworkElement.GetTagNameFromType(controlType)));
        }

        /// <summary>
        /// For an interface T, tries each type found from the interface in list order and returns
        /// the first one present. Meanwhile the strategy is switched to WhenNotVisibleReturnNull,
        /// so each miss returns null instead of waiting or throwing. The finally block restores the
        /// caller's strategy even if a lookup throws. If no type matches, the result is default(T);
        /// a class T goes straight to ByType&lt;T&gt;.
        /// </summary>
        public T ByBaseType<T>()
            where T: IFrameworkElement
        {
            List<Type> baseTypes = new List<Type>();
            if (typeof(T).IsInterface)
            {
                baseTypes.AddRange(FrameworkElement.GetTypesFromInterfaceRecursive(typeof(T)));
                FindStrategy old = Strategy;
                try
                {
                    Strategy = FindStrategy.WhenNotVisibleReturnNull;
                    foreach (Type t in baseTypes)
                    {
                        FrameworkElement fx = ByType(ArtOfTest.WebAii.Silverlight.FrameworkElement.GetTagNameFromType(t));
                        if (fx != null)
                        {
                            return InternalAs<T>(fx);
                        }
                    }
                }
                finally
                {
                    Strategy = old;
                }
                return default(T);
            }
            else
                return ByType<T>();
        }
        
        /// <summary>
        /// The FindInfo set on the result gets a new expression built with the same tag clause.
        /// </summary>
        public FrameworkElement ByType(string controlType)
        {
            FrameworkElement found = ReturnOrThrow(ByExpression(new XamlFindExpression(new string[] {"xamltag="+controlType})) , 
                string.Format("Unable to find any control with type '{0}'", controlType));

            if(found!=null)
                found.FindInfo = new VisualFindInfo(new XamlFindExpression(new string[]{"XamlTag=" + controlType}), this);

            return found;
        }



        public FrameworkElement ByCustom(Predicate<FrameworkElement> customLogic)
        {
            return ByCustom(SearchRoot, customLogic, true);
        }

        /// <summary>
        /// A null element is turned into default(T) only under WhenNotVisibleReturnNull; in every
        /// other case the element is cast directly.
        /// </summary>
        internal T InternalAs<T>(FrameworkElement element)
            where T: IFrameworkElement
        {
            if (Strategy == FindStrategy.WhenNotVisibleReturnNull && element == null)
            {
                return default(T);
            }
            return element.CastAs<T>();
        }


        /// <summary>
        /// Walks a reference path made of '/'-separated segments; SplitPathSegment splits each
        /// segment into a tag name, a child index and a uid. The reference must start at the
        /// virtual tree root, or an ArgumentException is thrown. A child-index segment steps into
        /// Children[index], and the child's XamlTag must match the segment name, ignoring case. On
        /// a miss, throwIfNotFound chooses between throwing and returning null.
        /// </summary>
        internal FrameworkElement ByReference(AutomationReference reference, bool throwIfNotFound)
        {
            if (reference.ObjectName != GlobalInfo.VISUAL_TREE_ROOT)
            {
                throw new ArgumentException("AutomationReference has an invalid search root");
            }

            FrameworkElement ret;
            string blah;
            // A scoped find walks from its own SearchRoot; here a segment whose index is -1 leaves
            // the current node unchanged.
            if (_scopedSearch)
            {
                ret = this.SearchRoot;
                blah = reference.Path;
                if (ret == null)
                    return null;

                if (string.IsNullOrEmpty(blah) )
                    return ret;

                // For example, "Grid:0:a/Button:2:b" gives the tokens "Grid:0:a" and "Button:2:b".
                // The walk steps to child 0, which must be a Grid, and then to that node's child
                // 2, which must be a Button.
                string[] tokens = blah.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

                FrameworkElement currentNode = ret;

                foreach (string token in tokens)
                {
                    string nodeName;
                    string uidID;
                    int tagIndex = SplitPathSegment(token, out nodeName, out uidID);
                    if (tagIndex != -1)
                    {
                        currentNode = currentNode.Children.Count > tagIndex ? currentNode.Children[tagIndex] : null;
                        if (currentNode == null)
                        {
                            if (throwIfNotFound)
                                throw new FindElementException(string.Format("Unable to find the element using the following path. Path:{0}, ErrorAt:{1}", blah, token));
                            else
                                return null;
                        }

                        if (!currentNode.XamlTag.Equals(nodeName, StringComparison.OrdinalIgnoreCase))
                        {
                            if (throwIfNotFound)
                                throw new Exception(string.Format("Was not able to match a segment within the path. Expected:{0} , Found:{1} , Path:{2} ",
                                    nodeName, currentNode.GetType().Name, blah));
                            else
                                return null;
                        }
                    }
                }

                return currentNode;
            }


            // An unscoped reference starts at the main tree root of the application.
            ret = OwnerApp.VisualTree.Root;
            blah = reference.Path;
            if (ret == null)
                return null;

            if (string.IsNullOrEmpty( blah))
                return ret;

            string[] tokens2 = blah.Split( new char[]{'/'}, StringSplitOptions.RemoveEmptyEntries);

            FrameworkElement currentNode2 = ret;
            foreach (string token in tokens2)
            {
                string nodeName;
                string uidID;
                int tagIndex = SplitPathSegment(token, out nodeName, out uidID);
                // An index of -1 names a tree root by uid: the main root when its Uid matches,
                // otherwise the first popup tree whose root Uid matches. No match returns null
                // even when throwIfNotFound is set.
                if (tagIndex == -1)
                {
                    if (ret.Uid == uidID)
                    {
                        currentNode2 = ret;
                    }
                    else
                    {
                        bool foundPopup = false;
                        foreach (VisualTreeHost vt in OwnerApp.Popups)
                        {
                            if (vt.VisualTree.Root.Uid == uidID)
                            {
                                currentNode2 = vt.VisualTree.Root;
                                foundPopup = true;
                                break;
                            }
                        }
                        if (!foundPopup)
                            return null;
                    }
                }
                else
                {
                    currentNode2 = currentNode2.Children.Count > tagIndex ? currentNode2.Children[tagIndex] : null;
                    if (currentNode2 == null)
                    {
                        if (throwIfNotFound)
                            throw new FindElementException(string.Format("Unable to find the element using the following path. Path:{0}, ErrorAt:{1}", blah, token));
                        else
                            return null;
                    }

                    if (!currentNode2.XamlTag.Equals(nodeName, StringComparison.OrdinalIgnoreCase))
                    {
                        if (throwIfNotFound)
                            throw new Exception(string.Format("Was not able to match a segment within the path. Expected:{0} , Found:{1} , Path:{2} ",
                                nodeName, currentNode2.GetType().Name, blah));
                        else
                            return null;
                    }
                }
            }

            return currentNode2;
        }


        /// <summary>
        /// Re-reads the visual tree and re-applies all the search logic
        /// </summary>
        public void RefreshRoot()
        {
            // An unscoped find rebuilds every visual tree of the application; a scoped one
            // refreshes only its root element.
            if (!_scopedSearch)
            {
                OwnerApp.RefreshVisualTrees();
            }
            else
            {
                this.SearchRoot.Refresh();
            }
        }


        /// <summary>
        /// Turns a miss into the outcome chosen by Strategy. AlwaysWaitForElementsVisible builds a
        /// proxy from LastUsedExpression and waits up to _waitForElementsTimeout for it to become
        /// visible. WhenNotVisibleReturnElementProxy returns that proxy without waiting.
        /// WhenNotVisibleReturnNull returns null, and WhenNotVisibleThrowException throws with the
        /// given message. LastUsedExpression must be set by the search that just missed, as the
        /// unscoped ByExpression does.
        /// </summary>
        private FrameworkElement ReturnOrThrow(FrameworkElement e, string throwMessage)
        {
            if (e != null)
                return e;

            switch (_strategy)
            {
                case FindStrategy.AlwaysWaitForElementsVisible:
                    FrameworkElement ret = new FrameworkElement(new VisualFindInfo( LastUsedExpression, this));
                    ret.Wait.ForVisible(_waitForElementsTimeout);
                    return ret;
                case FindStrategy.WhenNotVisibleReturnElementProxy:
                    return new FrameworkElement(new VisualFindInfo( LastUsedExpression, this));
                case FindStrategy.WhenNotVisibleReturnNull:
                    return null;
                case FindStrategy.WhenNotVisibleThrowException:
                    throw new FindElementException(throwMessage);
            }
            return null;
        }

        /// <summary>
        /// Casts each element to T in input order into a new list; an empty input gives an empty
        /// list.
        /// </summary>
        private IList<T> ReturnStronglyTypedCollection<T>(IEnumerable<FrameworkElement> fxlist)
            where T: IFrameworkElement
        {
            IList<T> coll = new List<T>();
            foreach (FrameworkElement fx in fxlist)
            {
                coll.Add(fx.CastAs<T>());
            }
            return coll;
        }

        /// <summary>
        /// Expects "name:index:uid". For example, "Button:2:abc" sets nodeName to "Button" and uid
        /// to "abc", and returns 2. Convert.ToInt32 throws when the index part is not numeric.
        /// </summary>
        private int SplitPathSegment(string segment, out string nodeName, out string uid)
        {
            string[] nameAndUid = segment.Split(':');
            nodeName = nameAndUid[0 ];
            uid = nameAndUid[2 ];
            return Convert.ToInt32(nameAndUid[1 ]);
        }


        public FindStrategy Strategy
        {
            get { return _strategy; }
            set { _strategy = value; }
        }
        /// <summary>
        /// Default first search timeout when waiting for an element to arrive into the VisualTree.
        /// Gets/Sets the timeout for subsequent waits on elements retrieved by this find. Default is 30000 msec.
        /// </summary>
        public int WaitOnElementsTimeout
        {
            get { return _waitForElementsTimeout; }
            set { _waitForElementsTimeout = value; }
        }
        /// <summary>
        /// The element (control) to use as the start point for the search.  Default is the root element of the VisualTree.
        /// </summary>
        public override FrameworkElement SearchRoot
        {
            // A scoped find with no root adopts the application's current tree root and keeps it.
            // An unscoped find reads the current root every time, so it follows tree rebuilds.
            get
            {
                if (_scopedSearch)
                {
                    if (_searchRoot == null)
                        _searchRoot = _parentApp.VisualTree.Root;
                    return _searchRoot;
                }
                else
                {
                    return _parentApp.VisualTree.Root;
                }
            }
            // VisualTree.Refresh assigns each newly built root here; this is how a tree's own
            // scoped find follows rebuilds.
            internal set
            {
                _searchRoot = value;
            }
        }

        public IApplication OwnerApp
        {
            get
            {
                return _parentApp;
            }
        }

        public override FrameworkElement FindUsingHierarchicalClause(FrameworkElement startNode, XamlFindClause clause)
        {
            return FindUsingHierarchicalClause(startNode, clause, false);
        }

        /// <summary>
        /// Resolves one hierarchical clause under startNode. TagIndex searches for the clause's tag
        /// and returns the match at position TagIndex, or null when there are too few matches.
        /// XamlPath follows the clause value as an expression path. VirtualizedIndex refreshes the
        /// panel and adds its ViewportOffset to TagIndex. For example, TagIndex 2 with offset 5
        /// returns Children[7], or null when 7 lies outside the child list.
        /// </summary>
        internal override FrameworkElement FindUsingHierarchicalClause(FrameworkElement startNode, XamlFindClause clause, bool includeRoot)
        {
            switch (clause.SearchType)
            {
                case XamlSearchType.TagIndex:
                    IList<FrameworkElement> list = AllByExpression(startNode, new XamlFindExpression(new string[] { "XamlTag=" + clause.XamlTagName }), true);
                    if (list.Count > clause.TagIndex)
                        return list[clause.TagIndex];
                    else
                        return null;
                case XamlSearchType.XamlPath:
                    FrameworkElement parent;
                    return FindUsingExpressionPath(startNode, clause.Value, out parent);
                    
                case XamlSearchType.VirtualizedIndex:
                    IVirtualizingStackPanel vstack = startNode.CastAs<IVirtualizingStackPanel>();
                    if (vstack == null)
                    {
                        throw new ArgumentException("Start node must be a VirtualizingStackPanel for search type VirtualizedIndex", "startNode");
                    }

                    vstack.Refresh();

                    int offset = vstack.ViewportOffset;
                    int itemIndex = clause.TagIndex + offset;

                    FrameworkElement fvstack = vstack as FrameworkElement;

                    if (fvstack != null && itemIndex >= 0 && itemIndex < fvstack.Children.Count)
                    {
                        return fvstack.Children[itemIndex];
                    }
                    else
                        return null;

                    
                default:
                    throw new NotSupportedException(string.Format("The following clause type is not hierarchical '{0}'",
                        clause.SearchType));
 
            }
        }

        /// <summary>
        /// Climbs from node through its parents and stops at the top of the tree or at an element
        /// whose AbsoluteTagIndex equals relativeTo's. Each element passed adds "/Tag[attr=value]"
        /// when GetIdentifier finds an identifier, and "/Tag[siblingIndex]" otherwise. The list is
        /// then reversed so the path reads from the top down. The element with no parent and the
        /// element matching relativeTo are never added, so Button under Grid under the stop element
        /// gives "/Grid[i]/Button[a=v]".
        /// </summary>
        internal override string GenerateExpressionPath(FrameworkElement node, FrameworkElement relativeTo)
        {
            List<string> chunck = new List<string>();
            FrameworkElement parent = node;
            while (parent.Parent() != null && parent.AbsoluteTagIndex != relativeTo.AbsoluteTagIndex)
            {
                string attribName, attribValue;
                if (parent.GetIdentifier(out attribName, out attribValue))
                {
                    chunck.Add(string.Format("/{0}[{1}={2}]", parent.XamlTag, attribName, attribValue));
                }
                else
                {
                    chunck.Add(string.Format("/{0}[{1}]", parent.XamlTag, GetTagIndexAmongSiblings(parent)));
                }
                parent = parent.Parent();
            }

            chunck.Reverse();



            StringBuilder ret = new StringBuilder();
            foreach (string s in chunck)
            {
                ret.Append(s);
            }
            return ret.ToString();

        }

        /// <summary>
        /// A scoped find uses the base crawler from its search root. An unscoped find records
        /// LastUsedExpression for ReturnOrThrow and tries the main tree's find first. It then tries
        /// each popup tree in order and returns the first hit, or null.
        /// </summary>
        public override FrameworkElement ByExpression(XamlFindExpression expression, bool includeRoot)
        {
            if (_scopedSearch)
            {
                return base.ByExpression(expression, includeRoot);
            }
            else
            {
                LastUsedExpression = expression;
                FrameworkElement ret =  OwnerApp.VisualTree.Find.ByExpression(expression, includeRoot);
                if (ret == null)
                {
                    // Loops over a copy of the popup collection, so changes to OwnerApp.Popups
                    // during the search do not affect this loop.
                    foreach (VisualTreeHost host in new List<VisualTreeHost>(OwnerApp.Popups))
                    {
                        ret = host.VisualTree.Find.ByExpression(expression, includeRoot);
                        if (ret != null)
                            break;
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Runs ByExpression, applies the Strategy handling to a miss, and attaches a
        /// VisualFindInfo to whatever comes back non-null, including a proxy.
        /// </summary>
        public FrameworkElement ByExpressionReturnOrThrow(XamlFindExpression expression, bool includeRoot)
        {
            FrameworkElement found = ReturnOrThrow(ByExpression(expression), 
                string.Format("Unable to find element by expression '{0}'", expression));
            if (found != null)
                found.FindInfo = new VisualFindInfo(expression, this);

            return found;
        }

        public FrameworkElement ByExpressionReturnOrThrow(XamlFindExpression expression)
        {
            return ByExpressionReturnOrThrow(expression, false);
        }
        

        public override IList<FrameworkElement> AllByExpression(XamlFindExpression expression)
        {
            // With no tree root, the configured strategy decides the outcome. An empty list is
            // returned only when ReturnOrThrow returns null, and otherwise the search still continues.
            if (OwnerApp.VisualTree.Root == null)
            {
                //Use exception message, to keep same error
                LastUsedExpression = expression;
                if (ReturnOrThrow(null, string.Format("Unable to find any control by expression '{0}'",
                    expression)) == null)
                    return new List<FrameworkElement>();
            }

            // An unscoped search lists the main tree's results first, then each popup's results in
            // order. For WPF applications, a popup result is skipped when an element with the same
            // Uid is already in the list, so an element reported by both the main tree and a popup
            // appears once. For other technologies every popup result is appended.
            if (!_scopedSearch)
            {
                List<FrameworkElement> ret = new List<FrameworkElement>();
                ret.AddRange(OwnerApp.VisualTree.Find.AllByExpression(expression));
                foreach (VisualTreeHost host in OwnerApp.Popups)
                {
                    if (OwnerApp.TechnologyType == ArtOfTest.Common.TechnologyType.Wpf)
                    {
                        foreach (FrameworkElement result in host.VisualTree.Find.AllByExpression(expression))
                        {
                            if (!ret.Any( r => r.Uid == result.Uid))
                                ret.Add(result);
                        }
                    }
                    else
                    {
                        ret.AddRange(host.VisualTree.Find.AllByExpression(expression));
                    }
                }
                return ret;
            }
            else
            {
                return base.AllByExpression(expression);
            }
        }

        public override IEnumerable<FrameworkElement> FindAllUsingHierarchicalClause(FrameworkElement startNode, XamlFindClause clause)
        {
            return FindAllUsingHierarchicalClause(startNode, clause, false);
        }

        /// <summary>
        /// Works like FindUsingHierarchicalClause but returns sequences. TagIndex keeps the
        /// elements whose TagNameIndex equals the clause's TagIndex, instead of picking by list
        /// position. XamlPath and VirtualizedIndex wrap their single result in a one-item list. A
        /// miss in any of them returns null, not an empty sequence.
        /// </summary>
        internal override IEnumerable<FrameworkElement> FindAllUsingHierarchicalClause(FrameworkElement startNode, XamlFindClause clause, bool includeRoot)
        {
            switch (clause.SearchType)
            {
                case XamlSearchType.TagIndex:
                    IList<FrameworkElement> list = AllByExpression(startNode, new XamlFindExpression(new string[] { "XamlTag=" + clause.XamlTagName }), true);
                    if (list == null)
                        return null;
                    // The query is deferred and filters the list only when the caller enumerates
                    // it.
                    return from t in list where t.TagNameIndex == clause.TagIndex select t;
                    
                case XamlSearchType.XamlPath:
                    FrameworkElement parent;
                    FrameworkElement retSingle = FindUsingExpressionPath(startNode, clause.Value, out parent);
                    if (retSingle == null)
                        return null;

                    return new List<FrameworkElement>() { retSingle };
                case XamlSearchType.VirtualizedIndex:
                    IVirtualizingStackPanel vstack = startNode.CastAs<IVirtualizingStackPanel>();
                    if(vstack==null)
                    {
                        throw new ArgumentException("Start node must be a VirtualizingStackPanel for search type VirtualizedIndex", "startNode");
                    }

                    vstack.Refresh();

                    int offset=vstack.ViewportOffset;
                    int itemIndex=clause.TagIndex+offset;

                    FrameworkElement fvstack=vstack as FrameworkElement;

                    if(fvstack!=null && itemIndex>=0 && itemIndex<fvstack.Children.Count)
                    {
                        return new List<FrameworkElement>() { fvstack.Children[itemIndex] };
                    }
                    else
                        return null;

                default:
                    throw new NotSupportedException(string.Format("The following clause type is not hierarchical '{0}'",
                        clause.SearchType));
            }
        }
    }
}
