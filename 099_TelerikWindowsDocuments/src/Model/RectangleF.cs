using System;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A rectangle in document coordinates, in single precision.
    /// </summary>
    public struct RectangleF : IEquatable<RectangleF>
    {
        public static readonly RectangleF Empty = new RectangleF();

        private float x;
        private float y;
        private float width;
        private float height;

        public RectangleF(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public RectangleF(PointF location, SizeF size)
            : this(location.X, location.Y, size.Width, size.Height)
        {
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

        /// <summary>
        /// Gets the point in the middle of the rectangle.
        /// </summary>
        public PointF Center
        {
            get { return new PointF(this.x + (this.width / 2), this.y + (this.height / 2)); }
        }

        public PointF Location
        {
            get { return new PointF(this.x, this.y); }
            set
            {
                this.x = value.X;
                this.y = value.Y;
            }
        }

        public SizeF Size
        {
            get { return new SizeF(this.width, this.height); }
            set
            {
                this.width = value.Width;
                this.height = value.Height;
            }
        }

        public float Left
        {
            get { return this.x; }
        }

        public float Top
        {
            get { return this.y; }
        }

        public float Right
        {
            get { return this.x + this.width; }
        }

        public float Bottom
        {
            get { return this.y + this.height; }
        }

        public bool IsEmpty
        {
            get { return this.width <= 0f || this.height <= 0f; }
        }

        public static RectangleF FromLTRB(float left, float top, float right, float bottom)
        {
            return new RectangleF(left, top, right - left, bottom - top);
        }

        public bool Contains(float x, float y)
        {
            return this.x <= x && x < this.x + this.width && this.y <= y && y < this.y + this.height;
        }

        public bool Contains(PointF point)
        {
            return this.Contains(point.X, point.Y);
        }

        public bool Contains(RectangleF rect)
        {
            return this.x <= rect.x && rect.x + rect.width <= this.x + this.width &&
                this.y <= rect.y && rect.y + rect.height <= this.y + this.height;
        }

        public bool IntersectsWith(RectangleF rect)
        {
            return rect.x < this.x + this.width && this.x < rect.x + rect.width &&
                rect.y < this.y + this.height && this.y < rect.y + rect.height;
        }

        public void Intersect(RectangleF rect)
        {
            this = RectangleF.Intersect(rect, this);
        }

        public static RectangleF Intersect(RectangleF a, RectangleF b)
        {
            float left = Math.Max(a.x, b.x);
            float right = Math.Min(a.x + a.width, b.x + b.width);
            float top = Math.Max(a.y, b.y);
            float bottom = Math.Min(a.y + a.height, b.y + b.height);
            if (right >= left && bottom >= top)
            {
                return new RectangleF(left, top, right - left, bottom - top);
            }

            return RectangleF.Empty;
        }

        public static RectangleF Union(RectangleF a, RectangleF b)
        {
            float left = Math.Min(a.x, b.x);
            float right = Math.Max(a.x + a.width, b.x + b.width);
            float top = Math.Min(a.y, b.y);
            float bottom = Math.Max(a.y + a.height, b.y + b.height);
            return new RectangleF(left, top, right - left, bottom - top);
        }

        public void Offset(float x, float y)
        {
            this.x += x;
            this.y += y;
        }

        public void Offset(PointF pos)
        {
            this.Offset(pos.X, pos.Y);
        }

        public void Inflate(float x, float y)
        {
            this.x -= x;
            this.y -= y;
            this.width += 2 * x;
            this.height += 2 * y;
        }

        /// <summary>
        /// A WPF rectangle as a rectangle of floats (an empty one as <see cref="Empty"/>).
        /// </summary>
        public static explicit operator RectangleF(System.Windows.Rect rect)
        {
            if (rect.IsEmpty)
            {
                return RectangleF.Empty;
            }

            return new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
        }

        public static bool operator ==(RectangleF left, RectangleF right)
        {
            return left.x == right.x && left.y == right.y && left.width == right.width && left.height == right.height;
        }

        public static bool operator !=(RectangleF left, RectangleF right)
        {
            return !(left == right);
        }

        public bool Equals(RectangleF other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is RectangleF && this == (RectangleF)obj;
        }

        public override int GetHashCode()
        {
            return this.x.GetHashCode() ^ (this.y.GetHashCode() << 7) ^ (this.width.GetHashCode() << 13) ^ (this.height.GetHashCode() << 21);
        }

        public override string ToString()
        {
            return string.Format("{{X={0}, Y={1}, Width={2}, Height={3}}}", this.x, this.y, this.width, this.height);
        }
    }
}
