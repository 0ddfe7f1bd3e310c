/*
 * Records and replays typing into the masked text box. It keeps the typed text and a per-key press
 * time. On replay it either types the data-bound text key by key, when SimulateRealUser is set, or
 * assigns it to Text in one step. ToCode always emits a TypeText call with the bound text
 * expression and the key press time.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.ComponentModel.Design;
using ArtOfTest.WebAii;
using ArtOfTest.Common.Design.Extensibility;
using WindowsForms = System.Windows.Forms;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;


using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.MaskedTextBox
{
   /// <summary>
   /// A descriptor object responsible of recording RadMaskedTextBox SetTextAction.
   /// This descriptor set the text of the RadMaskedTextBox Control with a given text.
   /// </summary>
   [Serializable]
   [DataContract(Name = "RadMaskedTextBoxSetTextAction")]
   public class MaskedSetTextAction : RadControlActionDescriptor
   {
      /// <summary>
      /// The text as captured; at replay the value used comes from BindData, which may replace it
      /// with bound data.
      /// </summary>
      private string text;
      /// <summary>
      /// Passed to TypeText as the time per key press; the translator records 10.
      /// </summary>
      private int keyPressTime;

      public MaskedSetTextAction(ArtOfTest.WebAii.Silverlight.FrameworkElement target, string typedText, int keyPressTime)
         : base("radmaskedtextbox", typeof(Telerik.WebAii.Controls.Xaml.IRadMaskedTextBox), target)
      {
         text = typedText;
         this.keyPressTime = keyPressTime;
      }

      /// <summary>
      /// The value is stored under the data member name OffsetFromLeft. Execute and ToCode read it
      /// through BindData and BindDataExpression by the name "Text", so the property name and those
      /// strings must stay in step.
      /// </summary>
      [DataDriven]
      [Description("Determines whether to count the offset pixels from the left masked side.")]
      [Category("Execution")]
      [DataMember(Name = "OffsetFromLeft")]
      public string Text
      {
         get { return text; }
         set
         {
            text = value;
            // Raises change notification so bound views pick up the edit.
            OnPropertyChanged("Text");
         }
      }

      [DataMember(Name = "KeyPressTime")]
      [Description("Determines the key press time during the typing.")]
      [Category("Execution")]
      public int KeyPressTime
      {
         get { return keyPressTime; }
         set
         {
            keyPressTime = value;
            OnPropertyChanged("KeyPressTime");
         }
      }

      protected override string Description
      {
         // Uses the stored field, not the bound value, so the description shows the recorded text.
         get { return string.Format("type '{0}' text action.", text); }
      }

      public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
      {
         IRadMaskedTextBox radMaskedTextBox = ControlElement.CastAs<IRadMaskedTextBox>();

         // Decides the replay mode.
         if (SimulateRealUser)
         {
            // Simulated typing sends keys one at a time, spaced by keyPressTime.
            radMaskedTextBox.TypeText(BindData<string>("Text"), keyPressTime);
         }
         else
         {
            // Direct assignment sets the whole text at once without key events.
            radMaskedTextBox.Text = BindData<string>("Text");
         }
      }

      public override void ToCode()
      {
         // Generated code always uses TypeText, even when Execute would assign Text directly.
         ToCodeTargetInvokeMethod("TypeText", BindDataExpression("Text", Text), keyPressTime);
      }
   }
}
