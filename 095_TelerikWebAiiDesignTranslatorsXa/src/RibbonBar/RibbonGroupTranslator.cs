namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
  #region using
  using System;

  using ArtOfTest.Common;
  using ArtOfTest.Common.Design;
	using ArtOfTest.WebAii.Design;
  using ArtOfTest.WebAii.Design.Execution;
  using ArtOfTest.WebAii.Design.Translation.Silverlight;
  using ArtOfTest.WebAii.Silverlight;

  using Telerik.WebAii.Controls.Xaml;

	using Telerik.WebAii.Design.Translators.Xaml;

  using Telerik.WebAii.Design.Translators.Xaml.Common;
  #endregion //using

	/// <summary>
	/// RadControl for Silverlight locator for the RadRibbonGroup control.
	/// </summary>
	public class RibbonGroupTranslator : RadControlActionTranslatorBase, ArtOfTest.Common.Design.Extensibility.IVerificationProvider
	{
		#region Private Members

    private IFindExpression[] findExpressions;

		#endregion //Private Members

		#region Public Methods

    /// <summary>
    /// Gets the find expressions used to locate the control
    /// serviced by this control locator.
    /// </summary>
    public override IFindExpression[] Locators
    {
      get
      {
        // Built once on the first read of Locators and then reused.
        if (this.findExpressions == null)
        {
          this.findExpressions = new XamlFindExpression[]
          {
            new XamlFindExpression(new[] { "XamlTagBase=radribbongroup" })
            {
              // The "-1" argument ties a group to a tabpanel element in its hierarchy. Without it,
              // every radribbongroup would match regardless of where it sits.
              Constraints =
              {
                new HierarchyConstraint(new XamlFindExpression(new[] { "XamlTagBase=tabpanel" }),"-1")
              }
            }
          };
        }
        return this.findExpressions;
      }
    }

		public override System.Type ControlType 
		{
			get { return typeof(IRadRibbonGroup); }
		}

		public override string Name { get { return "RadRibbonGroup"; } }

		#region ParentLocators

		/// <summary>
		/// Gets a collection of the possible parent controls for this control.
		/// </summary>
		public override System.Type[] ParentLocators
		{
			get
			{
        // The ribbon bar is the only parent declared for a group.
        return new System.Type[] { typeof(RibbonBarTranslator) };
			}
		}

		#endregion //ParentLocators

		/// <summary>
		/// Lists the checks offered for a group: the tray text and the dialog launcher's
		/// visibility.
		/// </summary>
		public System.Type[] GetVerifications()
    {
      return new System.Type[] { 
        typeof(RibbonGroupStringPropertyVerification), 
        typeof(RibbonGroupVisibilityPropertyVerification)  
      };
    }

    /// <summary>
    /// As you record actions with your translators in Visual Studio,
    /// RadControl translators have the chance to contribute action
    /// descriptors into the ticket in real-time. This is done by
    /// implementing the TranslateCommand method.
    /// </summary>
    /// <param name="translatorLocatorElement">The element that was located
    /// using this control locator.</param>
    /// <param name="command">Properties about the captured event.</param>
    /// <param name="recordedDescriptor">If you return true,
    /// you can contribute an ActionDescriptor that will be added
    /// to the ticket in real-time
    /// to the ticket during recording.</param>
    /// <returns>True if you translated the command. True will also
    /// contribute your descriptor (if it's not null) into the ticket.</returns>
    public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command,
			out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
    {
      // No user action on a group is recorded. The method always returns false and leaves the
      // descriptor null.
      recordedDescriptor = null;
      return false;
    }  

		#endregion //Public Methods
	}    
}
