/*
 * Verifies whether a RadScheduler's inline edit form is visible. The constructor turns a bool into
 * IsOrIsNot and registers RadSchedulerHtmlControl as the target type. Verify compares that
 * expectation with the control's InlineFormVisible value, and ToCode passes the same property by
 * name.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters;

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

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadScheduler
{
	[Serializable]
	[DataContract(Name = "InlineEditFormVisibleVerificationDescriptor")]
	public class InlineEditFormVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		#region Constructors
		/// <summary>
		/// True becomes Is and false becomes IsNot, so Description reads 'inline form is visible'
		/// or 'inline form is not visible'.
		/// </summary>
		public InlineEditFormVisibleVerificationDescriptor(Element scheduler, bool value)
			: base(scheduler)
		{
            this.IsOrIsNot = value? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSchedulerHtmlControl));
		}

		/// <summary>
		/// Sets nothing itself and registers no target control type.
		/// </summary>
		public InlineEditFormVisibleVerificationDescriptor(){}
		#endregion

        #region Properties
        protected override string Description
        {
            get
            {
                return String.Format("inline form {0} visible", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }
        #endregion

        #region Methods
        #region IQuickTask methods
        /// <summary>
        /// Offers InlineFormQuickTask as the single quick task for this check.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{new InlineFormQuickTask()};
        }
        #endregion

        #region Automation methods
        /// <summary>
        /// Reads InlineFormVisible from the live scheduler and throws a VerificationException, with
        /// expected and actual as 'True'/'False' strings, when the two differ.
        /// </summary>
        public override void Verify(Browser targetBrowser)
        {
            RadSchedulerHtmlControl scheduler = ControlElement.As<RadSchedulerHtmlControl>();
            bool actualValue = scheduler.InlineFormVisible;
            bool isOrIsNotBool = IsOrIsNot == SimpleBooleanLogic.Is ? true : false;
            if (actualValue != isOrIsNotBool)
            {
                throw new VerificationException(targetBrowser, this,
                                                string.Format("Scheduler inline form verification failed"),
                                                isOrIsNotBool.ToString(), actualValue.ToString());
            }
        }

        /// <summary>
        /// The expected value passed is true for Is and false for IsNot; 'InlineFormVisible' must
        /// stay the property Verify reads.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            string message = "Scheduler inline form verification failed";
            ToCode(message, typeof(RadSchedulerHtmlControl), "InlineFormVisible", IsOrIsNot == SimpleBooleanLogic.Is);            
        }
        #endregion
        #endregion
	}
}
