using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;

namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
    #region Row

    /// <summary>
    /// You may use this descriptor to verify the states of a row.
    /// </summary>   
    [DataContract(Name = "GridViewRowIsOrIsNotVerification")]
    [global::System.Serializable]
    public class RowIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        #region Member Variables

        /// <summary>
        /// Row index captured when the step was recorded. It is shown in the step description only
        /// and is not used to find the row when the check runs.
        /// </summary>
        private int index;

        #endregion

        #region Ctor

        /// <summary>
        /// Default Constructor. Internal use only!
        /// </summary>
        public RowIsOrIsNotVerification()
            : base("gridviewrow", typeof(IGridViewRow))
        {
        }

        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// <param name="element">The Rad Grid View Row element being considered</param>
        /// <param name="value">The boolean value indicating the state of the element</param>
        /// <param name="propertyName">The property being considered by this descriptor</param>
        /// <param name="rowIndex">The row index of the given element</param>
        /// <param name="stateDescription">Contains the current state description</param>
        public RowIsOrIsNotVerification(FrameworkElement element, object value,
            string propertyName, int rowIndex, string stateDescription)
            : base("gridviewrow", element, value, typeof(IGridViewRow), propertyName, stateDescription)
        {
            // Stored separately from the base state because the base constructor has no row index
            // parameter. ControlDescription reads it from here.
            index = rowIndex;
        }

        #endregion

        #region ControlProperties

        /// <summary>
        /// The Row Index to be considered. 
        /// </summary>
        [DataMember]
        public int RowIndex
        {
            // Exposed as a DataMember so the recorded row index survives serialization. The
            // private field itself carries no DataMember attribute.
            get { return index; }
            set { index = value; }
        }

        #endregion

        #region ControlDescription

        /// <summary>
        /// Description of this control, to be used by the macro editor.
        /// </summary>
        public override string ControlDescription
        {
            // Wraps the row index in single quotes. For example, row 3 is shown as '3' in the
            // macro editor.
            get
            {
                string result;
                result = string.Format("'{0}'", RowIndex);

                return result;
            }
        } // ControlDescription

        #endregion ControlDescription

        #region IQuickTasks Members

        /// <summary>
        /// Gets the tasks this control supports
        /// </summary>
        /// <returns>Array of quick tasks this control supports</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // Each call returns a new array of new task instances. The three tasks match the three
            // states handled by GetValueByProperty.
            return new IQuickTask[]
			{
				new RowIsSelectedQuickTask(),
				new RowIsExpandedQuickTask(),
				new RowIsCurrentQuickTask()
			};
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // Maps the word shown in the sentence to the property name that GetValueByProperty
            // switches on. The two sides must stay in step: a key whose value has no matching case
            // throws when the check runs.
            this.DescriptionPropertyReference["selected"] = "IsSelected";
            this.DescriptionPropertyReference["expanded"] = "IsExpanded";
            this.DescriptionPropertyReference["current"] = "IsCurrent";
        } // InitializeDescriptionPropertyReference


        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default sentence reads "selected". The IsOrIsNot entry must be one of the
            // property names handled below, or it will throw.
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "selected";
            this.DefaultSentenceLoadParameters["IsOrIsNot"] = "IsSelected";
        } // InitializeDefaultSentenceLoadParameters

        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // CastAs is called on every check, so the current live state is read rather than the
            // value captured when recording.
            IGridViewRow gridViewRow = ControlElement.CastAs<IGridViewRow>();

            // Property names are matched with exact, case-sensitive string comparison.
            switch (name)
            {
                case "IsSelected":
                    return gridViewRow.IsSelected;
                case "IsCurrent":
                    return gridViewRow.IsCurrent;
                case "IsExpanded":
                    return gridViewRow.IsExpanded;
            }

            // Any name that is not mapped, including null, ends here rather than returning a
            // default value.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        } // GetValueByProperty

        #endregion
    }

    /// <summary>
    /// You may use this descriptor for verifying integer properties of an RadGridView element's row.
    /// </summary>
    [DataContract(Name = "RadGridViewRowIndexVerification")]
    [Sentence("Count Verification", "{PropertyDescription}{Comparison}{Value}")]
    [global::System.Serializable]
    public class RowIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// Default constructor. Please avoid using this. For internal use only!
        /// </summary>
        public RowIntegerPropertyVerification()
            : base("gridviewrow", typeof(IGridViewRow))
        {
        }


        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="element">The Rad Grid View Row element being considered.</param>
        /// <param name="value">The integer value of the element property.</param>
        /// <param name="propertyName">The name of the property being evaluated.</param>
        /// <param name="propertyDescription">The description of the property being evaluated.</param>
        public RowIntegerPropertyVerification(FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("gridviewrow", element, value, typeof(IGridViewRow), propertyName, propertyDescription)
        {
        }

        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Gets the tasks this control supports
        /// </summary>
        /// <returns>Array of quick tasks this control supports</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // These two tasks supply the "Index" and "Cells.Count" names that GetValueByProperty
            // expects.
            return new IQuickTask[] 
			{ 
                new RowIndexQuickTask(),
				new CellCountQuickTask() 
			};
        } // GetQuickTasks

        #endregion

        #region Overrides

        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // "Cells.Count" is a single switch key, not a path that gets evaluated. Keep it
            // spelled exactly as it appears in the case label.
            this.DescriptionPropertyReference["row index"] = "Index";
            this.DescriptionPropertyReference["cell count"] = "Cells.Count";
        } // InitializeDescriptionPropertyReference


        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // This type has no IsOrIsNot default because it compares integers rather than checking
            // a boolean state.
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "row index";
        } // InitializeDefaultSentenceLoadParameters

        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // Values are read live from the row each time the check is evaluated.
            IGridViewRow gridViewRow = ControlElement.CastAs<IGridViewRow>();

            switch (name)
            {
                case "Index":
                    return gridViewRow.Index;
                case "Cells.Count":
                    return gridViewRow.Cells.Count;
            }

            // Reached for any property name that is not handled above.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        } // GetValueByProperty

        #endregion
    }
    # endregion

    #region Group Panel

    /// <summary>
    /// You may use this descriptor for verifying string properties of an RadGridView element.
    /// </summary>
    [Sentence("Group Panel Cell Text", "{PropertyDescription}{Comparison}{Value}")]
    [DataContract(Name = "GroupPanelTextVerification")]
    [global::System.Serializable]
    public class GroupPanelStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {

        #region Constructors

        /// <summary>
        /// Default constructor. Please avoid using this. For internal use only!
        /// </summary>
        public GroupPanelStringPropertyVerification()
            : base("gridviewgrouppanel", typeof(IGridViewGroupPanel))
        {
        }


        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="element">The Rad Grid View Group Panel element being considered.</param>
        /// <param name="value">The string value of the element property.</param>
        /// <param name="propertyName">The name of the property being evaluated.</param>
        /// <param name="propertyDescription">The description of the property being evaluated.</param>
        public GroupPanelStringPropertyVerification(FrameworkElement element,
            object value, string propertyName, string propertyDescription)
            : base("gridviewgrouppanel", element, value, typeof(IGridViewGroupPanel),
            propertyName, propertyDescription)
        {
        }

        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Gets the tasks this control supports
        /// </summary>
        /// <returns>Array of quick tasks this control supports</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // The group panel offers only a text check.
            return new IQuickTask[] { new GroupPanelTextQuickTask() };
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // "Text" is the only property handled, so this is the only mapping.
            this.DescriptionPropertyReference["text"] = "Text";
        } // InitializeDescriptionPropertyReference


        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "text";
        } // InitializeDefaultSentenceLoadParameters

        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // The text is re-read on every verification, so the comparison always uses the current
            // panel text.
            IGridViewGroupPanel groupPanel = ControlElement.CastAs<IGridViewGroupPanel>();

            switch (name)
            {
                case "Text":
                    return groupPanel.Text;
            }

            // Any name other than "Text" throws.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        } // GetValueByProperty

        #endregion
    }

    #endregion

    #region RadGridView

    /// <summary>
    /// You may use this descriptor to verify the states of the RadGridView element.
    /// </summary>
    [Sentence("GridView State", "{IsOrIsNot}{PropertyDescription}")]
    [DataContract(Name = "GridViewIsOrIsNotPropertyVerification")]
    [global::System.Serializable]
    public class GridViewIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        #region Ctor

        /// <summary>
        /// Default Constructor. Internal use only!
        /// </summary>
        public GridViewIsOrIsNotVerification()
            : base("radgridview", typeof(IRadGridView))
        {
        }

        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// <param name="element">The Rad Grid View element being considered.</param>
        /// <param name="value">The boolean value indicating the state of the element.</param>
        /// <param name="propertyName">The property being considered by this descriptor.</param>
        /// <param name="stateDescription">Contains the current state description.</param>
        public GridViewIsOrIsNotVerification(FrameworkElement element, object value,
            string propertyName, string stateDescription)
            : base("radgridview", element, value, typeof(IRadGridView), propertyName, stateDescription)
        {
        }

        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Gets the tasks this control supports
        /// </summary>
        /// <returns>Array of quick tasks this control supports</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // The grid itself offers only the enabled-state quick task.
            return new IQuickTask[] { new GridViewIsEnabledQuickTask() };
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // "enabled" must map to the exact case label "IsEnabled" used in GetValueByProperty.
            this.DescriptionPropertyReference["enabled"] = "IsEnabled";
        } // InitializeDescriptionPropertyReference

        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "enabled";
            // Defaults the sentence to checking IsEnabled.
            this.DefaultSentenceLoadParameters["IsOrIsNot"] = "IsEnabled";
        } // InitializeDefaultSentenceLoadParameters

        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // The grid state is read live when the check runs, not taken from recording time.
            IRadGridView gridView = ControlElement.CastAs<IRadGridView>();

            switch (name)
            {
                case "IsEnabled":
                    return gridView.IsEnabled;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        } // GetValueByProperty

        #endregion
    }

    /// <summary>
    /// You may use this descriptor for verifying integer properties of an RadGridView element.
    /// </summary>
    [DataContract(Name = "GridViewIntegerPropertyVerification")]
    [Sentence("Count Verification", "{PropertyDescription}{Comparison}{Value}")]
    [global::System.Serializable]
    public class GridViewIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {

        #region Constructors

        /// <summary>
        /// Default constructor. Please avoid using this. For internal use only!
        /// </summary>
        public GridViewIntegerPropertyVerification()
            : base("radgridview", typeof(IRadGridView))
        {
        }


        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="element">The RadGridView element being considered.</param>
        /// <param name="value">The integer value of the element property.</param>
        /// <param name="propertyName">The name of the property being evaluated.</param>
        /// <param name="propertyDescription">The description of the property being evaluated.</param>
        public GridViewIntegerPropertyVerification(FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("radgridview", element, value, typeof(IRadGridView), propertyName, propertyDescription)
        {
        }

        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Gets the tasks this control supports
        /// </summary>
        /// <returns>Array of quick tasks this control supports</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // These supply "Rows.Count" and "GroupRows.Count". GroupRowCountQuickTask has to exist
            // elsewhere for this to compile.
            return new IQuickTask[] 
			{ 
				new RowCountQuickTask(),
				new GroupRowCountQuickTask() 
			};
        } // GetQuickTasks

        #endregion

        #region Overrides

        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // The keys are single switch strings and must match the case labels below exactly.
            this.DescriptionPropertyReference["row count"] = "Rows.Count";
            this.DescriptionPropertyReference["group row count"] = "GroupRows.Count";
        } // InitializeDescriptionPropertyReference


        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default sentence is the row count.
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "row count";
        } // InitializeDefaultSentenceLoadParameters

        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // Both counts are read live from the grid's collections.
            IRadGridView gridView = ControlElement.CastAs<IRadGridView>();

            switch (name)
            {
                case "Rows.Count":
                    return gridView.Rows.Count;
                case "GroupRows.Count":
                    return gridView.GroupRows.Count;
            }

            // Any unmapped property name throws.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        } // GetValueByProperty

        #endregion
    }
    #endregion
}
