/*
 * Holds the drawing options an annotator reads: outline color and width, message font, background
 * color and alpha, padding, message position and a display time. Each property reads or writes its
 * field directly with no checks, so any value is stored as given. Fields a constructor does not
 * take keep their initializer defaults.
 */
using ArtOfTest.Common;
using Microsoft.Win32;
using System.Drawing;

namespace ArtOfTest.WebAii.Win32
{
	public class AnnotatorSettings
	{
		private Color _color = Color.Red;
		private float _borderWidth = 3;

		private string _fontFamilyName = "Tahoma";
		private float _fontemSize = 12;
		private FontStyle _fontStyle = FontStyle.Bold;
		private bool _showAnnotationMessage = true;
		private Color _bgColor = Color.Yellow;
		/// <summary>
		/// 250 on System.Drawing's 0–255 alpha scale leaves the background almost opaque.
		/// </summary>
		private int _backgroundAlpha = 250;
		private OffsetReference _infoLocation = OffsetReference.TopCenter;
		private int _borderPadding = 4;
		/// <summary>
		/// No constructor sets this, so only the CustomDisplayTime setter moves it off 1000.
		/// </summary>
		private int _customHangTime = 1000;

		/// <summary>
		/// Only outline color and width change; the message still defaults to bold 12-point Tahoma
		/// on yellow.
		/// </summary>
		public AnnotatorSettings(Color color, float borderWidth)
		{
			_color       = color;
			_borderWidth = borderWidth;
		}

		/// <summary>
		/// Takes every field but the display time; borderPadding comes before infoLocation here.
		/// </summary>
		public AnnotatorSettings(Color color, float borderWidth, string fontFamilyName, float fontemSize, FontStyle fontStyle, bool ShowAnnotationMessage, Color backgroundColor, int backgroundAlpha, int borderPadding, OffsetReference infoLocation)
		{
			_color               = color;
			_borderWidth         = borderWidth;
			_fontFamilyName      = fontFamilyName;
			_fontemSize          = fontemSize;
			_fontStyle           = fontStyle;
			_showAnnotationMessage = ShowAnnotationMessage;
			_bgColor             = backgroundColor;
			_backgroundAlpha     = backgroundAlpha;
			_infoLocation        = infoLocation;
			_borderPadding       = borderPadding;
		}

		/// <summary>
		/// Keeps all defaults: a red border 3 wide, with the message shown at top center.
		/// </summary>
		public AnnotatorSettings()
		{
		}

		public Color Color
		{
			get {return _color;}
			set {_color = value;}
		}

		public int CustomDisplayTime
		{
			get { return _customHangTime; }
			set { _customHangTime = value; }
		}

		public int BorderPadding
		{
			get {return _borderPadding;}
			set {_borderPadding = value;}
		}

		public float BorderWidth
		{
			get {return _borderWidth;}
			set {_borderWidth = value;}
		}

		public string FontFamilyName
		{
			get{return _fontFamilyName;}
			set{_fontFamilyName = value;}
		}

		public float FontemSize
		{
			get {return _fontemSize;}
			set {_fontemSize = value;}
		}

		public FontStyle FontStyle
		{
			get{return _fontStyle;}
			set{_fontStyle = value;}
		}

		public bool ShowAnnotationMessage
		{
			get {return _showAnnotationMessage;}
			set {_showAnnotationMessage = value;}
		}

		public Color BackColor
		{
			get {return _bgColor;}
			set {_bgColor = value;}
		}

		public int BackColorAlpha
		{
			get {return _backgroundAlpha;}
			set {_backgroundAlpha = value;}
		}

		public OffsetReference InfoMessageLocation
		{
			get {return _infoLocation;}
			set {_infoLocation = value;}
		}
	}
}
