/*
 * Verifies or extracts a Silverlight calendar's SelectedDate, storing the expected value as a
 * short date string in which "(no date selected)" stands for null. MangleValue turns a nullable
 * DateTime into that string and DemangleValue turns it back. The Value property, the sentence
 * hooks and the preview all go through this pair, so the base compares a DateTime? or null using
 * ObjectEqualityComparer. Initialize fills in defaults both after the parameterless constructor
 * and after deserialization, and a nested quick task reads the live calendar's date and builds an
 * equality check from it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using Attribute = System.Attribute;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.0")]
    [Sentence("Calendar", "selected date is {Value}", false)]
    public class CalendarSelectedDateVerificationDescriptor : PropertyVerificationDescriptor, IQuickTasks, ISentenceListPreview
    {
        #region constructors

        public CalendarSelectedDateVerificationDescriptor()
            : base()
        {
            // Initialize supplies defaults for whichever of property, comparer, comparison and
            // value are still null.
            Initialize();
        }

        /// <summary>
        /// The automation property is declared as DateTime?, so a calendar with nothing selected
        /// compares as null.
        /// </summary>
        public CalendarSelectedDateVerificationDescriptor(IFrameworkElement element, string comparison, DateTime? value)
         : base(element, new AutomationProperty("SelectedDate", typeof(DateTime?)), ObjectEqualityComparer.Instance, comparison, value)
        {

        }

        /// <summary>
        /// Deserialization skips constructors, so the same defaults are applied after loading.
        /// Members read from the stream are kept, because each default is set only when its member
        /// is null.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext sc)
        {
            Initialize();
        }

        void Initialize()
        {
            if (Property == null)
            {
                Property = new AutomationProperty("SelectedDate", typeof(DateTime?));
            }
            if (Comparer == null)
            {
                Comparer = ObjectEqualityComparer.Instance;
            }
            if (Comparison == null)
            {
                Comparison = ObjectEqualityComparer.Equal;
            }
            // A null stored value becomes the "(no date selected)" placeholder, so a fresh step
            // shows text instead of null.
            if (base.Value == null)
            {
                SetMangledValue("(no date selected)");
            }
        }
        #endregion

        public override string FriendlyDescription
        {
            get
            {
                // Extraction steps leave the value out. Verification steps add either "no date
                // selected" or "selected date = " followed by Value.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("{0} in {1}",
                        GetDescriptionPrefix(), PrimaryTarget.FindExpressionInfo.FriendlyName);
                }
                return string.Format("{0} {1} in {2}", GetDescriptionPrefix(), base.Value == null ? "no date selected" : "selected date = " + Value, PrimaryTarget.FindExpressionInfo.FriendlyName);
            }
        }

        [SentenceParam("date?", AutomationDescriptorType.Extraction, IsExtractedValue=true)]
        [DataMember(Name = "Value")]
        public string Value
        {
            get
            {
                return (string)GetMangledValue();
            }
            set
            {
                // Empty text, null and the placeholder all store the placeholder. Any other text
                // must parse as a date and is cut to its short date form, dropping any time part;
                // text that does not parse throws ArgumentException.
                if (string.IsNullOrEmpty(value) || "(no date selected)".Equals(value))
                {
                    SetMangledValue("(no date selected)");
                }
                else
                {
                    DateTime dt;
                    if (DateTime.TryParse(value, out dt))
                    {
                        SetMangledValue(dt.ToShortDateString());
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid format in '{0}'", value));
                    }
                }
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Inverse of DemangleValue: null becomes the placeholder, and anything else must be a
        /// DateTime, which is reduced to its short date string.
        /// </summary>
        protected override object MangleValue(object val)
        {
            if (val == null)
            {
                return "(no date selected)";
            }
            return ((DateTime)val).ToShortDateString();
        }

        protected override object DemangleValue(object val)
        {
            // Returns null for empty text or the placeholder; otherwise it calls DateTime.Parse,
            // which throws on text that is not a date.
            string s = val as string;
            if(string.IsNullOrEmpty(s) || "(no date selected)".Equals(s))
            {
                return null;
            }
            return DateTime.Parse(s);
        }

        public override void OnParameterChanged(ArtOfTest.Common.Design.Extensibility.SentenceParam param, Sentence context)
        {
            if (param.Property.Name == "Value")
            {
                try
                {
                    // When the typed text parses but differs from its short date form, the
                    // sentence value is rewritten to that form. Text that does not parse throws
                    // inside DemangleValue, the empty catch swallows it, and the parameter is left
                    // unchanged.
                    if (DemangleValue(param.Value) != null)
                    {
                        if (!((DateTime)DemangleValue(param.Value)).ToShortDateString().Equals(param.Value))
                        {
                            context.Params["Value"].Value = ((DateTime)DemangleValue(param.Value)).ToShortDateString();
                        }
                    }
                }
                catch { }
            }
        }

        public override void OnSentenceLoad(Sentence context)
        {
            // Runs only when the sentence is attached to a live element and the user has not set
            // Value. It then seeds Value with the calendar's current date, or with the
            // placeholder.
            if (context.HasLiveDescriptor && !context.Params["Value"].IsSet)
            {
                ICalendar cal = ((IFrameworkElement)context.Descriptor.Targets[context.Descriptor.PrimaryTargetKey]).CastAs<ICalendar>();
                context.Params["Value"].Value = MangleValue(cal.SelectedDate);
            }
        }

        public void GeneratePreviewValuesForTarget(DescriptorValueStoreCollection valuesCollection)
        {
            // The preview uses the same mangled form as Value, so it matches what the sentence
            // shows.
            ICalendar cal = ((IFrameworkElement)Targets[PrimaryTargetKey]).CastAs<ICalendar>();
            valuesCollection.AddPairs(
                "Value", MangleValue(cal.SelectedDate)
            );
        }

        /// <summary>
        /// Initialize must run before GetTask or GetDisplayText, because both use the element and
        /// date it captures.
        /// </summary>
        public class SelectedDateQuickTask : IQuickTask
        {
            ICalendar _element;
            DateTime? _selectedDate;

            public QuickTaskRole Role
            {
                get
                {
                    // Combines both flags, so the task can be offered as a verification and as an
                    // extraction.
                    return QuickTaskRole.Verification | QuickTaskRole.Extraction;
                }
            }

            public bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
            {
                _element = ((IFrameworkElement)currentElement).CastAs<ICalendar>();
                _selectedDate = _element.SelectedDate;
                return true;
            }

            public AutomationDescriptor GetTask()
            {
                // Builds an Equal check whose expected value is the date captured in Initialize,
                // not a date read at this call.
                return new CalendarSelectedDateVerificationDescriptor((IFrameworkElement)_element, ObjectEqualityComparer.Equal, _selectedDate);
            }

            public string GetDisplayText()
            {
                if (_selectedDate.HasValue)
                {
                    return "selected date is " + _selectedDate.Value.ToShortDateString();
                }
                return "no date is selected";
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SelectedDateQuickTask() };
        }

      #endregion
   }
}
