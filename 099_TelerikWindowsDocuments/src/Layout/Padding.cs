using System;
using System.ComponentModel;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// The space around a part of the document (page margins, cell padding), in left, top, right, bottom order.
    /// </summary>
    [TypeConverter(typeof(PaddingConverter))]
    public struct Padding : IEquatable<Padding>
    {
        public static readonly Padding Empty = new Padding(0);

        public Padding(int all)
            : this(all, all, all, all)
        {
        }

        public Padding(int left, int top, int right, int bottom)
            : this()
        {
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
        }

        public Padding(Padding padding)
            : this(padding.Left, padding.Top, padding.Right, padding.Bottom)
        {
        }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        /// <summary>
        /// The padding of every side when all four are the same; -1 otherwise.
        /// </summary>
        public int All
        {
            get
            {
                return this.Left == this.Top && this.Left == this.Right && this.Left == this.Bottom ? this.Left : -1;
            }
        }

        public int Horizontal
        {
            get { return this.Left + this.Right; }
        }

        public int Vertical
        {
            get { return this.Top + this.Bottom; }
        }

        public static bool operator ==(Padding left, Padding right)
        {
            return left.Left == right.Left && left.Top == right.Top && left.Right == right.Right && left.Bottom == right.Bottom;
        }

        public static bool operator !=(Padding left, Padding right)
        {
            return !(left == right);
        }

        public bool Equals(Padding other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is Padding && this == (Padding)obj;
        }

        public override int GetHashCode()
        {
            return this.Left ^ (this.Top << 8) ^ (this.Right << 16) ^ (this.Bottom << 24);
        }

        public override string ToString()
        {
            return string.Format("{0},{1},{2},{3}", this.Left, this.Top, this.Right, this.Bottom);
        }
    }
}
