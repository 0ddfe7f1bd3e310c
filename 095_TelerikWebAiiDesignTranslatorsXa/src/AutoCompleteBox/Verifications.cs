/*
 * Defines two verifications for the autocomplete box: a numeric check of its items count and a
 * state check of whether its popup is open. Each one maps the sentence word to a property name
 * through DescriptionPropertyReference ("items count" to "ItemsCount", "opened" to
 * "IsPopUpOpened"). GetValueByProperty then reads that property live from the control element.
 * Each verification offers one quick task, which builds a verification for the same control. A
 * property name other than the one handled makes GetValueByProperty throw
 * InvalidOperationException.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.AutoCompleteBox
{
    #region ' AutoCompleteBoxIntegerPropertyVerification '

    /// <summary>
    /// Saved data is matched by the contract name "RadAutoCompleteBoxPropertyVerification", not by
    /// the class name, so that string must stay stable.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadAutoCompleteBoxPropertyVerification")]
    [Sentence("AutoCompleteBox Number", "{PropertyDescription}{Comparison}{Value}")]
    public class AutoCompleteBoxIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region [Constructor/Initializers]
        /// <summary>
        /// Binds only the tag and control type; the element, expected value and property come later
        /// from setters or sentence loading.
        /// </summary>
        public AutoCompleteBoxIntegerPropertyVerification()
            : base(
                "radautocompletebox", typeof(IRadAutoCompleteBox))
        { }

        /// <summary>
        /// Tag "radautocompletebox" matches the box translator's locator, so the verification
        /// targets the same element the recorder found.
        /// </summary>
        public AutoCompleteBoxIntegerPropertyVerification(FrameworkElement element, object value,
                                                 string propertyName, string propertyDescription)
            : base("radautocompletebox", element, value, typeof(IRadAutoCompleteBox), propertyName, propertyDescription)
        {
        }
        #endregion

        #region [IQuickTasks Members]

        public IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = new IQuickTask[1];
            // The single quick task comes from the Input.AutoCompleteBox namespace, so it is
            // written fully qualified.
            tasks[0] = new Telerik.WebAii.Design.Translators.Xaml.Input.AutoCompleteBox.ItemsCountQuickTask();

            return tasks;
        }
        #endregion

        #region [Live Sentences']

        protected override void InitializeDescriptionPropertyReference()
        {
            // Sentence text "items count" resolves to "ItemsCount", the only name
            // GetValueByProperty handles.
            DescriptionPropertyReference["items count"] = "ItemsCount";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // A new sentence starts on "items count", the only property this verification
            // supports.
            DefaultSentenceLoadParameters["PropertyDescription"] = "items count";
        }
        #endregion

        protected override object GetValueByProperty(string name)
        {
            IRadAutoCompleteBox autoCompleteBox = this.ControlElement.CastAs<IRadAutoCompleteBox>();
            switch (name)
            {
                case "ItemsCount":
                    // Returns the current count boxed as object, read at the moment of the check.
                    return autoCompleteBox.ItemsCount;
            }

            // Reached for any name other than "ItemsCount", including null, since a null string
            // matches no case.
            throw new InvalidOperationException(
                "Unhandled property verification scenario! Property: [" + name + "].");
        }
    }
    #endregion

    #region ' AutoCompleteBoxIsOrIsNotVerification '

    [Serializable]
    [DataContract(Name = "AutoCompleteBoxIsOrIsNotVerification")]
    [Sentence("Item State", "item{ControlDescription}{IsOrIsNot}{PropertyDescription}")]
    public class AutoCompleteBoxIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        #region [Constructor/Initializers]
        public AutoCompleteBoxIsOrIsNotVerification()
            : base("radautocompletebox", typeof(IRadAutoCompleteBox))
        { }

        public AutoCompleteBoxIsOrIsNotVerification(FrameworkElement element, object value,
                                            string propertyName, string descriptionStart,
                                            string stateDescription)
            : base("radautocompletebox", element, value, typeof(IRadAutoCompleteBox), propertyName, descriptionStart, stateDescription)
        {
        }
        #endregion

        #region [IQuickTasks Members]
        public IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = new IQuickTask[1];
            // One quick task is offered, for the popup-opened state.
            tasks[0] = new AutoCompleteBoxIsPopUpUpOpenedQuickTask();

            return tasks;
        }
        #endregion

        #region [Live Sentence]

        public override void OnSentenceLoad(Sentence context)
        {
            // The base runs first, and ControlDescription is filled here only if it is still unset
            // after that.
            base.OnSentenceLoad(context);

            // Only done with a live descriptor, because the description reads Text from the
            // control element.
            if (context.HasLiveDescriptor)
            {
                if (!context.Params["ControlDescription"].IsSet)
                {
                    // Text "abc" gives "'abc's Popup'".
                    string controlDescription = string.Format("'{0}'s Popup'" , this.ControlElement.CastAs<IRadAutoCompleteBox>().Text);

                    context.Params["ControlDescription"].Value = controlDescription;
                    // Written to both the sentence parameter and the descriptor property, so the
                    // shown sentence and the stored description agree.
                    ControlDescription = controlDescription;
                }
            }
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Defaults select the IsPopUpOpened state with "opened" as its wording, the only pair
            // this class handles.
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsPopUpOpened";
            DefaultSentenceLoadParameters["PropertyDescription"] = "opened";
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // The sentence maps "opened" to "IsPopUpOpened", the name GetValueByProperty reads.
            DescriptionPropertyReference["opened"] = "IsPopUpOpened";
        }
        #endregion

        protected override object GetValueByProperty(string name)
        {
            IRadAutoCompleteBox autoCompleteBox = this.ControlElement.CastAs<IRadAutoCompleteBox>();
            switch (name)
            {
                case "IsPopUpOpened":
                    // Returns the current popup state as a boxed bool for the base to compare.
                    return autoCompleteBox.IsPopUpOpened;
            }

            // Any name other than "IsPopUpOpened" ends here.
            throw new InvalidOperationException(
                "Unhandled property verification scenario! Property: [" + name + "].");
        }
    }
    #endregion
}
