using System.Windows.Automation;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
  /// <summary>
  /// This interface defines the members needed to create a
  /// Win32Dialog object based on UIAutomation.
  /// </summary>
  internal interface IDialogUIAutomation : IDialog
  {

    #region Methods
    /// <summary>
    /// Determines if a UIAutomationElement qualifies as a MatchingDialog to this Detector.
		/// </summary>
		bool MatchesUIAutomationElement(AutomationElement element);

    #endregion
  }
}
