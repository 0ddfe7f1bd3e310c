/*
 * Provides the content of a fixed-size "Test Properties" modal dialog with OK and Cancel buttons,
 * built around a property grid whose data comes from a PreviewItemPropertiesModel set as
 * DataContext. The constructor loads the shared theme styles before building the XAML content. The
 * grid's event handlers show the description panel only while a property is selected. They also
 * switch the grid's inner ScrollViewers off content scrolling, once when the grid loads and again
 * on the first layout pass after each regrouping.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows;

using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using System.Windows.Forms;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
  /// <summary>
  /// Interaction logic for PreviewItemPropertiesView.xaml
  /// </summary>
  public partial class PreviewItemPropertiesView: ModalDialogContentBase
  {
    /// <summary>
    /// Null when DataContext is unset or holds another type.
    /// </summary>
    public PreviewItemPropertiesModel Model
    {
      get
      {
        return DataContext as PreviewItemPropertiesModel;
      }
    }

    #region ctor

    /// <summary>
    /// Constructor
    /// </summary>
    public PreviewItemPropertiesView()
    {
      // Runs before InitializeComponent so the styles are already loaded when the XAML content is
      // built.
      Telerik.TestStudio.BaseUI.UI.StylesLoader.LoadStylesForNonStandalone(this,
        "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml",
        "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PropertyGridStyles.xaml",
        "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/CustomScrollViewerStyles.xaml",
        "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ListBoxStyles.xaml",
        "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/LayoutStyles.xaml",
        "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PathStyles.xaml");

      InitializeComponent();
    }

    #endregion ctor

    #region ModalDialogContentBase members

    /// <summary>
    /// No follow-up is needed when the dialog closes, so both the chosen result and the cancel flag
    /// are ignored.
    /// </summary>
    public override void OnPostPrompt(DialogResult prompt, bool closeCancelled)
    {
    }

    public override string Title
    {
      get
      {
        return "Test Properties";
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
      return new DialogResult[]
      {
        DialogResult.OK,
        DialogResult.Cancel,
      };
    }

    #endregion ModalDialogContentBase members

    /// <summary>
    /// SelectionChanged event handler
    /// </summary>
    private void propertyGrid_SelectionChanged(object sender, Telerik.Windows.Controls.SelectionChangeEventArgs e)
    {
      // For example, clicking a property shows its description, and clearing the selection
      // collapses the panel again.
      if (propertyGrid.SelectedPropertyDefinitions.Count > 0)
      {
        propertyGrid.DescriptionPanelVisibility = Visibility.Visible;
      }
      else
      {
        propertyGrid.DescriptionPanelVisibility = Visibility.Collapsed;
      }
    }

    /// <summary>
    /// Loaded event handler
    /// </summary>
    private void propertyGrid_Loaded(object sender, RoutedEventArgs e)
    {
      // With CanContentScroll false, WPF scrolls these viewers by pixels instead of by whole
      // items.
      foreach (var viewer in propertyGrid.ChildrenOfType<ScrollViewer>())
      {
        viewer.CanContentScroll = false;
      }
    }

    /// <summary>
    /// Grouped event handler
    /// </summary>
    private void propertyGrid_Grouped(object sender, Telerik.Windows.RadRoutedEventArgs e)
    {
      // Defers the ScrollViewer change to the next layout pass, after the grouped content has been
      // laid out.
      this.propertyGrid.LayoutUpdated += this.propertyGrid_LayoutUpdated;
    }

    /// <summary>
    /// LayoutUpdated event handler
    /// </summary>
    private void propertyGrid_LayoutUpdated(object sender, EventArgs e)
    {
      // Unsubscribing first makes this run once per grouping; LayoutUpdated fires on every layout
      // pass and would otherwise repeat the tree walk each time.
      this.propertyGrid.LayoutUpdated -= this.propertyGrid_LayoutUpdated;

      foreach (var viewer in this.propertyGrid.ChildrenOfType<ScrollViewer>())
      {
        viewer.CanContentScroll = false;
      }
    }
  }
}
