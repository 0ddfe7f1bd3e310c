using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Automation wrapper for one tree node, reached through the visual tree of its template; child
    /// lists are cached until AssignReference replaces the underlying reference.
    /// </summary>
    public class RadTreeViewItem : ItemsControl,
        IRadTreeViewItem
    { 
        #region Fields

        /// <summary>
        /// Cache for the obsolete Nodes list; null means not yet built, and AssignReference resets
        /// it.
        /// </summary>
        private IList<RadTreeViewItem> nodes;
        /// <summary>
        /// Cache for NodeElements; built once on first read and kept even if the live tree later
        /// expands or collapses, until AssignReference clears it.
        /// </summary>
        private IList<IRadTreeViewItem> nodeElements;
        private static AutomationProperty isSelectedProperty =
            new AutomationProperty("IsSelected", typeof(Boolean));

        private static AutomationProperty isFocusedProperty =
            new AutomationProperty("IsFocused", typeof(Boolean));
        
        #endregion

        #region Ctor

        /// <summary>
        /// Creates automation instance
        /// </summary>
        public RadTreeViewItem()
        { 
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the text inside of the RadTreeViewItem
        /// </summary>
        public string ItemText
        {
            get
            {
                // Throws if the header or its TextBlock is missing, because HeaderTextBlock
                // returns null in that case.
                return this.HeaderTextBlock.Text;
            }
        }

        /// <summary>
        /// Gets the actual index of the RadTreeViewItem
        /// </summary>
        public int ItemIndex
        {
            get
            {
                // Index among siblings with the same tag, not a position in any list built by this
                // class.
                return this.AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// Gets if the RadTreeViewItem is expanded
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                // Expansion is read from the visibility of the child items host rather than from a
                // control property, so a node with no ItemsHost part throws here.
                return this.ItemsHost.ComputedVisibility == Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets if the RadTreeViewItem is selected
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)GetProperty(isSelectedProperty);
            }
        }

        /// <summary>
        /// Gets if the RadTreeViewItem is focused
        /// </summary>
        public bool IsFocused
        {
            get
            {
                return (bool)GetProperty(isFocusedProperty);
            }
        }

        /// <summary>
        /// Gets if the RadTreeViewItem is checked is optional button is missing
        /// and in 'OptionElements' mode 
        /// </summary>
        public bool? IsChecked
        {
            get
            {
                // The check box is tried before the radio button; if both were visible the check
                // box state wins.
                if (this.CheckBoxFrameworkElement.ComputedVisibility == Visibility.Visible)
                {
                    return ((CheckBox)this.CheckBoxFrameworkElement).IsChecked;
                }
                else if (this.RadioButtonFrameworkElement.ComputedVisibility == Visibility.Visible)
                {
                    return ((RadioButton)this.RadioButtonFrameworkElement).IsChecked;
                }

                // Reached when neither option element is visible, which is taken to mean the tree
                // has no option elements enabled.
                throw new InvalidOperationException(
                    "The TreeView \'OptionsElements\' mode does not seem to be enabled!");
            }
        }

        /// <summary>
        /// Gets if the RadTreeViewItem is in thrree state mode is optional
        /// button is missing and in 'OptionElements' mode 
        /// </summary>
        public bool IsThreeState
        {
            get
            {
                if (this.CheckBoxFrameworkElement.ComputedVisibility == Visibility.Visible)
                {
                    return ((CheckBox)this.CheckBoxFrameworkElement).IsThreeState;
                }
                else if (this.RadioButtonFrameworkElement.ComputedVisibility == Visibility.Visible)
                {
                    return ((RadioButton)this.RadioButtonFrameworkElement).IsThreeState;
                }

                throw new InvalidOperationException(
                    "The TreeView \'OptionsElements\' mode does not seem to be enabled!");
            }
        }

        /// <summary>
        /// Gets a List collection of RadTreeViewItems that are children of the
        /// current RadTreeViewItem
        /// </summary>
        public IList<IRadTreeViewItem> NodeElements
        {
            get
            {
                // The list is built once, so a node expanded after the first read keeps its old,
                // possibly empty, list until the reference is reassigned.
                if (this.nodeElements == null)
                {
                    this.nodeElements = new List<IRadTreeViewItem>();
                    ItemsPresenter itemsHost = this.ItemsHost;
                    // A collapsed or empty node yields an empty list rather than null.
                    if (itemsHost != null &&
                        itemsHost.ComputedVisibility == Visibility.Visible &&
                        itemsHost.Children.Count > 0)
                    {
                        // Only the first child of the items host is scanned, and only its direct
                        // children, so grandchildren are not included.
                        foreach (FrameworkElement element in itemsHost.Children[0].Children)
                        {
                            // Children are kept only when their tag matches this node's own tag,
                            // which filters out any non-node elements in the panel.
                            if (this.XamlTag.Equals(element.XamlTag))
                            {
                                this.nodeElements.Add(element.CastAs<IRadTreeViewItem>());
                            }
                        }
                    }
                }

                return this.nodeElements;
            }
        }

        /// <summary>
        /// Gets a List collection of RadTreeViewItems that are children of the
        /// current RadTreeViewItem
        /// </summary>
        [Obsolete("The property is deprecated. Please use NodeElements instead.")]
        public IList<RadTreeViewItem> Nodes
        {
            get
            {
                // Same caching and filtering rules as NodeElements, kept separately so the two
                // lists are built and cleared independently.
                if (this.nodes == null)
                {
                    this.nodes = new List<RadTreeViewItem>();
                    ItemsPresenter itemsHost = this.ItemsHost;
                    if (itemsHost != null &&
                        itemsHost.ComputedVisibility == Visibility.Visible &&
                        itemsHost.Children.Count > 0)
                    {
                        foreach (FrameworkElement element in itemsHost.Children[0].Children)
                        {
                            if (this.XamlTag.Equals(element.XamlTag))
                            {
                                this.nodes.Add(element.CastAs<RadTreeViewItem>());
                            } 
                        }
                    }
                }

                return this.nodes;
            }
        } 

        /// <summary>
        /// Gets the Grid that acts as the RadTreeViewItem header content
        /// </summary>
        public Grid HeaderRow
        {
            get
            {
                return this.Find.ByName<Grid>("HeaderRow");
            }
        }

        /// <summary>
        /// Gets the Label element used for RadTreeViewItem text
        /// </summary>
        public TextBlock HeaderTextBlock
        {
            get
            {
                FrameworkElement header = this.Header;

                if (header != null)
                {
                    // Returns the first TextBlock found under the header, which may be any
                    // TextBlock in custom header content.
                    return header.Find.ByType<TextBlock>();
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the ToggleElement used for Checking the RadTreeViewItem
        /// </summary>
        public FrameworkElement CheckBoxFrameworkElement
        {
            get
            {
                FrameworkElement headerRow = this.HeaderRow;

                if (headerRow != null)
                {
                    // Looked up by template part name, so a restyled template without this name
                    // makes this return null.
                    return headerRow.Find.ByName<CheckBox>("CheckBoxElement");          
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the ToggleElement used for Checking the RadTreeViewItem
        /// </summary>
        [Obsolete("The property is deprecated. Please use CheckBoxFrameworkElement instead.")]
        public CheckBox CheckBoxElement
        {
            get
            {
                FrameworkElement headerRow = this.HeaderRow;

                if (headerRow != null)
                {
                    return headerRow.Find.ByName<CheckBox>("CheckBoxElement");
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the ToggleElement used for Checking the RadTreeViewItem
        /// </summary>
        public FrameworkElement RadioButtonFrameworkElement
        {
            get
            {
                FrameworkElement headerRow = this.HeaderRow;

                if (headerRow != null)
                {
                    return headerRow.Find.ByName<RadioButton>("RadioButtonElement");
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the ToggleElement used for Checking the RadTreeViewItem
        /// </summary>
        [Obsolete("The property is deprecated. Please use RadioButtonFrameworkElement instead.")]
        public RadioButton RadioButtonElement
        {
            get
            {
                FrameworkElement headerRow = this.HeaderRow;

                if (headerRow != null)
                {
                    return headerRow.Find.ByName<RadioButton>("RadioButtonElement");
                }

                return null;
            }
        }

        #endregion

        #region Private Properties
        /// <summary>
        /// Hosts the child nodes; its visibility is what IsExpanded and the child lists rely on.
        /// </summary>
        protected ItemsPresenter ItemsHost
        {
            get
            {
                return this.Find.ByName<ItemsPresenter>("ItemsHost");
            }
        }

        /// <summary>
        /// The expand/collapse toggle in the header row; null when there is no header row.
        /// </summary>
        public FrameworkElement ItemExpander
        {
            get
            {
                FrameworkElement headerRow = this.HeaderRow;

                if (headerRow != null)
                {
                    return headerRow.Find.ByName<ToggleButton>("Expander");
                }

                return null;
            }
        }
        private FrameworkElement Header
        {
            get
            {
                FrameworkElement headerRow = this.HeaderRow;

                if (headerRow != null)
                {
                    return headerRow.Find.ByName("Header");
                }

                return null;
            }
        }
        #endregion

        #region Overrides
        //clear caching of ref if the element is refrehed or reassigned
        public override void AssignReference(AutomationReference reference)
        {
            // The base call must come first so the new reference is in place before the caches are
            // dropped and later rebuilt against it.
            base.AssignReference(reference);

            this.nodes = null;
            this.nodeElements = null;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Expands the current RadTreeViewItem if not already expanded.
        /// </summary>
        public void Expand()
        {
            // Throws rather than doing nothing when the node is already expanded, so a test that
            // expands twice fails loudly.
            if (!this.IsExpanded)
            {
                this.Toggle();
            }
            else
            {
                throw new InvalidOperationException(
                    "RadTreeNode is not collapsed so cannot be expanded!");
            }
        }

        /// <summary>
        /// Collapses the current RadTreeViewItem if it is expanded.
        /// </summary>
        public void Collapse()
        {
            // Throws when the node is already collapsed, mirroring Expand.
            if (this.IsExpanded)
            {
                this.Toggle();
            }
            else
            {
                throw new InvalidOperationException(
                    "RadTreeNode is not expanded so cannot be collapsed!");
            }
        }

        /// <summary>
        /// Selects the RadTreeViewItem
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", 
            "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Select")]
        public virtual void Select()
        {
            // The node is scrolled into view first so the click lands on screen coordinates that
            // are actually visible.
            this.ScrollToVisible();
            this.HeaderTextBlock.User.Click();
        }

        /// <summary>
        /// Checks the RadTreeViewItem
        /// </summary>
        public void Check()
        {
            this.ScrollToVisible();
            // Check box first, then radio button, matching the order IsChecked uses.
            if (this.CheckBoxFrameworkElement.ComputedVisibility == Visibility.Visible)
            {
                this.CheckBoxFrameworkElement.User.Click();
            }
            else if (this.RadioButtonFrameworkElement.ComputedVisibility == Visibility.Visible)
            {
                this.RadioButtonFrameworkElement.User.Click();
            }
            else
            {
                throw new InvalidOperationException(
                    "The TreeView \'OptionsElements\' mode does not seem to be enabled!");
            }
        }

        /// <summary>
        /// Checks the RadTreeViewItem node at takes the index of node to check
        /// </summary>
        /// <param name="nodeIndex">nodeIndex</param>
        public void CheckNode(int nodeIndex)
        {
            // Throws ArgumentOutOfRangeException when nodeIndex is outside the cached child list;
            // the refresh afterwards lets later reads see the new check state.
            NodeElements[nodeIndex].Check();
            this.Refresh();
        }

        /// <summary>
        /// Toggles the visibility of sub node of an element
        /// </summary>
        public virtual void Toggle()
        {
            this.ScrollToVisible();
            this.ItemExpander.User.Click();
            // Waits until the child area stops moving for 200, so refreshes after the animation
            // see the final layout.
            this.ItemsHost.Wait.ForNoMotion(200);
            // This node is refreshed, which calls AssignReference and clears its child caches, and
            // then the parent tree so its node lists are rebuilt too.
            this.Refresh();
            this.Parent<RadTreeView>().Refresh();
        }

        /// <summary>
        /// Drags the current RadTreeViewItem and dovops it on another one
        /// </summary>
        /// <param name="target">The target element.</param>
        public void DragToNode(RadTreeViewItem target)
        {
            this.DragToElement(target.HeaderRow);
        }

        /// <summary>
        /// Drags the current RadTreeViewItem and dovops it on specified
        /// xaml element
        /// </summary>
        /// <param name="element">element.</param>
        public void DragToElement(FrameworkElement element)
        {
            this.ScrollToVisible();
            // Hovering before dragging gives the control a pointer-enter before the drag begins.
            this.HeaderRow.User.HoverOver();
            this.HeaderRow.User.DragTo(element);
        }

        /// <summary>
        /// Right clicks on the current RadTreeViewItem
        /// </summary>
        public void HeaderRightClick()
        {
            this.ScrollToVisible();
            // Right-click goes through the desktop mouse at the header row's screen rectangle
            // instead of the element's own click helper.
            this.Application.Desktop.Mouse
                .Click(ArtOfTest.WebAii.Core.MouseClickType.RightClick, 
                this.HeaderRow.GetScreenRectangle());
        }
        #endregion
    }
}
