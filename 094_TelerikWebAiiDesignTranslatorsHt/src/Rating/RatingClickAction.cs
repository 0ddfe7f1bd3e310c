namespace Telerik.WebAii.Design.Translators.Html.Rating
{
    using System;
    using System.Reflection;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// Recorded click step for a rating item. The parameterless constructor is kept for
    /// deserialization and does not register the RadRating target type, so that registration must
    /// come from the stored data.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "RatingClickAction")]
    public class RatingClickAction : RadControlAction
    {
        /// <summary>
        /// One-based position of the item to click, as produced by the translator.
        /// </summary>
        private int itemNumber;

        /// <summary>
        /// Called by the translator to create new instance of the action
        /// </summary>        
        public RatingClickAction(Element rating, int itemNumber)
            : base(rating)
        {
            this.itemNumber = itemNumber;
            // Registers the RadRating wrapper under the control name so the step resolves its
            // element as a RadRating on replay.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRating));
        }

        /// <summary>
        /// Should only be used for deserializing
        /// </summary>
        public RatingClickAction()
            : base()
        {
        }

        /// <summary>
        /// Item number to select
        /// </summary>        
        [ArtOfTest.Common.Design.Extensibility.DataDriven]
        [System.Runtime.Serialization.DataMember(Name = "ItemNumber")]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("The item to select.")]
        public int ItemNumber
        {
            get { return this.itemNumber; }
            set
            {
                this.itemNumber = value;
                this.OnPropertyChanged("ItemNumber");
            }
        }

        protected override string Description
        {
            get { return string.Format("selecting item number '{0}'", this.ItemNumber); }
        }

        /// <summary>
        /// Replays the recorded click by selecting the stored item number on the live control. It
        /// does not read the data-bound ItemNumber.
        /// </summary>
        public override void Execute(Browser browser)
        {
            RadRating rating = this.ControlElement.As<RadRating>();
            rating.RatingSelectItemByNumber(this.itemNumber); 
        }

        public override void ToCode()
        {
            // The base call writes the control lookup before the property assignment below uses
            // it.
            base.ToCode();

            Type controlType = typeof(RadRating);
            PropertyInfo pi = controlType.GetProperty("SelectedValue");

            // The generated code sets SelectedValue from ItemNumber (or the data column bound to it)
            // instead of emitting a click.
            base.SetProperty(ControlName, controlType, base.BindDataCode("ItemNumber", pi));
        }
    }
}
