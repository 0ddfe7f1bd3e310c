using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.CodeDom;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Design.Translators.Xaml.Common;

using ArtOfTest.WebAii.Controls.Xaml;
using Controls = Telerik.WebAii.Controls;

namespace Telerik.WebAii.Design.Translators.Xaml.ComboBox
{
    /// <summary>
    /// SetText action for RadComboBox.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadComboBoxSetTextAction")]
    public class ComboBoxSetTextAction : RadControlSetTextActionDescriptor
	{
		#region [Feilds]

		/// <summary>
		/// Keeps a local copy of both recorded strings; RecordedTextContent reads and writes only
		/// this field.
		/// </summary>
		private string _textContent;
        private string _typedText;

		#endregion

        #region [Constructor]

        /// <param name="target">The <see cref="FrameworkElement"/> representation of the UI control
        /// that the action targets.</param>
        /// <param name="typedText">Text that is typed when bound data is not defined.</param>
        /// <param name="textContent">Text that is used to set the content property when bound data is not defined.</param>
        public ComboBoxSetTextAction(FrameworkElement target, string typedText, string textContent)
            : base("radcombobox", typeof(Controls.Xaml.IRadComboBox), target, typedText, textContent)
        {
            this._typedText = typedText;
            this._textContent = textContent;
        }
        #endregion

        #region [Public Properties]

		/// <summary>
		/// This is hard-wired to true as the RadComboBox supports simulated typing only.
		/// Use of this property to set anything other than true SimulateRealUser is ignored
		/// by this translator.
		/// </summary>
		[Browsable( false )]
		public new bool SimulateRealUser
		{
			// The getter always returns true whatever was set. The setter only reassigns its own
			// parameter, so assignments have no effect.
			get { return true; }
			//This is used by the design-time to set the SimulateRealUser.
			//This must be set as otherwise we see an error upon execution.
			//However, we are setting SimulateRealUser to true by default, and it shouldn't
			//matter much what value is assigned. So we are assigning it to avoid the error.
			set { value = true; }
		}

		/// <summary>
		/// This property is not supported.
		/// </summary>
		[DataMember( Name="KeyHoldTime", IsRequired=false )]
		[DefaultValue( 100 )]
		[Browsable( false )]
		[Category( "Behavior" )]
		[Description( "The length of time to hold each key down for when SimulateRealUser is set. (msec)" )]
		public new int KeyHoldTime
		{
			// Always reads 100 milliseconds; assignments are discarded.
			get { return 100;}
			set { value = 100; }
		}

		/// <summary>
		/// This property is not supported.
		/// </summary>
		[DataMember( Name="FireKeyEvents", IsRequired=false )]
		[DefaultValue( false )]
		[Browsable( false )]
		[Category( "Behavior" )]
		[Description( "Whether to fire KeyDown and KeyUp events during simulated typing. Not compatible with Unicode text input.")]
		public new bool FireKeyEvents
		{
			// Always reads false; assignments are discarded.
			get { return false; }
			set { value = false; }
		}

        /// <summary>
        /// Gets or sets the text to use when setting this action's TextContent().
        /// </summary>
        [DataMember(Name = "RecordedTextContent")]
        [Category("Behavior")]
        [Description("Text to use when SimulateRealTyping is false")]
        [DisplayName("Recorded Text Content")]
        [Browsable(false)]
        public string RecordedTextContent
        {
            get { return this._textContent; }
            set
            {
                // The change notification is raised only when the value really differs, so setting
                // the same text raises no event.
                if (this._textContent != value)
                {
                    this._textContent = value;
                    OnPropertyChanged("RecordedTextContent");
                }
            }
        }
        #endregion

        #region [Public Properties]
        public override String FriendlyDescription
        {
            get
            {
                return base.FriendlyDescription;
            }
        }
        #endregion

        #region [Execute]

        /// <param name="hostApp">The execution application object.</param>
        public override void Execute(IApplication hostApp)
		{            
            Controls.Xaml.IRadComboBox comboBoxControl;
            // A target tagged radcombobox is typed into directly through TypeText. Any other
            // target, such as the inner text box part, is handled through
            // XamlControlHelper.SetText.
            if (this.Targets["target"].ParsedElement.TagName == "radcombobox")
            {
                comboBoxControl = ((IFrameworkElement)this.Targets["target"]).CastAs<Controls.Xaml.IRadComboBox>();

                string typedText = BindData<string>("TypedText");

                comboBoxControl.TypeText(typedText);
            }
            else
            {
                ITextBox comboBoxTextBoxPartControl = ((IFrameworkElement)this.Targets["target"]).CastAs<ITextBox>();

                // SimulateRealUser is always true, so the typed text is used on this path and the
                // recorded content is not.
                bool SimulateTyping = this.SimulateRealUser;
                string textValue = SimulateTyping ? BindData<string>("TypedText") : BindData<string>("RecordedTextContent");

                XamlControlHelper.SetText(comboBoxTextBoxPartControl as FrameworkElement, this.SimulateRealUser, textValue, this.TimeBetweenKeypresses, this.KeyHoldTime, this.FireKeyEvents, false);
            }
		}

        #endregion

        #region [Code Generation]

        /// <summary>
        /// The generated code always calls TypeText, whichever path Execute takes at run time.
        /// </summary>
        public override void ToCode()
        {
            CodeExpression targetInstanceRefExp = this.CreateElementReference("target");
            CodeMethodReferenceExpression methodRef = new CodeMethodReferenceExpression( targetInstanceRefExp, "TypeText");

            CodeExpression expression;
            // Data-bound steps emit a data lookup expression; otherwise the literal typed text is
            // embedded in the code.
            if (this.IsDataBound("TypedText"))
            {
                expression = ((ArtOfTest.Common.Design.CodeGeneration.DataBound)this.BindDataCode("TypedText")).GetDataStatement(this.CodeGenMode, this.GetProjectLanguage());
            }
            else
            {
                expression = new CodePrimitiveExpression(this.TypedText);
            }

            // The description comment is added before the call, so it sits above the call in the
            // generated method.
            this.TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription)); // Generate custom or friendly description depending on what exists
            this.TestMethod.Statements.Add(new CodeMethodInvokeExpression(methodRef, expression));
        }

		#endregion

	}
}
