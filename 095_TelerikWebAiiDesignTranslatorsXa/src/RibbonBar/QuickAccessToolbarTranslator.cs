namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
  using System.Windows.Forms;
  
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

  using Telerik.WebAii.Design.Translators.Xaml.ToolBar;
  #endregion //using

	/// <summary>
	/// RadControl for Silverlight locator for the QuickAccessToolBar control.
	/// </summary>
	public class QuickAccessToolbarTranslator : ToolBarTranslator
	{
		#region Private Members

    /// <summary>
    /// Built lazily on the first read of Locators and then cached for later calls.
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
            new XamlFindExpression(new[] { "XamlTagBase=quickaccesstoolbar" }) 
          };
        }
 
 				return this.findExpressions;
			}
		}

		public override System.Type ControlType 
		{
			get { return typeof(IQuickAccessToolBar); }
		}

		public override string Name { get { return "QuickAccessToolBar"; } }

		#region ParentLocators

		/// <summary>
		/// Gets a collection of the possible parent controls for this control.
		/// </summary>
		public override System.Type[] ParentLocators
		{
			get
			{
        // Only a ribbon bar is listed as a possible parent of the quick-access toolbar.
        return new System.Type[] { typeof(RibbonBarTranslator) };
			}
		}

		#endregion //ParentLocators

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
      // Only a left mouse down is considered here. Anything else returns false with a null
      // descriptor.
      if (command.Type == XamlCapturedCommand.CommandKind.MouseDown)
      {
        // We want to know when the button was clicked (e.g. mouse down on the button)
        if (command.Button == MouseButtons.Left)
        {
          // The as cast gives null when the captured element is not a FrameworkElement, and the
          // Parent call below then runs on null.
          FrameworkElement clickedButton = command.Element as FrameworkElement;

          // If the captured button is the application button we must count the click on it as a valid regonized user action
          IRadRibbonBar ribbonBar = translatorLocatorElement.Parent<IRadRibbonBar>();
          IRadRibbonDropDownButton applicationButton = ribbonBar.ApplicationButtonElement;

          // A click is recorded only when its nearest drop-down button ancestor equals the
          // application button.
          if (clickedButton.Parent<IRadRibbonDropDownButton>() != null &&
            (clickedButton.Parent<IRadRibbonDropDownButton>()).Equals(applicationButton))
          {
            // The popup state is read before the click applies, so an open popup records Close and
            // a closed one records Open.
            OpenCloseActionType openCloseActionType = applicationButton.DropDownPopupElement.IsOpen ?
              OpenCloseActionType.Close : OpenCloseActionType.Open;

            // The descriptor is built from the ribbon bar that hosts the located toolbar.
            recordedDescriptor = new RibbonApplicationMenuToggleAction((FrameworkElement)ribbonBar, openCloseActionType);

            return true;
          }
        }
      }

      // Assigned null on every path where nothing was recognized, as the out parameter requires.
      recordedDescriptor = null;
      return false;
    }  

		#endregion //Public Methods
	}    
}
