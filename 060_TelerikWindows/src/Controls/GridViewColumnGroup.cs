/*
 * Groups grid columns under shared merged headers and forms a tree of groups that can be nested in
 * XAML. Each group holds its child groups in an observable collection and watches it through a
 * weak listener. When a child is added, the group sets the child's parent and passes on its grid
 * reference, then tells the header presenter about the change. The grid reference is held weakly
 * and is pushed down the whole subtree whenever it is set. Changing Header makes an attached grid
 * rebuild its merged headers.
 */
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Data;

    /// <summary>
    /// Because ChildGroups is the content property, groups nested inside a group's element in XAML
    /// are added to ChildGroups, so they pass through the same parent-assignment path as groups
    /// added in code.
    /// </summary>
    [ContentProperty("ChildGroups")]
    public class GridViewColumnGroup : DependencyObject
    {
        /// <summary>
        /// Created once in the constructor, and its CollectionChanged event is hooked there, so the
        /// collection instance must never be swapped out.
        /// </summary>
        private readonly ObservableCollection<GridViewColumnGroup> childGroups;

        /// <summary>
        /// Identifies the <see cref="GridViewColumnGroup.Header" /> dependency property.
        /// </summary>		
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(GridViewColumnGroup), new PropertyMetadata(OnHeaderPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="GridViewColumnGroup.HeaderTemplate" /> dependency property.
        /// </summary>		
        public static readonly DependencyProperty HeaderTemplateProperty =
            DependencyProperty.Register("HeaderTemplate", typeof(DataTemplate), typeof(GridViewColumnGroup), new PropertyMetadata(Telerik.Windows.Controls.GridView.GridViewDataControl.FixMemoryLeakOnDataTemplateChanged));

        /// <summary>
        /// Identifies the <see cref="GridViewColumnGroup.HeaderStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderStyleProperty =
            DependencyPropertyExtensions.Register("HeaderStyle", typeof(Style), typeof(GridViewColumnGroup), new PropertyMetadata());

        /// <summary>
        /// Held weakly so that a group does not keep its grid alive.
        /// </summary>
        private WeakReference dataControl;

        static GridViewColumnGroup()
        {
            // The shared placeholder group has an empty name and an empty header, and it is never
            // attached to a grid unless a caller sets DataControl on it.
            EmptyGroup = new GridViewColumnGroup() { Name = string.Empty, Header = string.Empty };
        }

        private static void OnHeaderPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewColumnGroup columnGroup = d as GridViewColumnGroup;

            // The refresh is skipped while the group is detached (no grid, or the grid has no
            // header row yet), so header changes made before attachment cost nothing.
            if (columnGroup != null && columnGroup.DataControl != null && columnGroup.DataControl.HeaderRow != null)
            {
                columnGroup.DataControl.HeaderRow.RefreshMergedHeaders();
            }
        }

        public GridViewColumnGroup()
        {
            this.childGroups = new ObservableCollection<GridViewColumnGroup>();
            this.SubscribeToChildCollectionChanged();
        }

        internal static readonly GridViewColumnGroup EmptyGroup;

        public object Header
        {
            get
            {
                return this.GetValue(HeaderProperty);
            }
            set
            {
                this.SetValue(HeaderProperty, value);
            }
        }

        public string Name { get; set; }

        public ObservableCollection<GridViewColumnGroup> ChildGroups
        {
            get
            {
                return this.childGroups;
            }
        }

        internal GridViewColumnGroup ParentGroup { get; set; }

        internal GridViewDataControl DataControl
        {
            get
            {
                // Returns null when no grid was ever assigned, and also when the weakly referenced
                // grid has been collected.
                if (this.dataControl == null)
                {
                    return null;
                }

                return this.dataControl.Target as GridViewDataControl;
            }
            set
            {
                // Every descendant gets the same grid by recursion through each child's setter, so
                // assigning at the root attaches the whole tree.
                this.dataControl = new WeakReference(value);

                foreach (GridViewColumnGroup childGroup in this.ChildGroups)
                {
                    childGroup.DataControl = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the template used for the header of the column group.
        /// </summary>		
        public DataTemplate HeaderTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(HeaderTemplateProperty);
            }
            set
            {
                this.SetValue(HeaderTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Style" /> used for the header of the column group.
        /// </summary>
        public Style HeaderStyle
        {
            get
            {
                return (Style)this.GetValue(HeaderStyleProperty);
            }
            set
            {
                this.SetValue(HeaderStyleProperty, value);
            }
        }

        private void SubscribeToChildCollectionChanged()
        {
            // The weak listener sits between the collection and this group, and OnDetachAction
            // removes the handler again when the listener is detached.
            var collectionChangedListener = new WeakEventListener<ObservableCollection<GridViewColumnGroup>, object, NotifyCollectionChangedEventArgs>(this.childGroups);

            collectionChangedListener.OnEventAction = delegate (ObservableCollection<GridViewColumnGroup> instance, object source, NotifyCollectionChangedEventArgs eventArgs)
            {
                this.OnChildCollectionChanged(source, eventArgs);
            };

            collectionChangedListener.OnDetachAction = delegate (WeakEventListener<ObservableCollection<GridViewColumnGroup>, object, NotifyCollectionChangedEventArgs> weakEventListener)
            {
                this.childGroups.CollectionChanged -= collectionChangedListener.OnEvent;
            };

            this.childGroups.CollectionChanged += collectionChangedListener.OnEvent;
        }

        private void OnChildCollectionChanged(object source, NotifyCollectionChangedEventArgs eventArgs)
        {
            if (eventArgs.NewItems != null && eventArgs.NewItems.Count > 0)
            {
                // Reads the first entry of NewItems, which is the usual shape of an Add or Insert
                // notification.
                GridViewColumnGroup newGroup = eventArgs.NewItems[0] as GridViewColumnGroup;
                if (newGroup != null)
                {
                    newGroup.ParentGroup = this;

                    // A child added to a group that is not yet attached gets no grid here; it
                    // receives one later through the recursive DataControl setter.
                    if (newGroup.ParentGroup.DataControl != null)
                    {
                        newGroup.DataControl = newGroup.ParentGroup.DataControl;
                    }
                }                
            }

            // The presenter is notified for every kind of change, including removals and resets,
            // but only when the full grid, header row and presenter chain exists.
            if (this.DataControl != null && this.DataControl.HeaderRow != null && this.DataControl.HeaderRow.CommonHeaderPresenter != null)
            {
                this.DataControl.HeaderRow.CommonHeaderPresenter.OnChildGroupCollectionChanged(eventArgs);
            }
        }
    }
}
