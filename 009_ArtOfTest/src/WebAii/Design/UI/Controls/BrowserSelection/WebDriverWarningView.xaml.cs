/*
 * Modal dialog content titled "Application requirements" that cannot be resized, offers only an OK
 * button, and opens a clicked hyperlink's address through the operating system.
 */
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using System.Windows.Forms;
using System.Windows;

namespace ArtOfTest.WebAii.Design.UI.Controls.BrowserSelection
{
  ///<summary>
  ///Interaction logic for WebDriverWarningView.xaml
  ///</summary>
  public partial class WebDriverWarningView : ModalDialogContentBase
  {
    public WebDriverWarningView()
    {
      InitializeComponent();
    }

    private void Hyperlink_Click(object sender, RoutedEventArgs e)
    {
      // The address comes from whichever Hyperlink raised the click, so any link wired to this
      // handler works.
      var website = ((System.Windows.Documents.Hyperlink)sender).NavigateUri.ToString();
      try
      {
        // Failures to launch the address are reported rather than propagated to the dialog.
        System.Diagnostics.Process.Start(website);
      }
      catch (System.Exception ex)
      {
        ArtOfTest.Common.TraceInfo.TestStudio.ReportException(ex);
      }      
    }

    public override string Title
    {
      get
      {
        return "Application requirements";
      }
    }

    public override bool CanResize
    {
      get
      {
        return false;
      }
    }

    public override DialogResult[] GetButtons()
    {
      return new DialogResult[] { DialogResult.OK };
    }
  }
}
