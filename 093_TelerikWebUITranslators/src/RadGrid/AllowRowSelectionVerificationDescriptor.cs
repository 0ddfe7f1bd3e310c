/*
 * Describes a saved check that a grid does or does not allow single-row or multi-row selection.
 * The constructors record which selection kind is checked and turn the recorded boolean into an
 * Is/IsNot operator, and they map ControlName to the grid wrapper type. At replay, Verify reads
 * the matching flag from the live grid and throws a VerificationException on mismatch. ToCode
 * emits the same check as code, using the same failure message.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Grid alloweable selection state verification.
    /// </summary>
    [Serializable]
    [DataContract(Name="AllowRowSelectionVerificationDescriptor")]
    [RuleEditor("Grid Selection", typeof(AllowRowSelectionStateVerificationRuleEditor))]
    public class AllowRowSelectionVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Members & Constructors

        /// <summary>
        /// Chooses which grid flag is checked. Multi means AllowMultiRowSelection and any other
        /// value means AllowRowSelection; Verify, ToCode and Description all use this same rule.
        /// </summary>
        private SelectionType multipleOrSingleSelection;

        /// <summary>
        /// Parameterized constructor.
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="multipleOrSingleSelection"></param>
        /// <param name="value"></param>
        public AllowRowSelectionVerificationDescriptor(Element grid, SelectionType multipleOrSingleSelection, bool value) : base(grid)
        {
            this.multipleOrSingleSelection = multipleOrSingleSelection;
            // The recorded boolean becomes the operator. For example, value false gives IsNot, so
            // Verify will then expect the chosen grid flag to be false.
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridHtmlControl));
        }

        /// <summary>
        /// Serialization/Deserialization parameterless constructor.
        /// </summary>
        public AllowRowSelectionVerificationDescriptor()
        {            
            // The deserialization path registers the same control-type mapping as the recording
            // constructor, so descriptors made either way target the grid wrapper.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridHtmlControl));
        }

        #endregion

        #region Properties
        
        /// <summary>
        /// Action's allowable selection type.
        /// </summary>
        [Description("Multi or single row selection.")]
        [Category("Behavior")]
        [DataMember()]
        public SelectionType MultipleOrSingleSelection
        {
            get { return multipleOrSingleSelection; }

            set
            {
                multipleOrSingleSelection = value;
                OnPropertyChanged("MultipleOrSingleSelection");
            }
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Description text format.
        /// </summary>
        protected override string Description
        {
            get {
                // Example: Multi with Is gives "multi-row selection is allowed."; any other
                // selection value with IsNot gives "row selection is not allowed."
                string multi = (multipleOrSingleSelection == SelectionType.Multi)? "multi-" :
                    string.Empty;
                return string.Format( "{0}row selection {1} allowed.", multi, IsOrIsNot == SimpleBooleanLogic.Is? 
                    "is" : "is not");
            }
        }

        /// <summary>
        /// Quick task getter.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AllowRowSelectionQuickTask(), new AllowMultiRowSelectionQuickTask() };
        }

        /// <summary>
        /// Verification.
        /// </summary>
        /// <param name="targetBrowser"></param>
        public override void Verify(Browser targetBrowser)
        {
            RadGridHtmlControl grid = ControlElement.As<RadGridHtmlControl>();
            
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            // The expected value depends only on the operator and is compared with the chosen live
            // flag. For example, IsNot with Multi passes only when AllowMultiRowSelection is
            // false.
            bool actual = multipleOrSingleSelection == SelectionType.Multi ?
                grid.AllowMultiRowSelection : grid.AllowRowSelection;

            if (expected != actual)
            {
                // The selection kind is written into the message by its enum name. ToCode builds
                // the same text, so recorded and coded failures read alike.
                string message = String.Format("RadGrid: {0} row selection allowed verification failed", multipleOrSingleSelection);
                throw new VerificationException(targetBrowser, this, message, expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// Write the code representation of the descriptor.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            // Picks the property that the generated code reads, following the same branch as
            // Verify so both check the same flag.
            string prop = multipleOrSingleSelection == SelectionType.Multi ?
                "AllowMultiRowSelection" : "AllowRowSelection";
            string failed = String.Format("RadGrid: {0} row selection allowed verification failed", multipleOrSingleSelection);

            // The last argument is the expected boolean, which is true for Is, rather than the
            // operator itself.
            ToCode(failed, typeof (RadGridHtmlControl), prop, IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #endregion
    }
}
