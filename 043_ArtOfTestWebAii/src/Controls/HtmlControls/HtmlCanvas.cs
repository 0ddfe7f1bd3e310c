/*
 * Drives an HTML canvas's 2D drawing context from tests. Every Context2d member writes a
 * JavaScript expression that starts with getContext('2d') and hands it to the inherited GetValue;
 * getters convert the result, while setters and drawing methods discard it. The browser returns
 * the same context object for a canvas on every getContext('2d') call, so state set by one member,
 * such as FillStyle or a transform, carries over to later calls. Callers must therefore order
 * calls as the canvas API does: set styles, begin a path, add segments, then fill or stroke.
 * Numeric arguments are formatted with the invariant culture.
 */
using System;
using System.Globalization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    public class HtmlCanvas:HtmlContainerControl
    {
        #region Constructors
        public HtmlCanvas(Element  e) : base(e) { }
        public HtmlCanvas() : base() {}
        /// <summary>
        /// Validates after the base assignment that the newly assigned element is a canvas.
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateTag("canvas");
        }
        #endregion

       #region Common attributes

        public int Height
        {
            get
            {
                return GetValue<int>("height");
            }
            set
            {
                // Sets the DOM property directly. Under the canvas standard, assigning width or
                // height clears the bitmap and resets all context state, so set sizes before
                // drawing or saving state.
                GetValue<string>(string.Format("height={0}", value));
            }
        }
        public int Width
        {
            get
            {
                return GetValue<int>("width");
            }
            set
            {
                 GetValue<string>(string.Format("width={0}", value));
            }
        }

        #endregion
        
        /// <summary>
        /// Pushes the current styles, transform and clip onto the context's state stack; pair each
        /// call with a later Context2dRestore, which pops the most recently saved state.
        /// </summary>
        public void Context2dSave()
        {
            GetValue<string>("getContext('2d').save()");
        }
        public void Context2dRestore()
        {
            GetValue<string>("getContext('2d').restore()");
        }
        /// <summary>
        /// Numbers are formatted with the invariant culture, so 1.5 stays "1.5" whatever the
        /// current culture's decimal separator is.
        /// </summary>
        public void Context2dScale(double x,double y)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').scale({0}, {1})",x,y));
        }

        /// <summary>
        /// The angle is passed to rotate unchanged, so it is in radians: a quarter turn of 90
        /// degrees must be given as about 1.5708.
        /// </summary>
        public void Context2dRotate(double angle)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').rotate({0})", angle));
        }
        public void Context2dTranslate(double x, double y)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').translate({0}, {1})", x, y));
        }
        /// <summary>
        /// Multiplies the current transform by the matrix a to f, so repeated calls accumulate.
        /// Context2dSetTransform takes the same six values but replaces the transform outright.
        /// </summary>
        public void Context2dTransform(double a,double b,double c,double d,double e, double f)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').transform({0}, {1}, {2}, {3}, {4}, {5})", a,b,c,d,e,f));
        }
        public void Context2dSetTransform(double a, double b, double c, double d, double e, double f)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').setTransform({0}, {1}, {2}, {3}, {4}, {5})", a, b, c, d, e, f));
        }
        /// <summary>
        /// The canvas API ignores globalAlpha values outside 0 to 1, so setting 1.5 leaves the
        /// previous alpha in place and the getter still returns it.
        /// </summary>
        public double Context2dGlobalAlpha
        {
            get
            {
                return GetValue<double>("getContext('2d').globalAlpha");
            }
            set
            {
                GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').globalAlpha={0}", value));
            }
        }
        /// <summary>
        /// The value is placed in single quotes as a script string, such as 'source-over'; the
        /// getter returns the browser's current text for it.
        /// </summary>
        public string Context2dGlobalCompositOperation
        {
            get
            {
                return GetValue<string>("getContext('2d').globalCompositeOperation");
            }
            set
            {
                GetValue<string>(string.Format("getContext('2d').globalCompositeOperation='{0}'", value));
            }
        }
        /// <summary>
        /// Style strings are written inside quotes as given, so red becomes strokeStyle='red'. The
        /// getter returns the browser's serialised form, which for an opaque named color is a hex
        /// string such as #ff0000.
        /// </summary>
        public string Context2dStrokeStyle
        {
            get
            {
                return GetValue<string>("getContext('2d').strokeStyle");
            }
            set
            {
                GetValue<string>(string.Format("getContext('2d').strokeStyle='{0}'", value));
            }
        }
        public string Context2dFillStyle
        {
            get
            {
                return GetValue<string>("getContext('2d').fillStyle");
            }
            set
            {
                GetValue<string>(string.Format("getContext('2d').fillStyle='{0}'", value));
            }
        }
        /// <summary>
        /// Invariant formatting sends 0.5 as lineWidth=0.5; the canvas API ignores zero, negative
        /// and non-finite widths and keeps the old value.
        /// </summary>
        public double Context2dLineWidth
        {
            get
            {
                return GetValue<double>("getContext('2d').lineWidth");
            }
            set
            {
                GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').lineWidth={0}", value));
            }
        }
        public string Context2dLineCap
        {
            get
            {
                return GetValue<string>("getContext('2d').lineCap");
            }
            set
            {
                GetValue<string>(string.Format("getContext('2d').lineCap='{0}'", value));
            }
        }
        public string Context2dLineJoin
        {
            get
            {
                return GetValue<string>("getContext('2d').lineJoin");
            }
            set
            {
                GetValue<string>(string.Format("getContext('2d').lineJoin='{0}'", value));
            }
        }
        public double Context2dMiterLimit
        {
            get
            {
                return GetValue<double>("getContext('2d').miterLimit");
            }
            set
            {
                GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').miterLimit={0}", value));
            }
        }
        public double Context2dShadowOffsetX
        {
            get
            {
                return GetValue<double>("getContext('2d').shadowOffsetX");
            }
            set
            {
                GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').shadowOffsetX={0}", value));
            }
        }
        public double Context2dShadowOffsetY
        {
            get
            {
                return GetValue<double>("getContext('2d').shadowOffsetY");
            }
            set
            {
                GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').shadowOffsetY={0}", value));
            }
        }
        /// <summary>
        /// Blur, like the shadow offsets above, only shows once a visible Context2dShadowColor is
        /// set, since the default shadow color is fully transparent.
        /// </summary>
        public double Context2dShadowBlur
        {
            get
            {
                return GetValue<double>("getContext('2d').shadowBlur");
            }
            set
            {
                GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').shadowBlur={0}", value));
            }
        }
        public string Context2dShadowColor
        {
            get
            {
                return GetValue<string>("getContext('2d').shadowColor");
            }
            set
            {
                GetValue<string>(string.Format("getContext('2d').shadowColor='{0}'", value));
            }
        }

        /// <summary>
        /// The rectangle methods share the x, y, w, h argument order. ClearRect, FillRect and
        /// StrokeRect act on the bitmap at once, while Context2dRect only adds a rectangle to the
        /// current path.
        /// </summary>
        public void Context2dClearRect(double x,double y, double w,double h)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').clearRect({0}, {1}, {2}, {3})",x,y,w,h));
        }
        public void Context2dFillRect(double x, double y, double w, double h)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').fillRect({0}, {1}, {2}, {3})", x, y, w, h));
        }
        public void Context2dStrokeRect(double x, double y, double w, double h)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').strokeRect({0}, {1}, {2}, {3})", x, y, w, h));
        }
        /// <summary>
        /// Starts a new path, dropping earlier segments so a later Fill or Stroke does not redraw
        /// them.
        /// </summary>
        public void Context2dBeginPath()
        {
            GetValue<string>("getContext('2d').beginPath()");
        }
        public void Context2dClosePath()
        {
            GetValue<string>("getContext('2d').closePath()");
        }
        /// <summary>
        /// Path-building calls such as MoveTo, LineTo, the curve methods and the arc methods only
        /// add to the current path; nothing appears until Context2dFill or Context2dStroke is
        /// called.
        /// </summary>
        public void Context2dMoveTo(double x,double y)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').moveTo({0}, {1})", x,y));
        }
        public void Context2dLineTo(double x, double y)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').lineTo({0}, {1})", x, y));
        }
        public void Context2dQuadraticCurveTo(double cpx, double cpy, double x, double y)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').quadraticCurveTo({0}, {1}, {2}, {3})", cpx, cpy, x, y));
        }
        public void Context2dBezierCurveTo(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').bezierCurveTo({0}, {1}, {2}, {3}, {4}, {5})", cp1x, cp1y, cp2x, cp2y, x,y));
        }

        public void Context2dArcTo(double x1, double y1, double x2, double y2, double radius)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').arcTo({0}, {1}, {2}, {3}, {4})", x1,y1,x2,y2,radius));
        }
        public void Context2dRect(double x, double y, double w, double h)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').rect({0}, {1}, {2}, {3})", x, y, w, h));
        }
        /// <summary>
        /// anticlockwise goes through ToString().ToLower(), so true becomes the script literal true
        /// rather than True, which script would read as an undefined name. Angles are radians, so a
        /// full circle runs from 0 to about 6.2832.
        /// </summary>
        public void Context2dArc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise = false)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').arc({0}, {1}, {2}, {3}, {4}, {5})", x, y, radius, startAngle, endAngle,anticlockwise.ToString().ToLower()));
        }

        public void Context2dFill()
        {
            GetValue<string>("getContext('2d').fill()");
        }

        public void Context2dStroke()
        {
            GetValue<string>("getContext('2d').stroke()");
        }

        public void Context2dScrollPathIntoView()
        {
            GetValue<string>("getContext('2d').scrollPathIntoView()");
        }
        /// <summary>
        /// Makes the current path the clipping region for all later drawing; wrap it in
        /// Context2dSave and Context2dRestore to undo the clip.
        /// </summary>
        public void Context2dClip()
        {
            GetValue<string>("getContext('2d').clip()");
        }
        /// <summary>
        /// The browser tests whether point x, y lies inside the current path, and the answer comes
        /// back through GetValue as a bool.
        /// </summary>
        public bool Context2dIsPointInPath(double x,double y)
        {
            return GetValue<bool>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').isPointInPath({0}, {1})",x,y));
        }
        /// <summary>
        /// Takes a CSS font shorthand string such as 12px serif, written inside quotes; the browser
        /// ignores strings it cannot parse.
        /// </summary>
        public string Context2dFont
        {
            get
            {
                return GetValue<string>("getContext('2d').font");
            }
            set
            {
                GetValue<string>(string.Format("getContext('2d').font='{0}'", value));
            }
        }
        public string Context2dTextAlign
        {
            get
            {
                return GetValue<string>("getContext('2d').textAlign");
            }
            set
            {
                GetValue<string>(string.Format("getContext('2d').textAlign='{0}'", value));
            }
        }
        public string Context2dTextBaseline
        {
            get
            {
                return GetValue<string>("getContext('2d').textBaseline");
            }
            set
            {
                GetValue<string>(string.Format("getContext('2d').textBaseline='{0}'", value));
            }
        }
        /// <summary>
        /// Text goes inside single quotes with backslashes and apostrophes escaped, so the literal
        /// stays whole.
        /// </summary>
        public void Context2dFillText(string text,double x, double y)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').fillText('{0}', {1}, {2})", Javascript.Utils.EscapeString(text),x,y));
        }
        /// <summary>
        /// maxWidth is appended as a fourth argument; the browser narrows the text when it would
        /// otherwise be wider than that.
        /// </summary>
        public void Context2dFillText(string text, double x, double y,double maxWidth)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').fillText('{0}', {1}, {2}, {3})", Javascript.Utils.EscapeString(text), x, y,maxWidth));
        }
        /// <summary>
        /// Same argument handling as the three-argument Context2dFillText, but the glyphs are
        /// outlined with the current stroke style rather than filled.
        /// </summary>
        public void Context2dStrokeText(string text, double x, double y)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').strokeText('{0}', {1}, {2})", Javascript.Utils.EscapeString(text), x, y));
        }
        public void Context2dStrokeText(string text, double x, double y, double maxWidth)
        {
            GetValue<string>(string.Format(CultureInfo.InvariantCulture, "getContext('2d').strokeText('{0}', {1}, {2}, {3})", Javascript.Utils.EscapeString(text), x, y, maxWidth));
        }
    }
}
