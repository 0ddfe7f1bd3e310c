/*
 * Draws an annotation rectangle and a message tooltip for an adorner window, in one of two modes
 * fixed at construction. In the default mode the rectangle is the Rect element, placed with canvas
 * coordinates. In edge mode a transparent, always-open tooltip holding a bordered Border is offset
 * relative to this control instead. ApplySettings styles the active rectangle and the message,
 * SetRectPosition and ShowMessage place and open them, MeasureString sizes text in the message's
 * current font, and Clear closes and collapses both.
 */
using ArtOfTest.Common.Win32;
using System.Drawing;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Point = System.Drawing.Point;
using System.Windows.Controls;
using System.Globalization;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Windows.Size;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Win32
{
  public partial class AnnotatorUI : UserControl, IAdornerWindowContent
  {
    /// <summary>
    /// Set as this control's ToolTip; StaysOpen keeps it visible until Clear closes it.
    /// </summary>
    private ToolTip _message;

    private TextBlock _textBlock;

    /// <summary>
    /// Chooses, for every method below, whether the Rect element or the _toolTip/_rect pair is
    /// used.
    /// </summary>
    private bool _isEdge;

    /// <summary>
    /// Created only in edge mode and null otherwise, so each use sits behind an _isEdge check.
    /// </summary>
    private System.Windows.Controls.ToolTip _toolTip;
    private System.Windows.Controls.Border _rect;

    public AnnotatorUI(bool isEdge)
    {
      
      _isEdge = isEdge;
      InitializeComponent();
      _message = new ToolTip();
      _message.StaysOpen = true;
      this.ToolTip = _message;
      _textBlock = new TextBlock();
      _message.Content = _textBlock;


      if (_isEdge)
      {
        _toolTip = new System.Windows.Controls.ToolTip();
        _toolTip.StaysOpen = true;
        _rect = new System.Windows.Controls.Border();
        _toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.RelativePoint;
        _toolTip.PlacementTarget = this;
        _rect.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Red);
        _rect.BorderThickness = new System.Windows.Thickness(1);
        _rect.CornerRadius = new CornerRadius(2);
        // No border and a transparent background, so only the red outline of _rect shows.
        _toolTip.ClipToBounds = true;
        _toolTip.BorderThickness = new System.Windows.Thickness(0);
        _toolTip.Content = _rect;
        _toolTip.Background = System.Windows.Media.Brushes.Transparent;
      }
    }

    public void ApplySettings(AnnotatorSettings settings)
    {
      if (_isEdge)
      {
        _rect.BorderBrush = new SolidColorBrush(ArtOfTest.Common.Utils.ConvertToMediaColor(settings.Color));
        _rect.BorderThickness = new Thickness((double)settings.BorderWidth);
      }
      else
      {
        Rect.BorderBrush = new SolidColorBrush(ArtOfTest.Common.Utils.ConvertToMediaColor(settings.Color));
        Rect.BorderThickness = new Thickness((double)settings.BorderWidth);
      }

      _message.FontFamily = new System.Windows.Media.FontFamily(settings.FontFamilyName);
      _message.FontSize = settings.FontemSize;
      _message.FontStyle = FontStyles.Normal; 
      // Matches exact values only, so a combined style such as Bold | Italic hits no case; only
      // FontStyle is reset to Normal beforehand, while FontWeight and TextDecorations keep earlier
      // values.
      switch (settings.FontStyle)
      {
        case System.Drawing.FontStyle.Bold:
          _message.FontWeight = FontWeights.Bold;
          break;
        case System.Drawing.FontStyle.Italic:
          _message.FontStyle = FontStyles.Italic;
          break;
        case System.Drawing.FontStyle.Strikeout:
          _textBlock.TextDecorations = TextDecorations.Strikethrough;
          break;
        case System.Drawing.FontStyle.Underline:
          _textBlock.TextDecorations = TextDecorations.Underline;
          break;
      }
      // RelativePoint makes the offsets given to ShowMessage relative to this control.
      _message.Placement = PlacementMode.RelativePoint;
      _message.PlacementTarget = this;
      _message.Background = new SolidColorBrush(ArtOfTest.Common.Utils.ConvertToMediaColor(settings.BackColor));
      _message.Foreground = new SolidColorBrush(ArtOfTest.Common.Utils.ConvertToMediaColor(settings.Color)); 
    }

    public void SetRectPosition(Rectangle pos)
    {
      if (_isEdge)
      {
        _rect.Width = pos.Width;
        _rect.Height = pos.Height;
        // Shifts the popup left 5 and up 3; a rectangle at (100, 50) gives offsets (95, 47).
        _toolTip.HorizontalOffset = pos.Left - 5;
        _toolTip.VerticalOffset = pos.Top - 3;
        // Opens once; later calls only move and resize the open popup.
        if (!_toolTip.IsOpen)
        {
          _toolTip.IsOpen = true;
        }
      }
      else
      {
        // Default mode positions Rect through Canvas attached properties rather than offsets.
        Canvas.SetLeft(Rect, pos.Left);
        Canvas.SetTop(Rect, pos.Top);
        Rect.Width = pos.Width;
        Rect.Height = pos.Height;
      }
    }

    public void ShowMessage(string message, System.Windows.Point location)
    {
      _textBlock.Text = message;
      _message.HorizontalOffset = location.X;
      _message.VerticalOffset = location.Y;
      if (!_message.IsOpen)
      {
        _message.IsOpen = true;
      }
    }

    public System.Drawing.SizeF MeasureString(string message)
    {
      // Builds the typeface from the message tooltip's font, so results track the latest
      // ApplySettings, measured left to right in the current UI culture.
      var dv =  new FormattedText(message,
                          CultureInfo.CurrentUICulture,
                          FlowDirection.LeftToRight,
                          new Typeface(_message.FontFamily, 
                          _message.FontStyle, 
                          _message.FontWeight, 
                          _message.FontStretch), 
                          _message.FontSize, 
                          _message.Foreground);
      return new System.Drawing.SizeF((float)dv.Width, (float)dv.Height);
    }

    public void Clear()
    {
      // Edge mode collapses its popup rectangle, and Rect is still zeroed below in both modes.
      if (_isEdge)
      {
        _toolTip.IsOpen = false;
        _rect.Height = 0d;
        _rect.Width = 0;
      }
      _message.IsOpen = false;
      Rect.Height = 0d;
      Rect.Width = 0d;
    }

    #region IAdornerWindowContent Members

    public Thumb Thumb
    {
      // Returns null, so no drag thumb is offered to the adorner window.
      get { return null; }
    }




    /// <summary>
    /// Forwards straight to RenderTransform.
    /// </summary>
    public Transform Transform
    {
      get
      {
        return RenderTransform;
      }

      set
      {
        RenderTransform = value;
      }
    }

   

    #endregion
    /// <summary>
    /// Hides the inherited member; gives the screen position of the control's top-left corner,
    /// truncated so 10.7 becomes 10.
    /// </summary>
    public new Point Location
    {
      get {
        var p = PointToScreen(new System.Windows.Point(0, 0));
        return new Point((int)p.X, (int)p.Y);
      }
    }

    public new System.Drawing.Size Size
    {
      // Truncates the rendered size the same way, so 120.9 wide reports 120.
      get { return new System.Drawing.Size((int)RenderSize.Width,(int)RenderSize.Height); }
    }
  }
}
