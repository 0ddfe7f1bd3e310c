/*
 * Registers the masked text box with the recorder and turns captured input on it into descriptors.
 * The group names the control, supplies its icon and adds the translator. The translator finds
 * elements whose XamlTagBase is radmaskedtextbox and lists the verification types it supports. It
 * turns a captured SetText into MaskedSetTextAction and a left click into MaskedClickAction; any
 * other command gives no descriptor.
 */
using System;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;


using Telerik.WebAii.Design.Translators.Xaml.Common;
using WindowsForms = System.Windows.Forms;
using System.Drawing;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.MaskedTextBox
{
   /// <summary>
   /// Groups the masked text box translators under one control name and icon.
   /// </summary>
   public class MaskedTextBoxTranslatorGroup : RadControlTranslatorGroup
   {
      public override string ControlName
      {
         get { return "RadMaskedTextBox"; }
      }

      public override System.Drawing.Image IdentifyIcon
      {
         get { return Properties.Resources.MaskedTextBox; }
      }

      /// <summary>
      /// Adds one translator, so this group has exactly one locator set.
      /// </summary>
      public override void LoadLocators()
      {
         // MaskedTextBox Translator.
         Translators.Add(new MaskedTextBoxTranslator());
      }
   }

   public class MaskedTextBoxTranslator : RadControlActionTranslatorBase, IVerificationProvider
   {
      /// <summary>
      /// Cached locator array, built on first read.
      /// </summary>
      private IFindExpression[] findExpressions;

      public override IFindExpression[] Locators
      {
         get
         {
            // The find expression is created once and the same array is returned on later reads.
            if (findExpressions == null)
            {
               // Matches on the XamlTagBase value radmaskedtextbox.
               ArtOfTest.WebAii.Silverlight.XamlFindExpression findExpression = new ArtOfTest.WebAii.Silverlight.XamlFindExpression(new string[] { "XamlTagBase=radmaskedtextbox" });
               findExpressions = new ArtOfTest.WebAii.Silverlight.XamlFindExpression[] { findExpression };
            }

            return findExpressions;
         }
      }

      public override Type ControlType
      {
         get { return typeof(Telerik.WebAii.Controls.Xaml.IRadMaskedTextBox); }
      }

      public override string Name
      {
         get { return "RadMaskedTextBox"; }
      }

      #region IVerificationProvider Members

      public Type[] GetVerifications()
      {
         // These three verification types are the ones listed for the masked text box.
         return new Type[] { typeof(MaskedStringPropertyVerification),
                             typeof(MaskedIntegerPropertyVerification),
                             typeof(MaskedIsOrIsNotVerification) };
      }

      #endregion

      public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement,
                                            ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command,
                                            out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
      {
         // Only SetText and left clicks are translated; each matching branch returns true at once.
         if (command.Type == XamlCapturedCommand.CommandKind.SetText)
         {
            // The typed text is recorded with a fixed key press time of 10.
            recordedDescriptor = new MaskedSetTextAction(translatorLocatorElement, command.TypedText, 10);
            return true;
         }
         else if (command.Type == XamlCapturedCommand.CommandKind.Click &&
                 command.Button == WindowsForms.MouseButtons.Left)
         {
            // The arguments 5 and true are passed to MaskedClickAction unchanged.
            recordedDescriptor = new MaskedClickAction(translatorLocatorElement, 5, true);
            return true;
         }

         // The out parameter must be set on every path, so it is cleared before reporting that
         // nothing was translated.
         recordedDescriptor = null;
         return false;
      }
   }
}
