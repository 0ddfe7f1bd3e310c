/*
 * Defines three verification steps for a tree list header cell: column index, column sort order
 * and column width. Each is built from a header element, keeps a column name used only in its
 * text, and maps its control name to TreeListHeaderCell. ExtractData reads the live value from the
 * cell into the DescriptorValueStore under a key, and Verify reads back that same key and compares
 * it with the expected value. Index and width take their expected value through BindData and
 * compare as numbers, while sort order compares enum names as strings. ToCode emits code for the
 * same TreeListHeaderCell property, so the key and property names must stay in step.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Win32;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.WebAii.Design.Translators;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// Verifies a header cell's ColumnIndex with the numeric comparison of
    /// NumberComparerVerificationDescriptor.
    /// </summary>
    [Serializable]
    [DataContract(Name = "TreeListColumnIndexVerificationDescriptor",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class TreeListColumnIndexVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        #region Fields (2)

        int index;
        string name;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Creates an instance of this Descriptor type. It is usually created by the design
        /// time when the descriptor is initially created.
        /// </summary>
        public TreeListColumnIndexVerificationDescriptor(Element headerCell, int index)
            : base("TreeListColumn", headerCell)
        {

            // A null headerCell is allowed; ColumnName then stays null and appears empty in
            // Description. Example: inner text "Unit&nbsp;Price" is stored as "Unit Price".
            if (headerCell != null)
            {

                name = headerCell.InnerText.Replace("&nbsp;", " ");
                

            }

            this.index = index;

            // Maps this descriptor's ControlName to TreeListHeaderCell, so the target is treated
            // as a header cell.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(TreeListHeaderCell));
        }

        /// <summary>
        /// Leaves every field at its default; values arrive later through the properties.
        /// </summary>
        public TreeListColumnIndexVerificationDescriptor()
        {
        }

        #endregion Constructors

        #region Propterties (4)

        /// <summary>
        /// The column name. Used only for description.
        /// </summary>
        [ReadOnly(true)]
        [PrimaryProperty]
        [Category("Behavior")]
        [DataMember(Name = "ColumnName")]
        [Description("The column name. Used only for description.")]
        public string ColumnName
        {

            get
            {
                return name;
            }
            set
            {
                name = value;
                this.OnPropertyChanged("ColumnName");
            }
        }

        /// <summary>
        /// The column index.
        /// </summary>
        [Category("Behavior")]
        [DataDrivenAttribute]
        [DataMember(Name = "ColumnIndex")]
        [SentenceParam("", IsExtractedValue = true)]
        [Description("The column index.")]
        public int ColumnIndex
        {

            get
            {
                return index;
            }
            set
            {
                index = value;
                this.OnPropertyChanged("ColumnIndex");
            }
        }


        protected override string Description
        {
            get
            {
                // Extraction steps get fixed, short text without the name or the compare type.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "column index";
                }
                // Example: ColumnName "Name" and ColumnIndex 3 give "column 'Name' index
                // '<CompareType>' '3'.".
                return "column '" + ColumnName + "' index '" + CompareType + "' '" + ColumnIndex + "'.";
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "TreeListColumn: column index '" + CompareType + "' verification failed";
            }
        }

        #endregion Propterties

        #region Methods (6)

        #region Public Methods (6)

        public override IQuickTask[] GetQuickTasks()
        {

            return new IQuickTask[] {
                        new TreeListColumnIndexQuickTask()
				};
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            TreeListHeaderCell headerCell = this.ControlElement.As<TreeListHeaderCell>();
            // The key "ColumnIndex" must match the key read in Verify.
            dataStore.Add("ColumnIndex", headerCell.ColumnIndex);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {

            int actualValue = dataStore.GetValue<int>("ColumnIndex");
            // The expected value comes from BindData under the property name, so a data-driven
            // value can replace the stored index.
            int expectedValue = this.BindData<int>("ColumnIndex");
            // Actual is passed first and expected second.
            return GenerateVerificationResult(actualValue, expectedValue);


        }
        
        public override void ToCode()
        {
            
            // Generates code that checks TreeListHeaderCell.ColumnIndex.
            ToCode(typeof(TreeListHeaderCell), "ColumnIndex");
        }

        #endregion Public Methods

        #endregion Methods


    }

    /// <summary>
    /// Verifies a header cell's SortOrder with is or is-not logic. Its DataContract sets no
    /// Namespace, so the serialized contract uses the default namespace taken from the CLR
    /// namespace.
    /// </summary>
    [Serializable]
    [DataContract(Name = "TreeListColumnSortOrderVerificationDescriptor")]
    public class TreeListColumnSortOrderVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        string name;
        TreeListColumnSortOrderType order;

        public TreeListColumnSortOrderVerificationDescriptor(Element headerCell, TreeListColumnSortOrderType order)
            : base("TreeListColumn", headerCell)
        {
            if (headerCell != null)
            {
                // The name comes from the first child's inner text, not from the whole cell's text
                // with &nbsp; replaced as in the other two descriptors.
                name = headerCell.ChildNodes[0].InnerText;
            }

            this.order = order;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(TreeListHeaderCell));
        }

        public TreeListColumnSortOrderVerificationDescriptor()
        {
        }

        [Category("Behavior")]
        [DataMember(Name = "ColumnName")]
        [PrimaryProperty]
        [Description("The column name. Used only for description.")]
        public string ColumnName
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                this.OnPropertyChanged("ColumnName");
            }
        }

        [DataMember(Name = "SortOrder")]
        [Description("The column sorted type.")]
        [SentenceParam("", IsExtractedValue = true)]
        [PrimaryProperty]
        [Category("Behavior")]
        public TreeListColumnSortOrderType SortOrder
        {
            get
            {
                return order;
            }
            set
            {
                order = value;
                this.OnPropertyChanged("SortOrder");
            }
        }

        /// <summary>
        /// Overridden to true here; the index and width descriptors do not override it.
        /// </summary>
        public override bool SupportsExtraction
        {
            get
            {
                return true;
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "column '" + ColumnName + "' sort order";
                }

                // None is described as "is not sorted" whatever IsOrIsNot holds.
                if (this.SortOrder == TreeListColumnSortOrderType.None)
                {
                    return "column '" + ColumnName + "' is not sorted.";
                }
                // Example: ColumnName "Price" with IsOrIsNot set to Is gives "column 'Price' sort
                // order is '<SortOrder>'.".
                return "column '" + ColumnName + "' sort order " + (IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not") + " '" + SortOrder.ToString() + "'.";
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "TreeListColumn: column '" + ColumnName + "' sort order verification failed";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {

            return new IQuickTask[] {
						new TreeListColumnSortOrderQuickTask()
				};
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            TreeListHeaderCell headerCell = this.ControlElement.As<TreeListHeaderCell>();
            // Stored as the enum value under "SortOrder", the key Verify reads back.
            dataStore.Add("SortOrder", headerCell.SortOrder);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {

            // Both sides become enum member names, so the comparison is by name; the expected
            // value is read from the property directly, not through BindData.
            string actualValue = dataStore.GetValue<TreeListColumnSortOrderType>("SortOrder").ToString();
            string expectedValue = SortOrder.ToString();
            return GenerateVerificationResult(actualValue, expectedValue);


        }

        public override void ToCode()
        {
            // Passes the enum type and the current SortOrder, so the generated code can name the
            // expected member.
            ToCode(typeof(TreeListHeaderCell), "SortOrder", typeof(TreeListColumnSortOrderType), SortOrder);
        }
    }

    /// <summary>
    /// Verifies a header cell's ColumnWidth in pixels with the same structure as the index
    /// descriptor.
    /// </summary>
    [Serializable]
    [DataContract(Name = "TreeListColumnWidthVerificationDescriptor",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class TreeListColumnWidthVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        #region Fields (2)

        int width;
        string name;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Creates an instance of this Descriptor type. It is usually created by the design
        /// time when the descriptor is initially created.
        /// </summary>
        public TreeListColumnWidthVerificationDescriptor(Element headerCell, int width)
            : base("TreeListColumn", headerCell)
        {

            if (headerCell != null)
            {

                // Example: inner text "Unit&nbsp;Price" is stored as "Unit Price"; a null
                // headerCell leaves the name null.
                name = headerCell.InnerText.Replace("&nbsp;", " ");

            }

            this.width = width;

            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(TreeListHeaderCell));
        }

        public TreeListColumnWidthVerificationDescriptor()
        {
        }

        #endregion Constructors

        #region Propterties (4)

        /// <summary>
        /// The column name. Used only for description.
        /// </summary>
        [ReadOnly(true)]
        [PrimaryProperty]
        [Category("Behavior")]
        [DataMember(Name = "ColumnName")]
        [Description("The column name. Used only for description.")]
        public string ColumnName
        {

            get
            {
                return name;
            }
            set
            {
                name = value;
                this.OnPropertyChanged("ColumnName");
            }
        }

        /// <summary>
        /// The column width.
        /// </summary>
        [Category("Behavior")]
        [DataDrivenAttribute]
        [DataMember(Name = "ColumnWidth")]
        [SentenceParam("", IsExtractedValue = true)]
        [Description("The column width.")]
        public int ColumnWidth
        {

            get
            {
                return width;
            }
            set
            {
                width = value;
                this.OnPropertyChanged("ColumnWidth");
            }
        }


        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "column width";
                }
                // Example: ColumnName "Name" and ColumnWidth 120 give "column 'Name' width
                // '<CompareType>' '120' px.".
                return "column '" + ColumnName + "' width '" + CompareType + "' '" + ColumnWidth + "' px.";
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "TreeListColumn: column width '" + CompareType + "' verification failed";
            }
        }

        #endregion Propterties

        #region Methods (6)

        #region Public Methods (6)

        public override IQuickTask[] GetQuickTasks()
        {

            return new IQuickTask[] {
                        new TreeListColumnWidthQuickTask()
				};
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            TreeListHeaderCell headerCell = this.ControlElement.As<TreeListHeaderCell>();
            // The key "ColumnWidth" must match the key read in Verify.
            dataStore.Add("ColumnWidth", headerCell.ColumnWidth);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {

            int actualValue = dataStore.GetValue<int>("ColumnWidth");
            // Bound through BindData under the property name, so a data-driven width can replace
            // the stored value.
            int expectedValue = this.BindData<int>("ColumnWidth");
            return GenerateVerificationResult(actualValue, expectedValue);


        }
        
        public override void ToCode()
        {
            
            // Generates code that checks TreeListHeaderCell.ColumnWidth.
            ToCode(typeof(TreeListHeaderCell), "ColumnWidth");
        }

        #endregion Public Methods

        #endregion Methods
    }
}
