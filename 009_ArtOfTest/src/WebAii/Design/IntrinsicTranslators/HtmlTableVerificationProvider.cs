/*
 * Describes how HTML table elements are located and verified: it matches elements whose tag name
 * is table and reports them under the name HtmlTable with the HtmlTable control type, as
 * non-container Html-technology elements. It offers the table verification descriptor as its only
 * verification type.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators
{
    internal class HtmlTableVerificationProvider : BaseLocator, IVerificationProvider
    {
        #region BaseLocator Members

        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // A fresh one-element array holding a single tag-name expression is built on each
                // read, so no instance is shared between callers.
                return new ArtOfTest.Common.IFindExpression[]{
                    new HtmlFindExpression(new string[]{"TagName=table"})};
            }
        }

        public override string Name
        {
            get { return "HtmlTable"; }
        }

        public override Type ControlType
        {
            get { return typeof(HtmlTable); }
        }

        public override bool IdentifyAsContainer
        {
            get
            {
                return false;
            }
        }

        #endregion 


        /// <summary>
        /// Returns a new array on each call, holding only TableVerificationDescriptor.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] { typeof(TableVerificationDescriptor) };
        }

        #region ITranslationProvider Members


        public override Common.TechnologyType TechnologyType
        {
            get
            {
                return ArtOfTest.Common.TechnologyType.Html;
            }
        }

        #endregion
    }
}
