/*
 * Lets the recorder recognize a ribbon split button. A find expression, built on first use,
 * matches a radribbonsplitbutton element with a hierarchy constraint on a strippanel. The parent
 * locator places the button under a ribbon group. The verification list adds two ribbon-specific
 * types to those the base class supplies, and behavior not overridden here is inherited from
 * SplitButtonTranslator.
 */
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

  using Telerik.WebAii.Design.Translators.Xaml.Buttons;
  #endregion //using

	/// <summary>
	/// RadControl for Silverlight locator for the RadRibbonSplitButton control.
	/// </summary>
	public class RibbonSplitButtonTranslator : SplitButtonTranslator
	{
		#region Private Members

    /// <summary>
    /// Holds the locator array after its first build, so later reads return the same instance.
    /// </summary>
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
        if (this.findExpressions == null)
        {
          this.findExpressions = new XamlFindExpression[]
          {
            new XamlFindExpression(new[] { "XamlTagBase=radribbonsplitbutton" })
            {
              Constraints =
              {
                new HierarchyConstraint(new XamlFindExpression(new[] { "XamlTagBase=strippanel" }),"-1")
              }
            }
          };
        }

        return this.findExpressions;
      }
    }

		public override System.Type ControlType 
		{
			get { return typeof(IRadRibbonSplitButton); }
		}

		public override string Name { get { return "RadRibbonSplitButton"; } }

		#region ParentLocators

		/// <summary>
		/// Gets a collection of the possible parent controls for this control.
		/// </summary>
		public override System.Type[] ParentLocators
		{
			get
			{
        // RibbonGroupTranslator is the only parent offered for this control.
        return new System.Type[] { typeof(RibbonGroupTranslator) };
			}
		}

		#endregion //ParentLocators

    public override System.Type[] GetVerifications()
    {
      System.Type[] types = new System.Type[] { 
        typeof(RibbonSplitButtonIsOrIsNotVerification),
        typeof(RibbonSplitButtonStringPropertyVerification)
      };
      // Merges in the inherited split-button verifications rather than replacing them, so both
      // sets are offered.
      return CombineTypes(base.GetVerifications(), types);
    }

		#endregion //Public Methods
	}    
}
