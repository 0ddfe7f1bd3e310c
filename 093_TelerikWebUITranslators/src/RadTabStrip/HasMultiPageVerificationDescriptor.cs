/*
 * Verifies whether a RadTabStrip has a MultiPage associated with it. The bool given to the
 * constructor becomes IsOrIsNot, and RadTabStripHtmlControl is registered as the target type.
 * Verify compares that expectation with the control's HasMultiPage value, and ToCode passes the
 * same property by name along with the expected flag.
 */
using System;

using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;

using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Win32;
using ArtOfTest.Common;
using ArtOfTest.Common.UnitTesting;


using System.Runtime.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters;

using Telerik.Web.UI.Translators.Common;
	
namespace Telerik.Web.UI.Translators.RadTabStrip
{
    [Serializable]
    [DataContract(Name = "HasMultiPageVerificationDescriptor")]
    public class HasMultiPageVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Sets nothing itself and registers no target control type.
        /// </summary>
        public HasMultiPageVerificationDescriptor()
        {
            
        }

        public HasMultiPageVerificationDescriptor(Element tabStrip, bool  enabled): base(tabStrip)
        {
            // True maps to Is and false to IsNot, giving the descriptions 'MultiPage is
            // associated' or 'MultiPage is not associated'.
            this.IsOrIsNot = enabled? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadTabStripHtmlControl));
        }

        protected override string Description
        {
            get 
            {
                return String.Format("MultiPage {0} associated", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        #region Automation methods
        /// <summary>
        /// Throws a VerificationException on a mismatch, with expected and actual as 'True'/'False'
        /// strings; a match returns without any effect.
        /// </summary>
        public override void Verify(Browser targetBrowser)
        {
            RadTabStripHtmlControl theStrip = ControlElement.As<RadTabStripHtmlControl>();
            bool actualValue = theStrip.HasMultiPage;
            bool isOrIsNotBool = IsOrIsNot == SimpleBooleanLogic.Is ? true : false;
            if (isOrIsNotBool != actualValue)
            {
                string message = "TabStrip's MultiPage enabled verification failed";
                throw new VerificationException(targetBrowser, this, message, isOrIsNotBool.ToString(), actualValue.ToString());
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            string message = "TabStrip's MultiPage enabled verification failed";
            // 'HasMultiPage' must stay the property Verify reads.
            ToCode(message, typeof (RadTabStripHtmlControl), "HasMultiPage", IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion

        #region IQuickTask methods
        /// <summary>
        /// Offers one quick task, HasMultiPageQuickTask.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{new HasMultiPageQuickTask()};
        }
        #endregion
    }
}
