/*
 * WPF window that holds one UserControl as its child and handles AddChild calls made from threads
 * other than its own.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ArtOfTest.Common.Surface
{
  /// <summary>
  /// Interaction logic for StandaloneHostWindow.xaml
  /// </summary>
  public partial class StandaloneHostWindow : Window
  {
    private Action<StandaloneHostWindow, UserControl> AddChildDelegate = (w, c) => w.AddChild(c);
    public StandaloneHostWindow()
    {
      InitializeComponent();
    }

    internal void AddChild(UserControl child)
    {
      // Off the window's thread, Invoke runs AddChild again on the dispatcher thread and waits
      // until the child has been added.
      if (this.CheckAccess())
      {
        base.AddChild(child);
      }
      else this.Dispatcher.Invoke(AddChildDelegate, this, child);
    }
  }
}
