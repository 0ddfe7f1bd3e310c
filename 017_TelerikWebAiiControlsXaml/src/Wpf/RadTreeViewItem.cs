namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    #region Using

    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Silverlight;
    using UI = ArtOfTest.WebAii.Silverlight.UI;

    #endregion

    /// <summary>Represents a Rad TreeView object</summary>
    public class RadTreeViewItem : ItemsControl, IRadTreeViewItem
    {
        /// <summary>
        /// Automation properties are declared once and shared by every node; GetProperty reads the
        /// live value from the application each time it is called.
        /// </summary>
        private static AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));
        private static AutomationProperty isFocusedProperty = new AutomationProperty("IsFocused", typeof(bool));
        /// <summary>
        /// This is a lazy cache of child nodes. It is built on the first read of NodeElements and
        /// cleared only by AssignReference.
        /// </summary>
        private IList<IRadTreeViewItem> nodeElements;

        #region Constructors

        /// <summary>Create new instance of RadTreeNode type</summary>
        public RadTreeViewItem()
        {
        }

        #endregion

        #region Properties

        /// <summary>Text of the  Text element</summary>
        public string ItemText
        {
            get
            {
                return HeaderTextBlock.Text;
            }
        }

        /// <summary>Index of the current Node relative to its siblings.</summary>
        public int ItemIndex
        {
            get
            {
                return this.AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>Indicates whether this Node is currently expanded</summary>        
        public bool IsExpanded
        {
            get
            {
                // Expansion is read from whether the children host is visible, not from a property
                // on the node. A node with no ItemsHost makes this getter throw.
                return (ItemsHost.ComputedVisibility == UI.Visibility.Visible);
            }
        }

        /// <summary>Indicates whether this Node is currently selected</summary>        
        public bool IsSelected
        {
            get
            {
                return (bool)GetProperty(isSelectedProperty);
            }
        }

        /// <summary>Indicates whether this Node is currently focused</summary>        
        public bool IsFocused
        {
            get
            {
                return (bool)GetProperty(isFocusedProperty);
            }
        }

        /// <summary>Indicates whether this Node radiobutton or checkbutton is currently checked. For this property to be supported, the CheckOptionMode property for  must be either "CheckBoxes" or "RadioButtons" (otherwise an exception is thrown).</summary>        
        public bool? IsChecked
        {
            get
            {
                // The check box is probed first, so when both option elements are visible the
                // check box state wins. If neither element is found, the getter fails before it
                // reaches the throw.
                if (CheckBoxFrameworkElement.ComputedVisibility == UI.Visibility.Visible)
                {
                    return ((CheckBox)CheckBoxFrameworkElement).IsChecked;
                }
                else
                {
                    if (RadioButtonFrameworkElement.ComputedVisibility == UI.Visibility.Visible)
                    {
                        return ((RadioButton)RadioButtonFrameworkElement).IsChecked;
                    }
                    else
                    {
                        // This is reached only when both option elements exist in the header row
                        // but neither is visible.
                        throw new System.InvalidOperationException("The TreeView 'OptionsElements' mode does not seem to be enabled!");
                    }
                }
            }
        }

        /// <summary>Indicates whether this Node checkbutton is currently 3 state (useful in CheckboxMode type of  with ThreeState enabled)</summary>
        public bool IsThreeState
        {
            get
            {
                // This uses the same probe order as IsChecked: check box first, then radio button,
                // then the exception.
                if (CheckBoxFrameworkElement.ComputedVisibility == UI.Visibility.Visible)
                {
                    return ((CheckBox)CheckBoxFrameworkElement).IsThreeState;
                }
                else
                {
                    if (RadioButtonFrameworkElement.ComputedVisibility == UI.Visibility.Visible)
                    {
                        return ((RadioButton)RadioButtonFrameworkElement).IsThreeState;
                    }
                    else
                    {
                        throw new System.InvalidOperationException("The TreeView 'OptionsElements' mode does not seem to be enabled!");
                    }
                }
            }
        }

        /// <summary>Gets a list of node's children</summary>
        public IList<IRadTreeViewItem> NodeElements
        {
            get
            {
                // The list is filled once. A collapsed node caches an empty list, and that list
                // stays empty after an expand until AssignReference is called again.
                if (nodeElements == null)
                {
                    nodeElements = new List<IRadTreeViewItem>();
                    ItemsPresenter itemsHost = ItemsHost;

                    if (itemsHost != null)
                    {
                        // Children of a collapsed node are not read, so a collapsed node reports
                        // no child nodes.
                        if (itemsHost.ComputedVisibility == UI.Visibility.Visible)
                        {
                            if (itemsHost.Children.Count > 0)
                            {
                                // Only the first child of the host is searched, and only its
                                // direct children. Deeper descendants belong to the child nodes'
                                // own NodeElements.
                                foreach (var item in itemsHost.Children[0].Children)
                                {
                                    // Keeps only siblings with the same XAML tag as this node,
                                    // which filters out unrelated elements inside the host.
                                    if ((this.XamlTag).Equals(item.XamlTag))
                                    {
                                        nodeElements.Add(item.CastAs<IRadTreeViewItem>());
                                    }
                                }
                            }
                        }
                    }
                }

                return nodeElements;
            }
        }

        /// <summary>Returns the HeaderRow Element of the  node</summary>
        public Grid HeaderRow
        {
            get
            {
                // HeaderRow is searched again on every access. Properties that check it for null
                // and then use it run the search twice.
                return Find.ByName<Grid>("HeaderRow");
            }
        }

        /// <summary>Returns the HeaderTextBlock Element of the  node</summary>
        public TextBlock HeaderTextBlock
        {
            get
            {
                if (Header != null)
                {
                    // Returns the first TextBlock inside the header. ItemText and Select fail when
                    // the header is missing, because this then returns null.
                    return Header.Find.ByType<TextBlock>();
                }

                return null;
            }
        }

        /// <summary>Returns the CheckBox Element of the  node</summary>
        public FrameworkElement CheckBoxFrameworkElement
        {
            get
            {
                if (HeaderRow != null)
                {
                    return HeaderRow.Find.ByName<CheckBox>("CheckBoxElement");
                }

                return null;
            }
        }

        /// <summary>Returns the RadioButton Element of the  node</summary>
        public FrameworkElement RadioButtonFrameworkElement
        {
            get
            {
                if (HeaderRow != null)
                {
                    return HeaderRow.Find.ByName<RadioButton>("RadioButtonElement");
                }

                return null;
            }
        }

        /// <summary>Gets the ItemsHost (used to access the RadTreeView inner elements)</summary>
        protected ItemsPresenter ItemsHost
        {
            get
            {
                // This is a fresh search on each call, so IsExpanded and Toggle always see the
                // current visual tree.
                return this.Find.ByName<ItemsPresenter>("ItemsHost");
            }
        }

        /// <summary>Gets the ItemExpander (used to expand / collapse a TreeView node)</summary>
        public FrameworkElement ItemExpander
        {
            get
            {
                if (HeaderRow != null)
                {
                    return HeaderRow.Find.ByName<ToggleButton>("Expander");
                }

                return null;
            }
        }

        private FrameworkElement Header
        {
            get
            {
                if (HeaderRow != null)
                {
                    return HeaderRow.Find.ByName("Header");
                }

                return null;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Overriden to loose the node element cache.
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            // The base class rebinds to the new element first. The child cache is dropped
            // afterwards so the next NodeElements read rebuilds it against that element.
            base.AssignReference(reference);

            this.nodeElements = null;
        }

        /// <summary>Expands the Item.</summary>
        public void Expand()
        {
            // Expand and Collapse never toggle blindly. Calling either when the node is already in
            // the requested state throws rather than doing nothing.
            if (!IsExpanded)
            {
                Toggle();
            }
            else
            {
                throw new System.InvalidOperationException("RadTreeNode is not collapsed so cannot be expanded!");
            }
        }

        /// <summary>Collapse the RadTreeNode, updates RadTreeView on the client.</summary>
        public void Collapse()
        {
            if (IsExpanded)
            {
                Toggle();
            }
            else
            {
                throw new System.InvalidOperationException("RadTreeNode is not expanded so cannot be collapsed!");
            }
        }

        /// <summary>Selects the node by clicking its header text</summary>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Select")]
        public virtual void Select()
        {
            // The click goes to the header text rather than the row, so nodes with no text block
            // cannot be selected this way.
            HeaderTextBlock.User.Click();
        }

        /// <summary>To check or uncheck a node (toggle), you need to have the CheckOptionMode to either CheckBoxes or RadioButtons</summary>
        public void Check()
        {
            // This uses the same probe order as IsChecked. Clicking toggles the state, so calling
            // it twice restores the original state for a check box.
            if (CheckBoxFrameworkElement.ComputedVisibility == UI.Visibility.Visible)
            {
                CheckBoxFrameworkElement.User.Click();
            }
            else
            {
                if (RadioButtonFrameworkElement.ComputedVisibility == UI.Visibility.Visible)
                {
                    RadioButtonFrameworkElement.User.Click();
                }
                else
                {
                    throw new System.InvalidOperationException("The TreeView 'OptionsElements' mode does not seem to be enabled!");
                }
            }
        }

        /// <summary>To check or uncheck a node (toggle), you need to have the CheckOptionMode to either CheckBoxes or RadioButtons</summary>
        /// <param name="nodeIndex">Node index</param>
        public void CheckNode(int nodeIndex)
        {
            // nodeIndex indexes the cached child list. An out-of-range index throws, and so does
            // an index taken from the list before an expand, because the list may be stale.
            NodeElements[nodeIndex].Check();
            // Refreshes this node so later state reads reflect the change made by the click.
            Refresh();
        }

        /// <summary>Toggles the expand / collapse state of the Node and refreshes the node and its tree view.</summary>
        public virtual void Toggle()
        {
            ItemExpander.User.Click();
            // Waits until the expand or collapse animation stops, up to 200, before the tree is
            // re-read. Refreshing too early could capture a half-animated tree.
            ItemsHost.Wait.ForNoMotion(200);

            // This node is refreshed before the tree, so both report the new expanded state.
            // Toggle throws if the node has no RadTreeView ancestor.
            this.Refresh();
            this.Parent<RadTreeView>().Refresh();
        }

        /// <summary>Drags this item to another item</summary>
        /// <param name="target">The target RadTreeViewItem</param>
        public void DragToNode(RadTreeViewItem target)
        {
            DragToElement(target.HeaderRow);
        }

        /// <summary>Drags this item to another element</summary>
        /// <param name="element">The target FrameworkElement</param>
        public void DragToElement(FrameworkElement element)
        {
            // Hovering first puts the mouse on the source row before the drag starts.
            HeaderRow.User.HoverOver();
            HeaderRow.User.DragTo(element);
        }

        /// <summary>Perform right click on node's  element</summary>
        public void HeaderRightClick()
        {
            // Right-clicks the centre region of the header row's on-screen rectangle through the
            // desktop mouse, not through the element's own user actions.
            Application.Desktop.Mouse.Click(MouseClickType.RightClick, HeaderRow.GetScreenRectangle());
        }
        #endregion
    }
}
