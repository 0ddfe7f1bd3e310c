using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    /// <summary>
    /// This action is used to call the RadPivotField's ShowFilter() method.
    /// </summary>
    [global::System.Serializable]
    [DataContract(Name = "PivotGridFieldShowFilterAction")]
    public class PivotGridFieldShowFilterAction : RadControlAction
    {
        #region Fields
        private string fieldName;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PivotGridFieldShowFilterAction"/> class.
        /// </summary>
        /// <param name="field">The row name.</param>
        /// <param name="fieldName">Name of the field.</param>
        public PivotGridFieldShowFilterAction(Element field, string fieldName)
            : base("RadPivotField", field)
        {
            // A null name leaves the field unset; Description then shows an empty string instead.
            if (fieldName != null)
            {
                this.fieldName = fieldName;
            }

            // Add custom controls if any.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(PivotGridField));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotGridFieldShowFilterAction"/> class.
        /// </summary>
        public PivotGridFieldShowFilterAction()
        { }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the name of the FieldName.
        /// </summary>
        [ReadOnly(true)]
        [Description("The name of the field that is to be sorted. The value is used only for description.")]
        [Category("Behavior")]
        [DataMember]
        public string FieldName
        {
            get
            {
                return this.fieldName;
            }

            set
            {
                this.fieldName = value;
                this.OnPropertyChanged("FieldName");
            }
        }
        #endregion

        #region Override Members

        /// <summary>
        /// Gets the description for this action.
        /// </summary>
        /// <value></value>
        protected override string Description
        {
            get
            {
                return string.Format("show filter for field '{0}'.", this.FieldName != null ? this.FieldName.ToString() : string.Empty);
            }
        }

        /// <summary>
        /// Call the RadPivotField's ShowFilter() method.
        /// </summary>
        /// <param name="browser">The browser.</param>
        public override void Execute(Browser browser)
        {
            var field = this.ControlElement.As<PivotGridField>();
            // The filter opens through the field control's own method, not through a mouse click,
            // so the recorded name plays no part in running it.
            field.ShowFilter();
        }

        /// <summary>
        /// Creates the ToCode expression for this action.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // The emitted code calls the same ShowFilter method that Execute uses, so replaying
            // the generated test matches the recorded behaviour.
            this.InvokeMethod(this.ControlName, typeof(PivotGridField), true, "ShowFilter");
        }
        #endregion
    }
}
