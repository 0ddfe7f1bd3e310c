/*
 * Describes a named time marker with a brush and provides predefined Free, OutOfOffice, Busy and
 * Tentative markers. The static constructor builds the first three once, each with a vertical
 * two-color gradient, while Tentative builds a new striped marker on every read. Colors come from
 * "#AARRGGBB" strings parsed by GetColorFromCode. Equality and hashing use only the marker name,
 * so a marker created elsewhere with the same name equals the predefined one.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class TimeMarker : ITimeMarker, IEquatable<ITimeMarker>
    {
        static TimeMarker()
        {
            // Runs once before the type is first used, so these three markers are shared
            // instances.
            TimeMarker.Free = new TimeMarker("Free", GetTimeMarkerBrush("#FF00C800", "#FF1E841E", new Point(.5, 0), new Point(.5, 1)));
            TimeMarker.OutOfOffice = new TimeMarker("OutOfOffice", GetTimeMarkerBrush("#FFFFF502", "#FFF1A202", new Point(.5, 0), new Point(.5, 1)));
            TimeMarker.Busy = new TimeMarker("Busy", GetTimeMarkerBrush("#FFFF0606", "#FFBF0303", new Point(.5, 0), new Point(.5, 1)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeMarker"/> class.
        /// </summary>
        public TimeMarker(string name, Brush brush)
        {
            this.TimeMarkerName = name;
            this.TimeMarkerBrush = brush;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeMarker"/> class.
        /// </summary>
        public TimeMarker()
        {
        }

        /// <summary>
        /// Gets the Free marker.
        /// </summary>
        public static TimeMarker Free { get; private set; }

        /// <summary>
        /// Gets the OutOfOffice marker.
        /// </summary>
        public static TimeMarker OutOfOffice { get; private set; }

        /// <summary>
        /// Gets the Busy marker.
        /// </summary>
        public static TimeMarker Busy { get; private set; }

        /// <summary>
        /// Gets the Tentative marker.
        /// </summary>
        public static TimeMarker Tentative
        {
            get
            {
                // Absolute mapping with a repeating spread lays the gradient along a short
                // diagonal from (2,2) to (9,9) and repeats it across the whole area, which
                // produces diagonal stripes.
                LinearGradientBrush linearGradient = new LinearGradientBrush()
                {
                    StartPoint = new Point(2, 2),
                    EndPoint = new Point(9, 9),
                    SpreadMethod = GradientSpreadMethod.Repeat,
                    MappingMode = BrushMappingMode.Absolute,
                    GradientStops = new GradientStopCollection 
                {
                    new GradientStop { Offset = 0.0, Color = GetColorFromCode("#FF05529D") },
                    new GradientStop { Offset = 1, Color = GetColorFromCode( "#FF05529D")},
                    new GradientStop { Offset = .25, Color = Colors.White },
                    new GradientStop { Offset = .50, Color = GetColorFromCode( "#FF05529D") },
                    new GradientStop { Offset = .741, Color = Colors.White}
                }
                };
                // A new brush and a new marker are created on each read, so two reads give
                // different objects that still compare equal by name.
                return new TimeMarker("Tentative", linearGradient);
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string TimeMarkerName { get; set; }

        /// <summary>
        /// Gets or sets the brush.
        /// </summary>
        public Brush TimeMarkerBrush { get; set; }


        /// <summary>
        /// The argument is cast to TimeMarker, so other ITimeMarker implementations passed as
        /// object compare false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as TimeMarker);
        }

        #region IEquatable<ITimeMarker> Members

        public bool Equals(ITimeMarker other)
        {
            return other != null && other.TimeMarkerName == this.TimeMarkerName;
        }

        #endregion

        /// <summary>
        /// Uses the name's hash so that equal names hash alike; with a null or empty name it falls
        /// back to the object's identity hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (!string.IsNullOrEmpty(this.TimeMarkerName))
            {
                return this.TimeMarkerName.GetHashCode();
            }

            return base.GetHashCode();
        }

        private static Color GetColorFromCode(string value)
        {
            // Reads two hex digits at a time after the leading character: "#80102030" gives
            // a=0x80=128, r=0x10=16, g=0x20=32 and b=0x30=48. Shorter strings throw
            // ArgumentOutOfRangeException, and non-hex digits throw FormatException.
            byte a = Convert.ToByte(value.Substring(1, 2), 16);
            byte r = Convert.ToByte(value.Substring(3, 2), 16);
            byte g = Convert.ToByte(value.Substring(5, 2), 16);
            byte b = Convert.ToByte(value.Substring(7, 2), 16);
            return Color.FromArgb(a, r, g, b);
        }

        private static LinearGradientBrush GetTimeMarkerBrush(string color1, string color2, Point start, Point end)
        {
            // Start and end are assigned crosswise, so the gradient runs from end to start. With
            // the (.5,0) and (.5,1) points used above, color2 at offset 0 sits at the bottom and
            // color1 at offset 1 sits at the top.
            LinearGradientBrush linearGradient = new LinearGradientBrush()
            {
                EndPoint = start,
                StartPoint = end,
                GradientStops = new GradientStopCollection 
                {
                    new GradientStop { Offset = 1.0, Color = GetColorFromCode(color1) },
                    new GradientStop { Offset = 0.0, Color = GetColorFromCode(color2) },
                }
            };

            return linearGradient;
        }
    }
}
