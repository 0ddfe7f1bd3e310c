using System;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A size in document coordinates, in single precision.
    /// </summary>
    public struct SizeF : IEquatable<SizeF>
    {
        public static readonly SizeF Empty = new SizeF();

        private float width;
        private float height;

        public SizeF(float width, float height)
        {
            this.width = width;
            this.height = height;
        }

        public SizeF(SizeF size)
            : this(size.Width, size.Height)
        {
        }

        public bool IsEmpty
        {
            get { return this.width == 0f && this.height == 0f; }
        }

        public float Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        public float Height
        {
            get { return this.height; }
            set { this.height = value; }
        }

        public static SizeF operator +(SizeF left, SizeF right)
        {
            return new SizeF(left.Width + right.Width, left.Height + right.Height);
        }

        public static SizeF operator -(SizeF left, SizeF right)
        {
            return new SizeF(left.Width - right.Width, left.Height - right.Height);
        }

        public static bool operator ==(SizeF left, SizeF right)
        {
            return left.Width == right.Width && left.Height == right.Height;
        }

        public static bool operator !=(SizeF left, SizeF right)
        {
            return !(left == right);
        }

        public bool Equals(SizeF other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is SizeF && this == (SizeF)obj;
        }

        public override int GetHashCode()
        {
            return this.width.GetHashCode() ^ (this.height.GetHashCode() << 1);
        }

        public override string ToString()
        {
            return string.Format("{{Width={0}, Height={1}}}", this.width, this.height);
        }
    }
}
