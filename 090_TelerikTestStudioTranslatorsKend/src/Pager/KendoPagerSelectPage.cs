/*
 * Recorded action that selects a page on a Kendo pager by the page's text. The translator creates
 * it from a click, passing the clicked link's text. Execute replays it by wrapping the control
 * element as a KendoPager and calling SelectPage with PageTitle. ToCode emits the same SelectPage
 * call, and PageTitle is the only value the action carries.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.Pager
{ 
    [DataContract(Name = "KendoPagerSelectPage")]
    [Serializable()]
    public class KendoPagerSelectPage: KendoUIAction
    {
		string pageTitle;

        /// <summary>
        /// Passes the same "KendoPager" name to the base that ToCode later passes to InvokeMethod.
        /// </summary>
        public KendoPagerSelectPage(ArtOfTest.WebAii.ObjectModel.Element pagerElement, string pagerText)
            : base("KendoPager", pagerElement)
        {
			pageTitle = pagerText;
			this.TargetsCustomControlTypes.Add(ControlName, typeof(KendoPager));
        }

		/// <summary>
		/// Initialize to pass on the serializer constructor
		/// </summary>
		public KendoPagerSelectPage()
		{ }

		[DataDriven()]
		[DataMember(Name = "PageTitle")]
		[Description("The text of the : available for vizualization only")]
		[Category("Behavior")]
		public string PageTitle
		{
			get { return pageTitle; }
			set
			{
				pageTitle = value;				
				OnPropertyChanged("PageTitle");
			}
		}

		/// <summary>
		/// Gets the Action description part (the right hand side part)
		/// </summary>  
		protected override string Description
		{
			get
			{
				// For a clicked link with the text "3" this gives ": Select page '3'.".
				return string.Format(": Select page '{0}'.", PageTitle);
			}
		}

       	/// <summary>
		/// Called from the Engine machine to execute the operation
		/// </summary>
		/// <param name="browser"></param>
		public override void Execute(Browser browser)
		{
			KendoPager pager = ControlElement.As<KendoPager>();
			pager.SelectPage(PageTitle);
		}

		public override void ToCode()
        {
            // The base output is emitted first, followed by the SelectPage call with the recorded
            // text.
            base.ToCode();

			InvokeMethod("KendoPager", typeof(KendoPager), true, "SelectPage", this.PageTitle);
        }
    }
}
