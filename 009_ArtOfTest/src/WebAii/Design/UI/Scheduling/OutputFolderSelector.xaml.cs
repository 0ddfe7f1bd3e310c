/*
 * Lets the user choose an output folder in a WPF control, either by typing into a text box or
 * through the Windows Forms folder browser. FolderPath reads and writes that text box directly, so
 * it returns typed text without any checks.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Windows.Forms;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
  public partial class OutputFolderSelector : System.Windows.Controls.UserControl
  {
    public string MainLabel
    {
      get
      {
        return mainLabel.Text;
      }
      set
      {
        mainLabel.Text = value;
      }
    }
    public OutputFolderSelector()
    {
      InitializeComponent();
    }

    public string FolderPath
    {
      get
      {
        return tbRootFolder.Text;
      }
      set
      {
        tbRootFolder.Text = value;
      }
    }

    private void btnFolderSelect_Click(object sender, RoutedEventArgs e)
    {
      FolderBrowserDialog fbd = new FolderBrowserDialog();
      System.Windows.Forms.DialogResult dr = fbd.ShowDialog();
      if (dr == System.Windows.Forms.DialogResult.OK)
      {
        // A selection that begins with two backslashes, as network share paths do, is rejected
        // with an error, and the text box keeps its old value. A cancelled dialog also changes
        // nothing.
        if (fbd.SelectedPath.ToLower().StartsWith("\\\\")) // UNC Path
        {
          MessageBoxes.ShowErrorDialog("The Output path should be absolute!");
          return;
        }
        tbRootFolder.Text = fbd.SelectedPath;
      }
    }
  }


}
