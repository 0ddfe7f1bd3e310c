/*
 * Grid-specific table definition: copying child definitions and creating new children both produce
 * GridViewTableDefinition instances. The internal constructor also records the owner.
 */
using System.Windows;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class GridViewTableDefinition : TableDefinition
    {
        public GridViewTableDefinition()
            : base()
        {
        }

        internal GridViewTableDefinition(DependencyObject owner)
            : this()
        {
            this.Owner = owner;
        }

        /// <summary>
        /// Copies the child table definitions of the source.
        /// </summary>
        public override void CopyChildTableDefinitionsFrom(TableDefinition source)
        {
            base.CopyChildTableDefinitionsFrom(source);

            RelationBase sourceRelatrion = source.Relation;
            // For a self-referencing relation, only one child is added, sharing the source's
            // Relation, DataSource and Owner. The source's own child list is then skipped.
            if (sourceRelatrion != null && sourceRelatrion.IsSelfReference)
            {
                GridViewTableDefinition tableDefinition = new GridViewTableDefinition();
                tableDefinition.Relation = source.Relation;
                tableDefinition.DataSource = source.DataSource;
                tableDefinition.Owner = source.Owner;
                this.ChildTableDefinitions.Add(tableDefinition);
                return;
            }
            // Otherwise each source child becomes a new definition with its properties and data
            // source copied; Owner is not set on these.
            foreach (var sourceChildTableDefinition in source.ChildTableDefinitions)
            {
                GridViewTableDefinition tableDefinition = new GridViewTableDefinition();
                tableDefinition.CopyPropertiesFrom(sourceChildTableDefinition);
                tableDefinition.DataSource = sourceChildTableDefinition.DataSource;
                this.ChildTableDefinitions.Add(tableDefinition);
            }
        }

        protected override TableDefinition CreateChildTableDefinition()
        {
            return new GridViewTableDefinition(null);
        }
    }
}
