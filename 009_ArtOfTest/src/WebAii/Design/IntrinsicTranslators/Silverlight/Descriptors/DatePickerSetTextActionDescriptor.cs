/*
 * Records text entry into a Silverlight date picker in one of two modes. With SimulateRealUser
 * off, the text is set directly from TextContent; with it on, the keystrokes in TypedText are
 * typed using the two key-timing settings. Switching SimulateRealUser changes which of the two
 * text properties is read-only in the designer. Execute and ToCode pick the text the same way and
 * resolve data bindings when present. If a new recording matches an existing step of this type,
 * including its elements, InterceptTranslation merges it into that step.
 */
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using System.CodeDom;
using System.Runtime.Serialization;
using System.ComponentModel;
using Attribute = System.Attribute;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
   [System.Serializable]
   [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.0")]
   public class DatePickerSetTextActionDescriptor : XamlActionDescriptor, ArtOfTest.WebAii.Design.Extensibility.IInterceptTranslation
   {
      public DatePickerSetTextActionDescriptor()
      {
         _betweenKeypresses = 10;                                                             //set defaults here
         _keyHold = 100;
      }

      [OnDeserializing]
      private void OnDeserializing(StreamingContext sc)
      {
         // Field initializers do not run during data-contract deserialization. The -1 sentinel
         // lets OnDeserialized tell a missing optional member from a stored one.
         _betweenKeypresses = -1;                                                            //indicate not deserialized
         _keyHold = -1;
      }

      /// <summary>
      /// Restores the 10 ms and 100 ms defaults for files saved without the timing members. For
      /// example, a missing KeyHoldTime stays at -1 and then becomes 100.
      /// </summary>
      [OnDeserialized]
      private void OnDeserialized(StreamingContext sc)
      {
         if (_betweenKeypresses == -1)                                                       //set default if not serialized
         {
            _betweenKeypresses = 10;
         }
         if (_keyHold == -1)                                                                 //set default if not serialized
         {
            _keyHold = 100;
         }
      }

      public DatePickerSetTextActionDescriptor(FrameworkElement picker, string textContent, string typedText) : base(picker)
      {
         _textContent = textContent;
         _typedText = typedText;
         // Assigned through the overridden setter, which updates the read-only flags only when the
         // value actually changes.
         SimulateRealUser = false;
      }

      [DefaultValue(false)]
      public override bool SimulateRealUser
      {
         get
         {
            return base.SimulateRealUser;
         }
         set
         {
            // Only a real change updates DynamicReadOnlyProperties, making read-only the text the
            // current mode does not use. Setting true locks TextContent and unlocks TypedText;
            // setting false does the reverse.
            if (base.SimulateRealUser != value)
            {
               base.SimulateRealUser = value;
               if (base.SimulateRealUser)
               {
                  DynamicReadOnlyProperties["TextContent"] = true;
                  DynamicReadOnlyProperties["TypedText"] = false;
               }
               else
               {
                  DynamicReadOnlyProperties["TextContent"] = false;
                  DynamicReadOnlyProperties["TypedText"] = true;
               }
            }

         }
      }

      #region properties

      private string _textContent;
      [DataMember(Name = "TextContent")]
      [Category("Execution")]
      [DataDriven()]
      public string TextContent
      {
         get
         {
            return _textContent;
         }
         set
         {
            if (_textContent != value)
            {
               _textContent = value;
               OnPropertyChanged("TextContent");
            }
         }
      }

      private string _typedText;
      [DataMember(Name = "TypedText")]
      [Category("Execution")]
      [DataDriven()]
      public string TypedText
      {
         get
         {
            return _typedText;
         }
         set
         {
            if (_typedText != value)
            {
               _typedText = value;
               OnPropertyChanged("TypedText");
            }
         }
      }

      private int _betweenKeypresses = 10;
      /// <summary>
      /// Has no explicit Name, so it is serialized as TimeBetweenKeypresses. Its setter notifies on
      /// every assignment, while KeyHoldTime notifies only on a change.
      /// </summary>
      [DataMember(IsRequired = false)]
      [Description("The pause between keypresses to use when SimulateRealUser is set. (msec)")]
      [DefaultValue(10)]
      [Category("Behavior")]
      public int TimeBetweenKeypresses
      {
         get { return _betweenKeypresses; }
         set { _betweenKeypresses = value; OnPropertyChanged("TimeBetweenKeypresses"); }
      }

      private int _keyHold = 100;
      [DataMember(Name = "KeyHoldTime", IsRequired = false)]
      [Description("The length of time to hold each key down for when SimulateRealUser is set. (msec)")]
      [DefaultValue(100)]
      [Category("Behavior")]
      public int KeyHoldTime
      {
         get { return _keyHold; }
         set
         {
            if (_keyHold != value)
            {
               _keyHold = value; OnPropertyChanged("KeyHoldTime");
            }
         }
      }

      #endregion

      #region Public properties

      public override string FriendlyDescription
      {
         get
         {
            // The mode decides which text is described: "Type \"...\" into dp1" when simulating a
            // user, or "Set dp1's text to \"...\"" otherwise.
            if (this.SimulateRealUser)
            {
               return string.Format("Type \"{0}\" into {1}", this.TypedText, ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName);
            }
            else
            {
               return string.Format("Set {0}'s text to \"{1}\"", ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName, this.TextContent);
            }
         }
      }

      public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication hostApp)
      {
         IDatePicker picker = ((IFrameworkElement)Targets[PrimaryTargetKey]).CastAs<IDatePicker>();
         string textToSet = string.Empty;
         // BindData<string> is given the name of the property the current mode uses; both text
         // properties carry DataDriven.
         if (this.SimulateRealUser == true)
         {
            textToSet = this.BindData<string>("TypedText");
         }
         else
         {
            textToSet = this.BindData<string>("TextContent");
         }
         // The timing arguments are passed in both modes.
         picker.SetText(this.SimulateRealUser, textToSet, this.TimeBetweenKeypresses, this.KeyHoldTime);
      }

      public override void ToCode()
      {
         TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
         CodeMethodReferenceExpression method = new CodeMethodReferenceExpression(CreateElementReference(PrimaryTargetKey), "SetText");

         CodeExpression content;
         if(this.SimulateRealUser)
         {
            // Bound text becomes the data-access expression produced for the project's language
            // and code-generation mode; unbound text is written as a string literal.
            if (IsDataBound("TypedText"))
            {
               content = ((DataBound)BindDataCode("TypedText")).GetDataStatement(CodeGenMode, GetProjectLanguage());
            }
            else
            {
               content = new CodePrimitiveExpression(this.TypedText);
            }
         }
         else
         {
            if (IsDataBound("TextContent"))
            {
               content = ((DataBound)BindDataCode("TextContent")).GetDataStatement(CodeGenMode, GetProjectLanguage());
            }
            else
            {
               content = new CodePrimitiveExpression(this.TextContent);
            }
         }
         // The argument order matches the SetText call in Execute: mode flag, text, pause between
         // keys, then hold time.
         TestMethod.Statements.Add(new CodeMethodInvokeExpression(method, new CodeExpression[] { 
            new CodePrimitiveExpression(SimulateRealUser),
            content,
            new CodePrimitiveExpression(TimeBetweenKeypresses),
            new CodePrimitiveExpression(KeyHoldTime)
         }));
      }
      #endregion

      #region IInterceptTranslation Members

      public void InterceptTranslation(AutomationDescriptor existingDescriptor, out bool stopTranslation)
      {
         stopTranslation = false;
         DatePickerSetTextActionDescriptor existing = existingDescriptor as DatePickerSetTextActionDescriptor;

         // Merges only into an existing step of this type that matches including elements.
         // TextContent is replaced by the newer value, TypedText is combined by ConsolidateText,
         // and stopTranslation is set to true.
         if (existing != null && AutomationDescriptor.AreSameIncludingElements(existingDescriptor, this))
         {
            existing.TextContent = TextContent;
            existing.TypedText = ConsolidateText(existing.TypedText, TypedText);
            stopTranslation = true;
         }
      }

      #endregion
   }
}
