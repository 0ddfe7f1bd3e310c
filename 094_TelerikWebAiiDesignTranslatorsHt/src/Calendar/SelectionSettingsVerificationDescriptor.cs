/*
 * Verifies whether one of four RadCalendar selection settings is enabled: column headers as
 * selectors, row headers as selectors, multi-select or the view selector. The SelectionType value
 * picks the setting, and every member maps it to the same calendar property. ExtractData reads
 * that flag from the live calendar into the value store under the key "SelectionType". Verify then
 * compares the flag with the expected state held in IsOrIsNot, so extraction has to run first.
 * ToCode emits code against the same property. OnParameterChanged presets IsOrIsNot from the live
 * calendar when the setting is changed in the sentence editor.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    /// <summary>
    /// Represents the automation action that verifies enabled selection column setting..
    /// </summary>
    [Serializable()]
    [DataContract( Name = "SelectionSettingsVerificationDescriptor",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar" )]
    [Sentence( "Enabled selection settings", "{SelectionType} selection {IsOrIsNot} enabled" )]
    public class SelectionSettingsVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fields (1) 

        /// <summary>
        /// Backing field for SelectionType; it decides which calendar flag the description, failure
        /// message, extraction, code generation and parameter handling work with.
        /// </summary>
        private SelectionType type;

        #endregion Fields 

        #region Constructors (2) 

        /// <summary>
        /// Creates new instance of the action.
        /// </summary>
        public SelectionSettingsVerificationDescriptor( Element radCalendar, SelectionType type, bool value )
            : base( radCalendar )
        {
            this.type = type;
            // Maps the recorded flag to the sentence's logic: true becomes Is and false becomes
            // IsNot. Verify later turns it back into the expected boolean.
            this.IsOrIsNot = (value == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot );
            // Registers RadCalendar as the control type under ControlName so the step targets a
            // RadCalendar; the parameterless constructor adds the same mapping.
            TargetsCustomControlTypes.Add( ControlName, typeof( RadCalendar ) );
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SelectionSettingsVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add( ControlName, typeof( RadCalendar ) );
        }

        #endregion Constructors 

        #region Properties (3) 

        /// <summary>
        /// Gets or sets the header type.
        /// </summary>
        [Category( "Behavior" )]
        [Description( "The header type." )]
        [DataMember]
        [SentenceParam( "Settings type?", IsExtractedValue = true )]
        public SelectionType SelectionType
        {
            get { return type; }
            set
            {
                type = value;
                // The name passed here must match the property name so that listeners of the
                // change notification see the right member.
                OnPropertyChanged( "SelectionType" );
            }
        }

        /// <summary>
        /// Gets the description of the action to be performed.
        /// </summary>
        protected override string Description
        {
            get
            {
                string result = string.Empty;
               
                
                // Column and Row share one template, so Row produces "'UseRowHeadersAsSelectors'".
                // ViewSelector uses the enum name as it stands, and Multiple uses a fixed phrase.
                // Any other value leaves the text empty, giving " is enabled.".
                if( SelectionType == Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.Column 
                    || SelectionType == Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.Row )
                {
                    result = string.Format( "'Use{0}HeadersAsSelectors'", SelectionType.ToString() );
                }
                else if( SelectionType == Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.ViewSelector )
                {
                    result = SelectionType.ToString();   
                }
                else if( SelectionType == Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.Multiple )
                {
                    result = "multi selection";
                }

                // A wait step names only the state being waited on, without "is" or "is not".
                if( StepType == AutomationDescriptorType.Wait )
                {
                    return string.Format( " {0} enabled state", result );
                }
                else
                {
                    return string.Format( " {0} {1} enabled.",
                        result,
                        IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not" );
                } 
            }
        }

        /// <summary>
        /// Gets the message that is displayed when verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            get {
                string result = string.Empty;

               
                // The failure text names the calendar property for each type, except Multiple,
                // which uses a phrase. An unmatched type yields "RadCalendar: verification failed"
                // with nothing where the name would go.
                switch( SelectionType )
                {
                    case Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.Column:
                        result = "UseColumnHeadersAsSelectors";
                        break;

                    case Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.Row:
                        result = "UseRowHeadersAsSelectors";
                        break;

                    case Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.Multiple:
                        result = "multi selection";
                        break;

                    case Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.ViewSelector:
                        result = "EnableViewSelector";
                        break;

                    default:
                        break;
                }
                return string.Format( "RadCalendar" + ": {0} verification failed", result );
            }
        }

        #endregion Properties 

        #region Methods (7) 

        /// <summary>
        /// Gets the list of the available quick tasks for this action.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            // No quick tasks are offered for this verification.
            return new IQuickTask[]{
            };
        }


        /// <summary>
        /// Performs the extraction.
        /// </summary>
        public override void ExtractData( IAutomationHost targetHost, DescriptorValueStore dataStore )
        {
            RadCalendar rd = this.ControlElement.As<RadCalendar>();
            // Each case stores its flag under the same key, "SelectionType", which is the key
            // Verify reads back. A value outside the four cases stores nothing.
            switch( this.SelectionType )
            {
                case Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.Column:
                    dataStore.Add( "SelectionType", rd.UseColumnHeadersAsSelectors );
                    break;

                case Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.Row:
                    dataStore.Add( "SelectionType", rd.UseRowHeadersAsSelectors );
                    break;

                case Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.Multiple:
                    dataStore.Add( "SelectionType", rd.EnableMultiSelect );
                    break;

                case Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.ViewSelector:
                    dataStore.Add( "SelectionType", rd.EnableViewSelector );
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// Performs the verification.
        /// </summary>
        public override VerificationResult Verify( DescriptorValueStore dataStore )
        {
            // Is means the flag is expected to be true and IsNot means it is expected to be false.
            // The extracted value is passed first and the expected value second.
            bool expectedResult = IsOrIsNot == SimpleBooleanLogic.Is;
            bool result = dataStore.GetValue<bool>( "SelectionType" );

            return GenerateVerificationResult( result, expectedResult );
        }


        /// <summary>
        /// Generates the code that corresponds to this action.
        /// </summary>
        public override void ToCode()
        {
            // These property names must stay in step with the properties ExtractData reads, so
            // that generated code checks the same flag the recorded step checked. For example,
            // Multiple maps to EnableMultiSelect in both places.
            string propertyName = string.Empty;
            switch( SelectionType )
            {
                case Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.Column:
                        propertyName = "UseColumnHeadersAsSelectors";
                    break;

                case Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.Row:
                    propertyName = "UseRowHeadersAsSelectors";
                    break;

                case Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.Multiple:
                    propertyName = "EnableMultiSelect";
                    break;

                case Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.ViewSelector:
                    propertyName = "EnableViewSelector";
                    break;

                default:
                    break;
            }
            this.ToCode( typeof( RadCalendar ), propertyName );
        }

        ///<summary>
        /// Called by infrastructure to get the extended editor info.
        ///</summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Called by infrastructure when a parameter is changed.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Acts only when the sentence has a live descriptor to read the calendar from and the
            // edited parameter is SelectionType. It then sets IsOrIsNot to the calendar's current
            // state. For example, choosing Row on a calendar whose UseRowHeadersAsSelectors is
            // true sets Is, so the new step passes against the page as it is.
            if (context.HasLiveDescriptor && param.Property.Name == "SelectionType" )
            {
                RadCalendar rd = this.ControlElement.As<RadCalendar>();
                switch( (SelectionType)param.Value )
                {
                    case Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.Column:
                        context.Params["IsOrIsNot"].Value = rd.UseColumnHeadersAsSelectors ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;

                    case Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.Row:
                        context.Params["IsOrIsNot"].Value = rd.UseRowHeadersAsSelectors ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;

                    case Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.Multiple:
                        context.Params["IsOrIsNot"].Value = rd.EnableMultiSelect ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;

                    case Telerik.WebAii.Design.Translators.Html.Calendar.SelectionType.ViewSelector:
                        context.Params["IsOrIsNot"].Value = rd.EnableViewSelector ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;

                    default:
                        break;
                }
            }
        }

        ///<summary>
        /// Called by infrastructure when the the sentence is loaded.
        ///</summary>
        public void OnSentenceLoad(Sentence context)
        {
            // Pushes the stored setting into the sentence's SelectionType parameter; the IsOrIsNot
            // parameter is not set here.
            context.Params["SelectionType"].Value = this.SelectionType;
        }


        #endregion Methods 
    }
}
