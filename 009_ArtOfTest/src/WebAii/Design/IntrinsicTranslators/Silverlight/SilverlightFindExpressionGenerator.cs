using System;
using System.Linq;
using System.Text;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation.Silverlight;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight
{
    /// <summary>
    /// Builds find expressions for silverlight technology
    /// </summary>
    internal class XamlFindExpressionGenerator : IFindExpressionGenerator
    {
        private IdentificationOptionsScheme _scheme;
        /// <summary>
        /// Longer text content is cut to this many characters and matched as a prefix with "^"; the
        /// friendly name is trimmed to the same length.
        /// </summary>
        private const int MAX_TEXTCONTENT_FIND = 15;

        /// <summary>
        /// Default constructor: Initializes the basic node identification mechanism for silverlight.
        /// </summary>
        public XamlFindExpressionGenerator()
        {
            // The scheme starts with only the default entry, so every tag falls back to
            // GetDefaultList until a tag-specific list is added or Scheme is replaced.
            _scheme = new IdentificationOptionsScheme(TechnologyType.Silverlight.ToString(), TechnologyType.Silverlight);
            _scheme.IdentificationsPerTag.Add(
                IdentificationOptionsScheme.DefaultIdentificationName,
                GetDefaultList());
        }

        /// <summary>
        /// Builds a find expression (clause) based on the recording context.
        /// </summary>
        /// <param name="element">Element to build an identifer for</param>
        /// <param name="suggestedFriendlyName">Suggested friendly name for the element</param>
        /// <returns></returns>
        public ArtOfTest.Common.IFindExpression BuildFindExpression(ArtOfTest.Common.ITargetElement element, out string suggestedFriendlyName)
        {
            // We assume that our target is a silverlight framework element.
            FrameworkElement target = element as FrameworkElement;
            if (target == null)
            {
                throw new ArgumentException("Target element is not of the expected type", "element");
            }
            FrameworkElement currentElement = target;

            // Walks up until a VirtualizingStackPanel is found; currentElement ends as the
            // ancestor directly under that panel, which is the row.
            var parent = target.Parent();
            VirtualizingStackPanel virtualStack = null;
            // If no panel is found, the loop ends at the top with virtualStack still null and the
            // normal path is used.
            while (parent != null)
            {
                if (string.Equals(parent.XamlTagBase, "VirtualizingStackPanel", StringComparison.OrdinalIgnoreCase))
                {
                    virtualStack = parent.CastAs<VirtualizingStackPanel>();
                    break;
                }
                else
                {
                    currentElement = parent;
                    parent = currentElement.Parent();
                }
            }


            // Data grid row, for the generation of XamlFindExpressionTree and index for virtualized rows
            if (virtualStack != null)
            {
                // Refresh the virtual panel to get offset
                virtualStack.Refresh();
                //Get data grid row line
                string _name;
                // The row is located in two parts: first the panel itself from the host root, then
                // an index inside it.
                XamlFindExpression datagridexp = BuildFindExpressionInt(virtualStack, element.Host.GetHostRoot(), out _name) as XamlFindExpression;

                //get the index
                int index = 0;
                // The index is the row's position among the realized children, matched by Uid; if
                // no child matches, it ends equal to Children.Count.
                for (int i = 0; i < virtualStack.Children.Count; i++)
                {
                    if (virtualStack.Children[i].Uid == currentElement.Uid)
                        break;
                    index++;
                }

                //adjust for scrolling
                index = index - virtualStack.ViewportOffset;

                XamlFindExpression datagridindex = new XamlFindExpression("VirtualizedIndex=" + index.ToString());

                // expression for the row
                datagridexp.AppendChain(datagridindex);

                //Get the cell for the child
                //Build for the cells only if the element is not the same as the current parent, makes more sense to get the actual cell and not the contents of the cell
                if (currentElement.Uid != target.Uid)
                {
                    // The cell is searched relative to the row rather than the host root, so
                    // uniqueness only has to hold within that row.
                    XamlFindExpression exp = (XamlFindExpression)BuildFindExpressionInt(element, currentElement, out _name);
                    datagridexp.AppendChain(exp);
                }

                // The friendly name describes the clicked element, not the row or the panel.
                suggestedFriendlyName = GenerateFriendlyName(datagridexp, element);

                return datagridexp;
            }
            else // Normal Element
            {

                return BuildFindExpressionInt(element, element.Host.GetHostRoot(), out suggestedFriendlyName);
            }
        }
        public ArtOfTest.Common.IFindExpression BuildFindExpression(ArtOfTest.Common.ITargetElement element)
        {
            string suggestedFriendlyName;
            return BuildFindExpression(element, out suggestedFriendlyName);
        }

        private ArtOfTest.Common.IFindExpression BuildFindExpressionInt(ArtOfTest.Common.ITargetElement element, ArtOfTest.Common.ITargetElement rootElement, out string suggestedFriendlyName)
        {
            System.Diagnostics.Stopwatch timer = new System.Diagnostics.Stopwatch();
            timer.Start();
            // We assume that our target is a silverlight framework element.
            // We assume that our target is a SilverlightApp.
            IdentificationDescriptorList list;
            FrameworkElement target = element as FrameworkElement;
            SilverlightApp containerApp = element.Host as SilverlightApp;
            XamlFindExpression exp = null;
            bool isTagName = false;
            if (target == null || containerApp == null)
            {
                throw new NullReferenceException("XamlFindExpressionGenerator: The target element or the element host is null or not of the expected type.");
            }

            // Tags without their own descriptor list use the default list, which must be present
            // (the constructor adds it).
            if (_scheme.IdentificationsPerTag.ContainsKey(target.XamlTag))
            {
                list = _scheme.IdentificationsPerTag[target.XamlTag];
            }
            else
            {
                list = _scheme.IdentificationsPerTag[IdentificationOptionsScheme.DefaultIdentificationName];
            }

            // Descriptors are tried in list order, and the first unique expression ends the
            // search. The default order is AutomationID, Name, TextContent, TagIndex.
            foreach (IIdentificationDescriptor item in list)
            {
                // This assumes every descriptor is a SilverlightIdentificationDescriptor; any
                // other type makes silverlightIdDescriptor null and the next line throws.
                SilverlightIdentificationDescriptor silverlightIdDescriptor = item as SilverlightIdentificationDescriptor;
                switch (silverlightIdDescriptor.SearchType)
                {
                    case XamlSearchType.AutomationId:
                        if (!string.IsNullOrEmpty(target.AutomationId))
                        {
                            exp =
                            GetExpression(XamlSearchType.AutomationId.ToString(), target.AutomationId);
                        }
                        break;

                    case XamlSearchType.Name:
                        if (!string.IsNullOrEmpty(target.Name))
                        {
                            exp =
                            GetExpression(XamlSearchType.Name.ToString(), target.Name);
                        }
                        break;

                    case XamlSearchType.TextContent:
                        if (!string.IsNullOrEmpty(target.TextLiteralContent))
                        {
                            // For example, with a limit of 15, a 40-character text becomes "^"
                            // followed by its first 15 characters.
                            if (target.TextLiteralContent.Length > MAX_TEXTCONTENT_FIND)
                            {
                                string text = "^";
                                text += target.TextLiteralContent.Substring(0, MAX_TEXTCONTENT_FIND);
                                exp = GetExpression(XamlSearchType.TextContent.ToString(), text);
                            }
                            else
                            {
                                exp = GetExpression(XamlSearchType.TextContent.ToString(), target.TextLiteralContent);
                            }
                        }
                        break;

                    // TagIndex gives no standalone expression. It sets a flag that skips the
                    // uniqueness test for every later descriptor and leads to the fallbacks below.
                    case XamlSearchType.TagIndex:
                        exp = null;
                        isTagName = true;
                        break;
                }

                if (!isTagName && exp != null)
                {

                    AddTagNameClause(exp, target);
                    // Uniqueness is checked against the whole app, not against rootElement, even
                    // when a cell is built relative to its row.
                    if (CheckForUniqueness(exp, containerApp.Find))
                    {
                        break;
                    }
                    else
                    {
                        // A non-unique candidate is discarded so that the next descriptor, or the
                        // fallback, starts fresh.
                        exp = null;
                    }
                }
            }

            if (exp == null)
            {
                // When neither id is unique alone, Name and AutomationID together with the tag are
                // tried as one combined expression.
                if ((!string.IsNullOrEmpty(target.AutomationId)) && (!string.IsNullOrEmpty(target.Name)))
                {
                    exp =  GetExpression(XamlSearchType.Name.ToString(), target.Name);
                    exp.AddClause(XamlSearchType.AutomationId.ToString() + "=" + target.AutomationId);
                    AddTagNameClause(exp, target);
                    if (!CheckForUniqueness(exp, containerApp.Find))
                    {
                        exp = null;
                    }
                }

                if (exp == null)
                {
                    // If no single-element expression is unique, a path from the nearest
                    // identifiable ancestor is built; a null result means that failed and was
                    // logged.
                    XamlFindExpression res = BuildChainedExpression(target, (FrameworkElement)rootElement);
                    if (res != null)
                    {
                        exp = res;
                    }
                    else
                    {

                        // Last resort: tag plus TagNameIndex, for example "Button:3". It is not
                        // checked for uniqueness.
                        exp = GetExpression(XamlSearchType.TagIndex.ToString(), string.Format("{0}:{1}", target.XamlTag, target.TagNameIndex));
                    }
                }
            }

            timer.Stop();
            suggestedFriendlyName = GenerateFriendlyName(exp, element);
            return exp;
        }

        /// <summary>
        /// Builds the smallest possible level based, and indexed find expression to uniquely identify an element.
        /// </summary>
        /// <param name="e">Element to build the identification for</param>
        /// <param name="rootElement">Root element</param>
        /// <returns>A find expression with 1 branch</returns>
        private XamlFindExpression BuildChainedExpression(FrameworkElement e, FrameworkElement rootElement)
        {
            // Any failure while building the path is logged and reported as null, so the caller
            // falls back to the tag index.
            try
            {
                XamlFindExpression headExp = null;
                FrameworkElement closestParent = GetClosesParentWithUniqueAutoIdOrName(e, rootElement, out headExp);

                string path = string.Empty;
                if (closestParent != null)
                {
                    // The path starts at the nearest uniquely identified ancestor when one exists,
                    // which keeps it shorter; otherwise it starts at the root.
                    path = e.Find.GenerateExpressionPath(e, closestParent);
                }
                else
                {
                    path = e.Find.GenerateExpressionPath(e, rootElement);
                }

                if (headExp != null)
                {
                    // The level-based path is appended to the ancestor's expression, giving a
                    // chain of ancestor, then path.
                    headExp.AppendClauses(true, string.Format("{0}={1}", XamlSearchType.XamlPath.ToString(), path));
                }
                else
                {
                    headExp = new XamlFindExpression(string.Format("{0}={1}", XamlSearchType.XamlPath.ToString(), path));
                }
                return headExp;
            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.RecordingSurface, "BuildChainedExpression", ex.ToString());
            }
            return null;
        }


        /// <summary>
        /// Gets the closest parent, and an expression that will find it. 
        /// Parent must have a name or autoid to be returned. 
        /// </summary>
        /// <param name="e">Element</param>
        /// <param name="rootElement">rootElement</param>
        /// <param name="expression">Expression</param>
        /// <returns>Closes parent with autoid or name</returns>
        public FrameworkElement GetClosesParentWithUniqueAutoIdOrName(FrameworkElement e, FrameworkElement rootElement, out XamlFindExpression expression)
        {
            FrameworkElement parent = e.GetParent() as FrameworkElement;
            expression = null;

            // The walk stops at rootElement, which is compared by Uid, so the root itself is never
            // returned as the anchor.
            while (parent != null && parent.Uid != rootElement.Uid)
            {
                string name;
                string value;
                if (parent.GetIdentifier(out name, out value))
                {
                    XamlFindExpression exp = GetExpression(name, value);
                    AddTagNameClause(exp, parent);
                    // The uniqueness test uses a fresh expression without the tag clause, while
                    // the returned expression carries the tag clause.
                    if (CheckForUniqueness(GetExpression(name, value), rootElement.Find))
                    {
                        expression = exp;
                        return (FrameworkElement)parent;
                    }
                }
                parent = parent.GetParent() as FrameworkElement;
            }

            return null;
        }
       
        /// <summary>
        /// Gets or sets the identification scheme for nodes of this technology.
        /// Each navigationtechnologytype will answer back with different combinations
        /// on how to identify nodes based on these options.
        /// </summary>
        public IdentificationOptionsScheme Scheme
        {
            get
            {
                return _scheme;
            }
            set
            {
                _scheme = value;
            }
        }

        /// <summary>
        /// Returns a friendly name for an specific node
        /// </summary>
        /// <param name="expression">Expression to build friendly name from</param>
        /// <param name="element">Element being identified.</param>
        /// <returns></returns>
        public string GenerateFriendlyName(IFindExpression expression, ITargetElement element)
        {
            FrameworkElement f = element as FrameworkElement;
            StringBuilder res = new StringBuilder();
            // Priority matches the identification order: AutomationId, Name, text, and finally a
            // tag index. The XamlTag is always added as a suffix.
            if(!string.IsNullOrEmpty(f.AutomationId))
            {
                res.Append(f.AutomationId);
            }
            else if(!string.IsNullOrEmpty(f.Name))
            {
                res.Append(f.Name);
            }
            else if(!string.IsNullOrEmpty(f.TextLiteralContent))
            {
                string textContent= f.TextLiteralContent;
                if(textContent.Length>MAX_TEXTCONTENT_FIND)
                {
                    textContent = StringUtils.SmartTrim(textContent, MAX_TEXTCONTENT_FIND);
                }
                res.Append(textContent);
            }
            else
            {
                res.Append("Item"+f.TagNameIndex.ToString());
            }

            res.Append(" ");
            res.Append(f.XamlTag);

            return StringUtils.SanitizeString(res.ToString());
        }

        /// <summary>
        /// The friendly name depends on the element alone, not on the expression found for it.
        /// </summary>
        public string GenerateFriendlyName(ITargetElement element)
        {
            return GenerateFriendlyName(null, element);
        }

        public IdentificationDescriptorList GetDefaultList()
        {
            IdentificationDescriptorList result = new IdentificationDescriptorList();
            result.Add(new SilverlightIdentificationDescriptor(XamlSearchType.AutomationId, false));
            result.Add(new SilverlightIdentificationDescriptor(XamlSearchType.Name, false));
            result.Add(new SilverlightIdentificationDescriptor(XamlSearchType.TextContent, false));
            result.Add(new SilverlightIdentificationDescriptor(XamlSearchType.TagIndex, true));
            return result;
        }

        /// <summary>
        /// Helper function used to determine is a current XAML find expression
        /// for an element is good enough for identification. This is tested by performing
        /// a search for all elements using the expression. If only 1 element is found,
        /// the expression is considered good enough.
        /// </summary>
        /// <param name="expression">Xaml expression </param>
        /// <returns>True, unique, False, not unique</returns>
        public bool CheckForUniqueness(XamlFindExpression expression, VisualFind find)
        {
            // Exactly one match counts as unique; zero matches are treated the same as many.
            return find.AllByExpression(expression).Count == 1;
        }
        private XamlFindExpression GetExpression(string name, string value)
        {
            return new XamlFindExpression(string.Format("{0}={1}", name, value));
        }
        private void AddTagNameClause(XamlFindExpression exp, FrameworkElement e)
        {
            exp.AddClause(string.Format("{0}={1}", XamlSearchType.XamlTag.ToString(), e.XamlTag));
        }
    }
}
