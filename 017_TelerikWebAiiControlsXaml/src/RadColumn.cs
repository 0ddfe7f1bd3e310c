/*
 * Wraps a tree list view column for test automation. Header text comes from a named header
 * element, and the flags, property name and level are automation properties read through
 * GetProperty. Columns collects children of a descendant "ColumnPanel" whose tag matches this
 * column's. That list is cached until AssignReference discards it. Resize drags the named resize
 * thumb horizontally and then calls Refresh.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ComboBox = ArtOfTest.WebAii.Silverlight.UI.ComboBox;
using Control = ArtOfTest.WebAii.Silverlight.UI.Control;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadColumn : ItemsControl
    {
        /// <summary>
        /// Lazily built backing list for Columns; null until first read or after AssignReference.
        /// </summary>
        private IList<RadColumn> columns; 

        private static AutomationProperty isSortableProperty = new AutomationProperty("IsSortable", typeof(bool));
        /// <summary>
        /// The property is read under the name "IsResizeable", which is what GetProperty and
        /// SetProperty receive for IsResizable.
        /// </summary>
        private static AutomationProperty isResizableProperty = new AutomationProperty("IsResizeable", typeof(bool));
        private static AutomationProperty propertyNameProperty = new AutomationProperty("PropertyName", typeof(string));
        private static AutomationProperty isMouseOverProperty = new AutomationProperty("IsMouseOver", typeof(bool));
        /// <summary>
        /// Backs the read-only Level property, whose value is unboxed as an int.
        /// </summary>
        private static AutomationProperty isLevelProperty = new AutomationProperty("Level", typeof(int));
        private static AutomationProperty isEditableProperty = new AutomationProperty("IsEditable", typeof(bool));

        public RadColumn()
        {
        }

        public override string Text
        {
            get
            {
                // The header is looked up by name on each read rather than cached.
                FrameworkElement element = HeaderElement;
                if (element == null)
                {
                    // When no header element is found, callers get an empty string instead of
                    // null.
                    return String.Empty;
                }

                return element.Text;
            }
        }
        /// <summary>
        /// Gets the sibling index of the column.
        /// </summary>
        public int Index
        {
            get
            {
                return AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// Gets the columns.
        /// </summary>
        public IList<RadColumn> Columns
        {
            get
            {
                // Filled only on the first read; after that the same list object is returned until
                // AssignReference resets the field.
                if (columns == null)
                {
                    columns = new List<RadColumn>();
                    FrameworkElement panel = ColumnPanel;
                    // If no ColumnPanel is found, the empty list is still cached and returned on
                    // later reads.
                    if (panel != null)
                    {
                        foreach (FrameworkElement element in panel.Children)
                        {
                            // Keeps only panel children tagged like this column, so other elements
                            // in the panel are left out.
                            if (XamlTag.Equals(element.XamlTag))
                            {
                                columns.Add(element.CastAs<RadColumn>());
                            }
                        }
                    }
                }
                return columns;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this column is sortable.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sortable")]
        public bool IsSortable
        {
            get { return (bool)GetProperty(isSortableProperty); }
            set { SetProperty(isSortableProperty, value); }
        }

        /// <summary>
        /// Gets a value indicating whether this column is resizable.
        /// </summary>
        public bool IsResizable
        {
            get { return (bool)GetProperty(isResizableProperty); }
            set { SetProperty(isResizableProperty, value); }
        }

        /// <summary>
        /// Gets the property name.
        /// </summary>
        public string PropertyName
        {
            get { return (string)GetProperty(propertyNameProperty); }
            set { SetProperty(propertyNameProperty, value); }
        }

        /// <summary>
        /// Read-only: there is no setter, unlike the editable flags.
        /// </summary>
        public bool IsMouseOver
        {
            get { return (bool)GetProperty(isMouseOverProperty); }
        }

        /// <summary>
        /// Gets the level of the column.
        /// </summary>
        public int Level
        {
            get { return (int)GetProperty(isLevelProperty); }
        }

        /// <summary>
        /// Gets a value indicating whether the column is editable.
        /// </summary>
        public bool IsEditable
        {
            get { return (bool)GetProperty(isEditableProperty); }
            set { SetProperty(isEditableProperty, value); }
        }

        private FrameworkElement HeaderElement
        {
            get { return Find.ByName(TreeListViewElementNames.ColumnHeaderElementName); }
        }

        private FrameworkElement ColumnPanel
        {
            get { return Find.ByType("ColumnPanel"); }
        }

        private ArtOfTest.WebAii.Silverlight.UI.Thumb ResizeElement
        {
            // Searched by name and typed as a Thumb each time it is used.
            get { return Find.ByName<Thumb>(TreeListViewElementNames.ColumnResizeElementName); }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Reset after the base rebinding so Columns is recomputed from the new element.
            columns = null;
        }

        /// <summary>
        /// Resizes this column by dragging its resize element by the given offset.
        /// </summary>
        /// <param name="offset">The offset.</param>
        public void Resize(int offset)
        {
            // The offset is the horizontal argument and 0 the vertical one, so for example
            // Resize(-20) drags the thumb 20 units left with no vertical movement.
            ResizeElement.User.DragTo(offset, 0);
            // Refresh runs after the drag so that later reads go through an updated element.
            Refresh();
        }
    }
}
