/*
 * Holds up to four brushes for one palette slot: a fill, a stroke, and an additional fill and
 * stroke. Constructors set any brush they are not given to null. The == and != operators compare
 * the four brushes by reference. Equals and GetHashCode keep the ValueType behavior.
 */
using System;
using System.Windows.Media;

namespace Telerik.Windows.Controls.ChartView {
    /// <summary>
    /// Because this is a struct, setting a property on a copy, such as one read from a collection,
    /// leaves the stored entry unchanged.
    /// </summary>
    public struct PaletteEntry {
        private Brush fill;
        private Brush stroke;
        private Brush additionalFill;
        private Brush additionalStroke;

        /// <summary>
        /// Only the fill is given; stroke, additional fill and additional stroke start as null.
        /// </summary>
        public PaletteEntry(Brush fill) {
            this.fill = fill;
            this.stroke = null;
            this.additionalFill = null;
            this.additionalStroke = null;
        }

        public PaletteEntry(Brush fill, Brush stroke) {
            this.fill = fill;
            this.stroke = stroke;
            this.additionalFill = null;
            this.additionalStroke = null;
        }

        public PaletteEntry(Brush fill, Brush stroke, Brush additionalFill) {
            this.fill = fill;
            this.stroke = stroke;
            this.additionalFill = additionalFill;
            this.additionalStroke = null;
        }

        public PaletteEntry(Brush fill, Brush stroke, Brush additionalFill, Brush additionalStroke) {
            this.fill = fill;
            this.stroke = stroke;
            this.additionalFill = additionalFill;
            this.additionalStroke = additionalStroke;
        }

        public Brush Fill {
            get {
                return this.fill;
            }
            set {
                this.fill = value;
            }
        }

        public Brush Stroke {
            get {
                return this.stroke;
            }
            set {
                this.stroke = value;
            }
        }

        public Brush AdditionalFill {
            get {
                return this.additionalFill;
            }
            set {
                this.additionalFill = value;
            }
        }

        public Brush AdditionalStroke {
            get {
                return this.additionalStroke;
            }
            set {
                this.additionalStroke = value;
            }
        }

        public static bool operator ==(PaletteEntry entry1, PaletteEntry entry2) {
            // Two nulls count as equal. For example, two entries built as new PaletteEntry(b) with
            // the same brush instance b are equal, but two separately created brushes of the same
            // color are not.
            return  object.ReferenceEquals(entry1.fill, entry2.fill) &&  object.ReferenceEquals(entry1.stroke, entry2.stroke) &&  object.ReferenceEquals(entry1.additionalFill, entry2.additionalFill) &&  object.ReferenceEquals(entry1.additionalStroke, entry2.additionalStroke);
        }

        public static bool operator !=(PaletteEntry entry1, PaletteEntry entry2) {
            return !(entry1 == entry2);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public override bool Equals(object obj) {
            return base.Equals(obj);
        }
    }
}
