/*
 * Action step that minimizes a KendoWindow. At run time Execute wraps the target element as a
 * KendoWindow and calls Minimize on it. For code generation, ToCode emits a call to the same
 * Minimize method on the named control.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Window
{
	[Serializable]
	[DataContract(Name = "KendoWindowMinimizeAction")]
	public class KendoWindowMinimizeAction : KendoUIAction
	{
		public KendoWindowMinimizeAction(Element window)
			: base("KendoWindow", window)
		{
			// Registers the control name as a KendoWindow so both Execute and the generated code
			// treat the target as that wrapper.
			TargetsCustomControlTypes.Add(ControlName, typeof(KendoWindow));
		}

		public KendoWindowMinimizeAction()
			: base()
		{
		}

		#region Overrides

		protected override string Description
		{
			get
			{
				return string.Format("Minimize button click ");
			}
		}

		/// <summary>
		/// Minimize the window.
		/// </summary>
		public override void Execute(Browser browser)
		{
			var controlWrapper = ControlElement.As<KendoWindow>();
			controlWrapper.Minimize();
		}

		public override void ToCode()
		{
			// The base ToCode runs first, so anything it generates comes before the Minimize call.
			base.ToCode();


			string methodName = string.Empty;
			methodName = "Minimize";

			InvokeMethod(ControlName, typeof(KendoWindow), true, methodName);
		}

		#endregion
	}
}
