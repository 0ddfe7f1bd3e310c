using System;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A point in document coordinates, in single precision.
    /// </summary>
    public struct PointF : IEquatable<PointF>
    {
        public static readonly PointF Empty = new PointF();

        private float x;
        private float y;

        public PointF(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public bool IsEmpty
        {
            get { return this.x == 0f && this.y == 0f; }
        }

        public float X
        {
            get { return this.x; }
            set { this.x = value; }
        }

        public float Y
        {
            get { return this.y; }
            set { this.y = value; }
        }

        public static PointF operator +(PointF point, SizeF size)
        {
            return new PointF(point.X + size.Width, point.Y + size.Height);
        }

        public static PointF operator -(PointF point, SizeF size)
        {
            return new PointF(point.X - size.Width, point.Y - size.Height);
        }

        public static bool operator ==(PointF left, PointF right)
        {
            return left.X == right.X && left.Y == right.Y;
        }

        public static bool operator !=(PointF left, PointF right)
        {
            return !(left == right);
        }

        public bool Equals(PointF other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is PointF && this == (PointF)obj;
        }

        public override int GetHashCode()
        {
            return this.x.GetHashCode() ^ (this.y.GetHashCode() << 1);
        }

        public override string ToString()
        {
            return string.Format("{{X={0}, Y={1}}}", this.x, this.y);
        }
    }
}
