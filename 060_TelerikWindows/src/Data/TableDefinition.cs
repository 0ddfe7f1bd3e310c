using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// What a hierarchical grid shows for the children of an item: a data source, or a relation
    /// that picks the children of each parent item, and the definitions of the next level.
    /// </summary>
    public class TableDefinition : INotifyPropertyChanged
    {
        private object dataSource;
        private RelationBase relation;
        private TableDefinitionCollection childTableDefinitions;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The element (a grid) the definition belongs to.
        /// </summary>
        public DependencyObject Owner { get; set; }

        public object DataSource
        {
            get { return this.dataSource; }
            set
            {
                if (this.dataSource != value)
                {
                    this.dataSource = value;
                    this.OnPropertyChanged("DataSource");
                }
            }
        }

        public RelationBase Relation
        {
            get { return this.relation; }
            set
            {
                if (this.relation != value)
                {
                    this.relation = value;
                    this.OnPropertyChanged("Relation");
                }
            }
        }

        public TableDefinitionCollection ChildTableDefinitions
        {
            get
            {
                if (this.childTableDefinitions == null)
                {
                    this.childTableDefinitions = new TableDefinitionCollection();
                }

                return this.childTableDefinitions;
            }
        }

        /// <summary>
        /// Takes the relation and the child definitions of the source.
        /// </summary>
        public virtual void CopyPropertiesFrom(TableDefinition source)
        {
            this.Relation = source.Relation;
            this.CopyChildTableDefinitionsFrom(source);
        }

        /// <summary>
        /// Adds a copy of each child definition of the source.
        /// </summary>
        public virtual void CopyChildTableDefinitionsFrom(TableDefinition source)
        {
            this.ChildTableDefinitions.Clear();
        }

        protected virtual TableDefinition CreateChildTableDefinition()
        {
            return new TableDefinition();
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class TableDefinitionCollection : ObservableCollection<TableDefinition>
    {
    }

    /// <summary>
    /// Picks the children of a parent item.
    /// </summary>
    public abstract class RelationBase
    {
        public string Name { get; set; }

        /// <summary>
        /// True when parents and children are items of one collection.
        /// </summary>
        public bool IsSelfReference { get; set; }

        public abstract IEnumerable GetDataSource(object parentItem, IEnumerable parentSource);
    }

    /// <summary>
    /// Children whose child fields equal the parent's parent fields. Rows of a data set with a
    /// named relation take the relation's child view.
    /// </summary>
    public class TableRelation : RelationBase
    {
        private readonly Collection<FieldDescriptorNamePair> fieldNames = new Collection<FieldDescriptorNamePair>();

        public Collection<FieldDescriptorNamePair> FieldNames
        {
            get { return this.fieldNames; }
        }

        public override IEnumerable GetDataSource(object parentItem, IEnumerable parentSource)
        {
            DataRowView parentRow = parentItem as DataRowView;
            if (parentRow != null && !this.IsSelfReference && !string.IsNullOrEmpty(this.Name) && parentRow.Row.Table.ChildRelations.Contains(this.Name))
            {
                return parentRow.CreateChildView(this.Name);
            }

            if (parentItem == null || parentSource == null)
            {
                return Enumerable.Empty<object>();
            }

            return parentSource.Cast<object>().Where(child => this.fieldNames.All(
                pair => object.Equals(ReadField(parentItem, pair.ParentFieldDescriptorName), ReadField(child, pair.ChildFieldDescriptorName)))).ToList();
        }

        private static object ReadField(object item, string name)
        {
            DataRowView rowView = item as DataRowView;
            if (rowView != null)
            {
                return rowView.Row.Table.Columns.Contains(name) ? rowView[name] : null;
            }

            PropertyDescriptor property = TypeDescriptor.GetProperties(item)[name];
            return property != null ? property.GetValue(item) : null;
        }
    }
}
