/*
 * Hosts a UserControl in a StandaloneHostWindow and places it centered over an owner window
 * identified by a native handle. The constructor adds the content and reads the owner's screen
 * rectangle, then sets Left and Top once. Show opens the window modally. The remaining members
 * pass title, resize and size settings straight through to the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.Common.Surface;
using ArtOfTest.Common.Win32;

namespace ArtOfTest.Common.Surface
{
  internal class HostWindowWrapper
  {
    StandaloneHostWindow _window;
    UserControl _windowContent;
    public HostWindowWrapper(UserControl content, IntPtr owner)
    {
      _window = new ArtOfTest.Common.Surface.StandaloneHostWindow();
      _windowContent = content;
      _window.AddChild(_windowContent);
      _window.ShowInTaskbar = true;
      _window.WindowStartupLocation = WindowStartupLocation.Manual;

      ArtOfTest.Common.Win32.Window ownerWindow = new ArtOfTest.Common.Win32.Window(owner);
      var rect = ownerWindow.Rectangle;
      // Centering uses the window's Width and Height as they are at construction, so a later Size
      // change does not recenter it; e.g. owner X=100, Width=800, window Width=300 gives
      // 100+400-150=350.
      int x = ((rect.X + rect.Width / 2) - ((int)(_window.Width / 2)));
      int y = ((rect.Y + rect.Height / 2) - ((int)(_window.Height / 2)));
      _window.Left = x;
      _window.Top = y;
    }

    public void Show()
    {
      // ShowDialog blocks the caller until the window closes.
      _window.ShowDialog();
    }
    public void Hide()
    {
      _window.Hide();
    }

    public void Close()
    {
      _window.Close();
    }

    public string Title { get { return _window.Title; } set { _window.Title = value; } }
    public System.Windows.ResizeMode ResizeMode { get { return _window.ResizeMode; } set { _window.ResizeMode = value; } }
    public System.Windows.SizeToContent SizeToContent { get { return _window.SizeToContent; } set { _window.SizeToContent = value; } }
    public System.Windows.Size Size
    {
      get { return new System.Windows.Size(_window.Width, _window.Height); }
      set
      {
        _window.Width = value.Width;
        _window.Height = value.Height;
      }
    }
  }
}
