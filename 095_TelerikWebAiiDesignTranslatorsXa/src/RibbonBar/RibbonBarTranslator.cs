namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
  #region using
  using System;
  using System.Windows.Forms;

  using ArtOfTest.Common;
  using ArtOfTest.Common.Design;
	using ArtOfTest.WebAii.Design;
  using ArtOfTest.WebAii.Design.Execution;
  using ArtOfTest.WebAii.Design.Translation.Silverlight;
  using ArtOfTest.WebAii.Silverlight;

	using Telerik.WebAii.Design.Translators.Xaml;
  using Telerik.WebAii.Design.Translators.Xaml.Common;

  using Telerik.WebAii.Controls.Xaml;
  #endregion //using

  /// <summary>
  /// RadControl for Silverlight locator for the RadRibbonBar control.
  /// </summary>
  public class RibbonBarTranslator : RadControlActionTranslatorBase, ArtOfTest.Common.Design.Extensibility.IVerificationProvider
  {
    #region Private Members
    /// <summary>
    /// Built lazily on the first read of Locators and then reused, so every call returns the same
    /// array instance.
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
          // Matches any element whose XAML tag base is radribbonbar. Unlike the child translators,
          // it applies no hierarchy constraint.
          this.findExpressions = new XamlFindExpression[]
		  		{
            new XamlFindExpression(new[] { "XamlTagBase=radribbonbar" }) 
          };
        }
 
 				return this.findExpressions;
			}
		}

		public override System.Type ControlType 
		{
			get { return typeof(IRadRibbonBar); }
		}

		public override string Name { get { return "RadRibbonBar"; } }

    /// <summary>
    /// Lists the verification descriptor types offered for a located ribbon bar. It covers the
    /// minimized state, the ribbon group count and the help button's visibility.
    /// </summary>
    public System.Type[] GetVerifications()
    {
      return new System.Type[] { 
        typeof(RibbonIsOrIsNotVerification), 
        typeof(RibbonIntegerPropertyVerification),  
        typeof(RibbonVisibilityPropertyVerification)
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
      // Only a left mouse down is recorded here. Every other command type or button falls through
      // and returns false with a null descriptor.
      if (command.Type == XamlCapturedCommand.CommandKind.MouseDown)
      {
        // We want to know when the button was clicked (e.g. mouse down on the button)
        if (command.Button == MouseButtons.Left)
        {
          // The as cast gives null when the captured element is not a FrameworkElement. In that
          // case the Parent call below is made on a null reference.
          FrameworkElement clickedButton = command.Element as FrameworkElement;
          // If the captured button is the application button we must count the click on it as a valid regonized user action
          IRadRibbonBar ribbonBar = translatorLocatorElement.CastAs<IRadRibbonBar>();
          IRadRibbonDropDownButton applicationButton = ribbonBar.ApplicationButtonElement;

          // A click counts only when its nearest drop-down button ancestor is the bar's
          // application button. Clicks on any other drop-down button are left for other
          // translators.
          if (clickedButton.Parent<IRadRibbonDropDownButton>() != null &&
            (clickedButton.Parent<IRadRibbonDropDownButton>()).Equals(applicationButton))
          {
            // The popup state is read at mouse down, before the click takes effect. An open popup
            // therefore records a Close, and a closed one records an Open.
            OpenCloseActionType openCloseActionType = applicationButton.DropDownPopupElement.IsOpen ?
              OpenCloseActionType.Close : OpenCloseActionType.Open;

            recordedDescriptor = new RibbonApplicationMenuToggleAction(translatorLocatorElement, openCloseActionType);

            return true;
          }
        }
      }

      // An out parameter must be assigned on every path, so it is set to null here whenever
      // nothing was recognized.
      recordedDescriptor = null;
      return false;
    }  

    #endregion //Public Methods
  }    
}
