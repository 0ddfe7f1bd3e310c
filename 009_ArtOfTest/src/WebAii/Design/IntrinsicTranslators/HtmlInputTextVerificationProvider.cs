/*
 * Declares locator-based providers that tie HTML input elements to the verification and action
 * descriptor types offered for them, with no command translation of their own. Text-like inputs,
 * found by four find expressions, and inputs with type textbox both report HtmlInputText as the
 * control type but expose different verifications. Checkboxes and radio buttons share one provider
 * that offers a check verification and a check action. Every property builds a fresh array on each
 * read, so callers never share an instance.
 */
using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators
{
    class HtmlInputTextVerificationProvider : BaseLocator, IVerificationProvider
    {
        #region IVerificationProvider Members


        public override IFindExpression[] Locators
        {
            get
            {
                // An input matching any one of these four expressions is handled here; each
                // expression pairs tag input with one type value.
                return new IFindExpression[] { 
                     new HtmlFindExpression("TagName=input", "type=-"),
                     new HtmlFindExpression("TagName=input", "type=text"),
                    new HtmlFindExpression("TagName=input", "type=email"),
                    new HtmlFindExpression("TagName=input", "type=search")
                };
            }
        }

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Html; }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(HtmlInputText);
            }
        }

        public override bool IdentifyAsContainer
        {
            get { return false; }
        }
        
        public override string Name
        {
            get
            {
                return "Html Input Text";
            }
        }

        public Type[] GetVerifications()
        {
            // Text inputs get only the input-value verification, the same type that the number and
            // range providers also list.
            return new Type[] { typeof(InputValueVerificationDescriptor)};
        }
        #endregion

    }

    class HtmlAttributeExistsVerificationProvider
    {
    }

    class HtmlTextBoxVerificationProvider : BaseLocator, IVerificationProvider
    {
        #region IVerificationProvider Members


        public override IFindExpression[] Locators
        {
            get
            {
                // This provider matches type textbox only, so it does not overlap the four
                // text-like expressions above, even though both providers report HtmlInputText.
                return new IFindExpression[] { 
                     new HtmlFindExpression("TagName=input", "type=textbox")
                };
            }
        }

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Html; }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(HtmlInputText);
            }
        }

        public override bool IdentifyAsContainer
        {
            get { return false; }
        }
        
        public override string Name
        {
            get
            {
                return "Html TextBox";
            }
        }

        public Type[] GetVerifications()
        {
            // The textbox verification differs from the input-value verification used for the
            // text-like inputs, so a check written for one kind is not offered on the other.
            return new Type[] { 
                typeof(InputTextBoxVerificationDescriptor)};
        }
        #endregion

    }

    class HtmlCheckVerificationProvider : BaseLocator, IVerificationProvider, IActionProvider
    {
        #region IVerificationProvider Members

        public override IFindExpression[] Locators 
        { 
            get 
            {
                // Checkboxes and radio buttons are matched by two separate expressions but handled
                // by this single provider, so both get the same verification and action types.
                HtmlFindExpression febFind = new HtmlFindExpression("TagName=input", "type=checkbox");
                HtmlFindExpression radioBoxFind = new HtmlFindExpression("TagName=input", "type=radio");

                return new IFindExpression[]{ febFind, radioBoxFind};
            }
        }

        public override string Name
        {
            get
            {
                return "Html CheckBox/Radio";
            }
        }

        public override Type ControlType
        {
            get
            {
                // One control type, HtmlInputControl, is reported for both checkbox and radio
                // matches.
                return typeof(HtmlInputControl);
            }
        }

        public override bool IdentifyAsContainer
        {
            get { return false; }
        }
        
        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Html; }
        }

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(CheckVerificationDescriptor)};
        }

        #endregion

        #region IActionProvider Members

        public Type[] ControlActionTypes
        {
            get {return new Type[] { typeof(CheckActionDescriptor)};}
        }

        #endregion
    }
}
