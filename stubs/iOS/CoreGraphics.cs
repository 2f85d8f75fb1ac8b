// Stand-in of iOS CoreGraphics: the points, sizes and rectangles views are framed with.
using System.Drawing;

namespace CoreGraphics
{
    public struct CGPoint
    {
        public static readonly CGPoint Empty = new CGPoint();
        public double X, Y;
        public CGPoint(double x, double y) { X = x; Y = y; }
    }

    public struct CGSize
    {
        public double Width, Height;
        public CGSize(double width, double height) { Width = width; Height = height; }
    }

    public struct CGRect
    {
        public static readonly CGRect Empty = new CGRect();
        /// <summary>
        /// These are plain double fields here, where Xamarin.iOS gives nfloat properties.
        /// </summary>
        public double X, Y, Width, Height;
        public CGRect(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
        public CGSize Size => new CGSize(Width, Height);
        public bool IsEmpty => Width <= 0 || Height <= 0;
        public static bool operator ==(CGRect a, CGRect b) => a.X == b.X && a.Y == b.Y && a.Width == b.Width && a.Height == b.Height;
        public static bool operator !=(CGRect a, CGRect b) => !(a == b);
        public override bool Equals(object obj) => obj is CGRect r && r == this;
        public override int GetHashCode() => (X, Y, Width, Height).GetHashCode();
        public static implicit operator CGRect(RectangleF r) => new CGRect(r.X, r.Y, r.Width, r.Height);
        public override string ToString() => $"{{{X}, {Y}, {Width}, {Height}}}";
    }
}
