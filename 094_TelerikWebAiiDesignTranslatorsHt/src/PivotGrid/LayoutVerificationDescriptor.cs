/*
 * Checks a pivot grid's layout against an expected PivotGridLayout value in an is or is-not step.
 * ExtractData stores the live layout as a string under "Layout". Verify converts the bound
 * expected enum to a string as well, so the comparison runs on enum names rather than enum values.
 * Both constructors register RadPivotGrid under the ControlName the base provides.
 */
#region Using&Attributes

using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

#endregion
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    [DataContract(Name = "LayoutVerificationDescriptor")]
    [Serializable]
    public class LayoutVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Private variables

        /// <summary>
        /// Expected layout; the recording constructor sets it, and the parameterless one leaves it
        /// at the enum default.
        /// </summary>
        private PivotGridLayout _layout;

        #endregion

        #region Constructors

        public LayoutVerificationDescriptor(Element pivotGrid, PivotGridLayout layout)
          : base(pivotGrid)
        {
            // A step recorded from a live grid starts as an "is" check against that grid's layout;
            // the parameterless constructor does not set IsOrIsNot.
            IsOrIsNot = SimpleBooleanLogic.Is;
            this._layout = layout;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadPivotGrid));
        }

        public LayoutVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadPivotGrid));
        }

        #endregion

        #region Public Properties

        [Category("Behavior")]
        [DataMember]
        [Description("The layout of the RadPivotGrid.")]
        public PivotGridLayout Layout
        {
            get { return _layout; }
            set
            {
                this._layout = value;
                OnPropertyChanged("Layout");
            }
        }
        #endregion

        #region Overrides

        #region Overrides
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "PivotGrid layout value.";
                else
                    return string.Format("PivotGrid layout {0} '{1}'.", IsOrIsNot, Layout);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadPivotGrid: PivotGrid layout verification failed!");
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new LayoutQuickTask() };
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadPivotGrid radPivotGrid = this.ControlElement.As<RadPivotGrid>();
            // The value is stored as a string rather than the enum, so Verify must read it with
            // GetValue<string>.
            dataStore.Add("Layout", radPivotGrid.Layout.ToString());
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string extractedLayout = dataStore.GetValue<string>("Layout");
            // BindData returns the enum; calling ToString puts it in the same name form that
            // ExtractData stored, so both strings can be compared.
            string layout = this.BindData<PivotGridLayout>("Layout").ToString();

            return this.GenerateVerificationResult(extractedLayout, layout);
        }

        public override void ToCode()
        {
            // Code generation uses the Layout property value, not a bound value, together with its
            // enum type.
            ToCode(typeof(RadPivotGrid), "Layout", typeof(PivotGridLayout), Layout);
        }

        #endregion

        #endregion
    }
}
