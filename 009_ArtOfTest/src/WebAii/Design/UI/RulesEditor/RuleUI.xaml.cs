/*
 * Displays one rule row in the rules editor: either a placeholder that hosts the rule selector, or
 * the parameter editors of a chosen rule. Clicks on the delete, locate and validate parts become
 * events for the hosting view, with this control as sender. ValidateRule checks the parameters,
 * runs a verification descriptor against a live browser, and shows the pass or fail result along
 * with the error text. Descriptor, Apply and ValidateRule need Initialize with a rule editor
 * first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.UI.RulesEditor
{
	/// <summary>
	/// Interaction logic for RuleUI.xaml
	/// </summary>
	partial class RuleUI : UserControl
	{
		private IRuleEditor _rule;

		public event EventHandler Validate;
		public event EventHandler LocateInDom;
		public event EventHandler Delete;

		#region ctor

		public RuleUI()
		{
			InitializeComponent();
			// Each click raises the matching event only when something is subscribed to it.
			xDelete.MouseDown += xDelete_MouseDown;
			xLocateInDom.MouseDown += xLocateInDom_MouseDown;
			xValidate.MouseDown += xValidate_MouseDown;
		}

		void xValidate_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if (Validate != null)
				Validate(this, EventArgs.Empty);
		}

		void xLocateInDom_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if (LocateInDom != null)
				LocateInDom(this, EventArgs.Empty);
		}

		void xDelete_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if (Delete != null)
				Delete(this, EventArgs.Empty);
		}

		public void Initialize(ComboBox rulesSelector)
		{
			xDropDownContainer.Content = rulesSelector;
			// The placeholder row has no rule yet, so its action buttons are disabled and dimmed
			// to 40% opacity.
			xRuleActions.IsEnabled = false;
			xRuleActions.Opacity = .4;
		}

		public void Initialize(IRuleEditor rule)
		{
			this._rule = rule;
			
			xRuleUIBorder.Visibility = Visibility.Visible;

			// Adds one parameter control for each rule parameter. The actions are enabled inside
			// the loop, so a rule with no parameters keeps whatever button state it had before.
			foreach (var param in _rule.Parameters)
			{
				RuleParameterUI ui = new RuleParameterUI();
				ui.Initialize(param);
				xRuleUI.Children.Add(ui);
				xRuleActions.IsEnabled = true;
				xRuleActions.Opacity = 1;
			}
		}

		#endregion

		public AutomationDescriptor Descriptor
		{
			get
			{
				return _rule.Descriptor;
			}
		}

		public int DisplayIndex{ get; set; }

		public void SetElement(Element e)
		{
			TextBox tb = new TextBox();
			tb.TextWrapping = TextWrapping.Wrap;
			// The full element content goes into a wrapping tooltip, while the label shows only
			// the element's ToString text.
			tb.Text = e.Content;

			ToolTip toolTip = new ToolTip();
			toolTip.Content = tb;
			xTargetElement.ToolTip = toolTip;
			xTargetElement.Content = e.ToString();
		}

		public IRuleEditor RuleEditor
		{
			get { return _rule;  }
		}

		public void Apply()
		{
			_rule.Apply();
		}

        public bool ValidateRule(Browser browser)
        {
            RuleUI rule = this;
            string err;

            bool ok = true;
            // Parameters are checked first. Only a verification descriptor is then run against the
            // browser, and any exception it throws becomes the failure text. Other descriptors
            // pass on the parameter check alone.
            if (rule.RuleEditor.ValidateParameters(out err))
            {
                if (rule.Descriptor is VerificationDescriptor)
                {
                    try
                    {
                        ((VerificationDescriptor) rule.Descriptor).Verify(browser);
                    }
                    catch (Exception ex)
                    {
                        err = ex.Message;
                        ok = false;
                    }
                }
            }
            else
                ok = false;

            // On a pass the details panel is collapsed and disabled; on a failure it is expanded
            // and shows the error message. In both cases the panel is made visible and InError
            // records the outcome.
            if (ok)
            {
                rule.xErrorIndicatorPass.Visibility = Visibility.Visible;
                rule.xErrorIndicatorFail.Visibility = Visibility.Collapsed;
                rule.xErrorInfo.IsEnabled = false;
                rule.xErrorTile.Content = "Validation Passed!";
                rule.InError = false;
                rule.xErrorInfo.IsExpanded = false;
            }
            else
            {
                rule.xErrorIndicatorPass.Visibility = Visibility.Collapsed;
                rule.xErrorIndicatorFail.Visibility = Visibility.Visible;
                rule.xErrorInfo.IsEnabled = true;
                rule.xErrorInfo.IsExpanded = true;
                rule.xErrorTile.Content = "Validation Failed!";
                rule.xErrorDetails.Text = err;
                rule.InError = true;
            }

            rule.xErrorInfo.Visibility = Visibility.Visible;

            return ok;
        }

		public bool InError{ get; set; }
	}
}
