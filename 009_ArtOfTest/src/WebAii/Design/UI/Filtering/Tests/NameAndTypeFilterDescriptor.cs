/*
 * Builds a row filter for a Telerik tree list of tests. Seven string values, each set through a
 * property, feed separate FilterDescriptor objects that the constructor wires into one composite
 * expression. The root is an Or with two branches. A row passes if it matches the project-kind
 * filter. It also passes if it meets an And group of the name, test-as-step and in-development
 * filters plus an inner Or over four type filters and a fixed "NotSet" match. Setting a property
 * copies the value into its descriptor and raises a change notification. CreateFilterExpression
 * returns the composite's expression, or a constant true when every value is empty or building
 * fails.
 */
using System.Linq.Expressions;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace ArtOfTest.WebAii.Design.UI.Filtering.Tests
{
    public class NameAndTypeFilterDescriptor : FilterDescriptorBase
    {
        /// <summary>
        /// Shared constant returned whenever no filtering should apply, so every row passes.
        /// </summary>
        private static readonly ConstantExpression TrueExpression = Expression.Constant(true);
        /// <summary>
        /// Root of the filter tree: built once in the constructor and exposed read-only. Its
        /// children change only through the Value of the held descriptors.
        /// </summary>
        private readonly CompositeFilterDescriptor compositeDescriptor;

        private string nameFilterValue;
        private string testAsStepFilterValue;
        private string inDevelopmentFilterValue;
        private string webTypeFilterValue;
        private string wpfTypeFilterValue;
        private string loadTypeFilterValue;
        private string manualTypeFilterValue;

        /// <summary>
        /// Direct references to descriptors inside the composite, kept so setters can change a
        /// Value without searching the tree. Construction fills them through the Create helpers,
        /// and the setters rely on that.
        /// </summary>
        private FilterDescriptor nameFilterDescriptor;
        private FilterDescriptor testAsStepFilterDescriptor;
        private FilterDescriptor inDevelopmentFilterDescriptor;
        private FilterDescriptor webTypeFilterDescriptor;
        private FilterDescriptor wpfTypeFilterDescriptor;
        private FilterDescriptor loadTypeFilterDescriptor;
        private FilterDescriptor manualTypeFilterDescriptor;

        public CompositeFilterDescriptor CompositeDescriptor
        {
            get { return this.compositeDescriptor; }
        }

        /// <summary>
        /// Matches rows whose ItemKind column equals the project kind. It is assigned as a side
        /// effect of CreateProjectFilter, not from its return value.
        /// </summary>
        public FilterDescriptor ProjectFilter { get; private set; }

        /// <summary>
        /// The named columns must exist on the given tree list, since each Create helper takes the
        /// column's UniqueName as the filtered member.
        /// </summary>
        public NameAndTypeFilterDescriptor(RadTreeListView treeListView)
        {
            this.compositeDescriptor = new CompositeFilterDescriptor();
            this.compositeDescriptor.LogicalOperator = FilterCompositionLogicalOperator.Or;

            // Every child of this group must hold at once for a row to pass through this branch.
            var compositeAnd = new CompositeFilterDescriptor();
            compositeAnd.LogicalOperator = FilterCompositionLogicalOperator.And;

            compositeAnd.FilterDescriptors.Add(
                CreateNameFilter(treeListView.Columns["DisplayName"]));

            compositeAnd.FilterDescriptors.Add(
                CreateTestAsStepFilter(treeListView.Columns["TestAsStepStr"]));

            compositeAnd.FilterDescriptors.Add(
                CreateInDevelopmentFilter(treeListView.Columns["InDevelopmentStr"]));
            // Create the test type filter descriptor
            var compositeOrForTestType = new CompositeFilterDescriptor();
            // The four type descriptors share one column and sit under an Or with the fixed
            // "NotSet" match, so meeting any one of them satisfies the group.
            compositeOrForTestType.LogicalOperator = FilterCompositionLogicalOperator.Or;

            webTypeFilterDescriptor = CreateTypeFilter(treeListView.Columns["TestTypeStr"]);
            compositeOrForTestType.FilterDescriptors.Add(webTypeFilterDescriptor);

            loadTypeFilterDescriptor = CreateTypeFilter(treeListView.Columns["TestTypeStr"]);
            compositeOrForTestType.FilterDescriptors.Add(loadTypeFilterDescriptor);

            wpfTypeFilterDescriptor = CreateTypeFilter(treeListView.Columns["TestTypeStr"]);
            compositeOrForTestType.FilterDescriptors.Add(wpfTypeFilterDescriptor);

            manualTypeFilterDescriptor = CreateTypeFilter(treeListView.Columns["TestTypeStr"]);
            compositeOrForTestType.FilterDescriptors.Add(manualTypeFilterDescriptor);

            compositeOrForTestType.FilterDescriptors.Add(
               CreateNoTypeFiler(treeListView.Columns["TestTypeStr"]));

            compositeAnd.FilterDescriptors.Add(compositeOrForTestType);
            this.compositeDescriptor.FilterDescriptors.Add(compositeAnd);
            // ProjectFilter is still null at this point in construction, so the project filter is
            // always created here.
            if (this.ProjectFilter == null)
            {
                this.CreateProjectFilter(treeListView.Columns["ItemKind"]);
            }

            // Added last as the second branch of the root Or, so project rows can pass whatever
            // the And group decides.
            this.compositeDescriptor.FilterDescriptors.Add(this.ProjectFilter);
        }

        public string NameFilterValue
        {
            get { return this.nameFilterValue; }
            set
            {
                // The equality check skips the descriptor update and the notification when the
                // same value is assigned again; setting "abc" twice raises one change.
                if (this.nameFilterValue != value)
                {
                    this.nameFilterValue = value;
                    this.nameFilterDescriptor.Value = value;
                    this.OnPropertyChanged("NameFilterValue");
                }
            }
        }

        public string TestAsStepFilterValue
        {
            get { return this.testAsStepFilterValue; }
            set
            {
                if (this.testAsStepFilterValue != value)
                {
                    this.testAsStepFilterValue = value;
                    this.testAsStepFilterDescriptor.Value = value;
                    this.OnPropertyChanged("TestAsStepFilterValue");
                }
            }
        }

        public string InDevelopmentFilterValue
        {
            get { return this.inDevelopmentFilterValue; }
            set
            {
                if (this.inDevelopmentFilterValue != value)
                {
                    this.inDevelopmentFilterValue = value;
                    // Same order in every setter: the field, then the descriptor Value, then the
                    // notification, so listeners see the descriptor already updated.
                    this.inDevelopmentFilterDescriptor.Value = value;
                    this.OnPropertyChanged("InDevelopmentFilterValue");
                }
            }

        }

        public string WebTypeFilterValue
        {
            get { return this.webTypeFilterValue; }
            set
            {
                if (this.webTypeFilterValue != value)
                {
                    this.webTypeFilterValue = value;
                    this.webTypeFilterDescriptor.Value = value;
                    this.OnPropertyChanged("WebTypeFilterValue");
                }
            }
        }

        public string WpfTypeFilterValue
        {
            get { return this.wpfTypeFilterValue; }
            set
            {
                if (this.wpfTypeFilterValue != value)
                {
                    this.wpfTypeFilterValue = value;
                    this.wpfTypeFilterDescriptor.Value = value;
                    this.OnPropertyChanged("WpfTypeFilterValue");
                }
            }
        }

        public string LoadTypeFilterValue
        {
            get { return this.loadTypeFilterValue; }
            set
            {
                if (this.loadTypeFilterValue != value)
                {
                    this.loadTypeFilterValue = value;
                    this.loadTypeFilterDescriptor.Value = value;
                    this.OnPropertyChanged("LoadTypeFilterValue");
                }
            }
        }

        public string ManualTypeFilterValue
        {
            get { return this.manualTypeFilterValue; }
            set
            {
                if (this.manualTypeFilterValue != value)
                {
                    this.manualTypeFilterValue = value;
                    this.manualTypeFilterDescriptor.Value = value;
                    this.OnPropertyChanged("ManualTypeFilterValue");
                }
            }
        }
        public override Expression CreateFilterExpression(Expression parameterExpression)
        {
            // When all seven values are null or empty, as right after construction, the composite
            // is never asked for an expression and every row passes.
            if (string.IsNullOrEmpty(NameFilterValue) &&
                string.IsNullOrEmpty(TestAsStepFilterValue) &&
                string.IsNullOrEmpty(InDevelopmentFilterValue) &&
                string.IsNullOrEmpty(WebTypeFilterValue) &&
                string.IsNullOrEmpty(LoadTypeFilterValue) &&
                string.IsNullOrEmpty(WpfTypeFilterValue) &&
                string.IsNullOrEmpty(ManualTypeFilterValue))
            {
                return TrueExpression;
            }

            // Any exception from building the composite expression is swallowed and control falls
            // through to return TrueExpression, so a failed build shows all rows.
            try
            {
                return this.compositeDescriptor.CreateFilterExpression(parameterExpression);
            }
            catch
            {          
            }

            return TrueExpression;
        }

        private IFilterDescriptor CreateNameFilter(GridViewColumn nameColumn)
        {
            // Starts with an empty value; the real search text arrives later through
            // NameFilterValue.
            var nameFilter = new FilterDescriptor(
                nameColumn.UniqueName,
                FilterOperator.Contains,
                string.Empty);

            // MemberType fixes the compared type as string for the column member.
            nameFilter.MemberType = typeof(string);
            this.nameFilterDescriptor = nameFilter;
            return nameFilter;
        }

        private FilterDescriptor CreateTestAsStepFilter(GridViewColumn testAsStepColumn)
        {
            var testAsStepFilter = new FilterDescriptor(
                testAsStepColumn.UniqueName,
                FilterOperator.Contains,
                string.Empty);

            testAsStepFilter.MemberType = typeof(string);
            this.testAsStepFilterDescriptor = testAsStepFilter;
            return testAsStepFilter;
        }

        private FilterDescriptor CreateInDevelopmentFilter(GridViewColumn testAsStepColumn)
        {
            var testAsStepFilter = new FilterDescriptor(
                testAsStepColumn.UniqueName,
                FilterOperator.Contains,
                string.Empty);

            testAsStepFilter.MemberType = typeof(string);
            this.inDevelopmentFilterDescriptor = testAsStepFilter;
            return testAsStepFilter;
        }

        /// <summary>
        /// The only descriptor with a fixed value. It is not kept in a field, so no setter can
        /// change it.
        /// </summary>
        private FilterDescriptor CreateNoTypeFiler(GridViewColumn testAsStepColumn)
        {
            return new FilterDescriptor(
                testAsStepColumn.UniqueName,
                FilterOperator.IsEqualTo,
                "NotSet") { MemberType = typeof(string)};
        }

        /// <summary>
        /// Called four times on the same column; each call returns a separate descriptor so the
        /// four type values can differ.
        /// </summary>
        private FilterDescriptor CreateTypeFilter(GridViewColumn typeColumn)
        {
            return new FilterDescriptor(
                typeColumn.UniqueName,
                FilterOperator.Contains,
                string.Empty) { MemberType = typeof(string) };
        }

        /// <summary>
        /// Returns null without setting ProjectFilter when the column is not a GridViewDataColumn.
        /// </summary>
        private IFilterDescriptor CreateProjectFilter(GridViewColumn typeColumn)
        {
            var projectNameColumn 
                = typeColumn as GridViewDataColumn;

            if (projectNameColumn == null)
            {
                return null;
            }

            // Contains for string-typed columns, IsEqualTo for any other data type.
            var namfFilter = projectNameColumn.DataType == typeof(string)
                ? FilterOperator.Contains
                : FilterOperator.IsEqualTo;

            var filter = new FilterDescriptor(
                typeColumn.UniqueName,
                namfFilter,
                this.NameFilterValue)
                { MemberType = typeof(ProjectViewItemKind) };

            // Replaces the NameFilterValue passed to the constructor, so the filter compares
            // against ProjectViewItemKind.Project.
            filter.Value = ProjectViewItemKind.Project;

            this.ProjectFilter = filter;
            return filter;
        }
    }
}
