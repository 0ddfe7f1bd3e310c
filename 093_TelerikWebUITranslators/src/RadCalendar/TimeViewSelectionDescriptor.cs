/*
 * Records and replays a time selection on a RadTimeView control. The chosen time and a culture
 * name are stored in data-contract members. Execute wraps the target element as
 * RadTimeViewHtmlControl and calls SelectTime with both values. ToCode emits a SelectTime call on
 * the same control type.
 */
using System;
using System.CodeDom;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

using Telerik.Web.UI.Translators.Common;
using Telerik.Web.UI.Translators;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    [Serializable]
    [DataContract(Name = "TimeViewSelectionDescriptor")]
    public class TimeViewSelectionDescriptor : RadControlAction
    {
        private DateTime selectedTime;
        private string currentCulture;

        /// <summary>
        /// Adds ControlName to TargetsCustomControlTypes, mapped to RadTimeViewHtmlControl. The
        /// culture string is stored exactly as given.
        /// </summary>
        public TimeViewSelectionDescriptor(Element currentTimeView, DateTime time, string currentCulture) :
            base(currentTimeView)
        {
            this.selectedTime = time;
            this.currentCulture = currentCulture;
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadTimeViewHtmlControl));
        }

        /// <summary>
        /// IMPORTANT: This constructor is here for serialization and should not be used to create 
        /// an instance of this class in your code. This constructor is required by the
        /// design-time for serializing the descriptor.
        /// </summary>
        public TimeViewSelectionDescriptor()
        {
        }

        #region Properties

        /// <summary>
        /// Serialized and marked DataDriven. The setter raises OnPropertyChanged with the property
        /// name.
        /// </summary>
        [System.ComponentModel.Description("The TimeView selected time.")]
        [System.ComponentModel.Category("Behavior")]
        [DataMember()]
        [DataDriven()]
        public DateTime SelectedTime
        {
            get
            {
                return this.selectedTime;
            }
            set
            {
                this.selectedTime = value;
                OnPropertyChanged("SelectedTime");
            }
        }

        /// <summary>
        /// Serialized but, unlike SelectedTime, not marked DataDriven.
        /// </summary>
        [System.ComponentModel.Description("The TimeView culture.")]
        [System.ComponentModel.Category("Behavior")]
        [DataMember()]
        public string CurrentCulture
        {
            get
            {
                return this.currentCulture;
            }
            set
            {
                this.currentCulture = value;
                OnPropertyChanged("CurrentCulture");
            }
        }

        /// <summary>
        /// Formats with the current UI culture, not with CurrentCulture. Under an en-US UI culture,
        /// 14:30 shows as "TimeView select time '2:30 PM'".
        /// </summary>
        protected override string Description
        {
            get { return string.Format("TimeView select time '{0}'", SelectedTime.ToString("h:mm tt",
                    System.Globalization.CultureInfo.CurrentUICulture)); }
        }

        #endregion

        #region Execution

        /// <summary>
        /// The control is resolved from ControlElement at replay time, and the stored culture
        /// string is passed to SelectTime unchanged.
        /// </summary>
        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            RadTimeViewHtmlControl currentTimeView =
                this.ControlElement.As<RadTimeViewHtmlControl>();

            currentTimeView.SelectTime(this.SelectedTime, this.CurrentCulture);
        }

        /// <summary>
        /// The generated SelectTime call carries SelectedTime only. CurrentCulture is not part of
        /// the emitted code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            InvokeMethod(ControlName, typeof(RadTimeViewHtmlControl), true, "SelectTime", SelectedTime);
        }

        #endregion
    }
}
