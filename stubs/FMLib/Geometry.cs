// Stand-in for the maker's FMLib library, which can't be had: a small working replacement
// written from what this program calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using FMLib.MathStuff;

namespace FMLib.Geometry
{
    public struct Vector2
    {
        public double x;
        public double y;

        public Vector2(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public double Length
        {
            get { return Math.Sqrt(x * x + y * y); }
        }

        /// <summary>
        /// Angle from the +x axis, in degrees.
        /// </summary>
        public double PolarAngle
        {
            get { return Math.Atan2(y, x) * 180.0 / Math.PI; }
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public Vector2 TransformPoint(Matrix m)
        {
            float[] e = m.Elements;
            return new Vector2(e[0] * x + e[2] * y + e[4], e[1] * x + e[3] * y + e[5]);
        }
    }

    public class Line2
    {
        internal Vector2 s;
        internal Vector2 e;

        public Line2(Vector2 s, Vector2 e)
        {
            this.s = s;
            this.e = e;
        }

        /// <summary>
        /// The points where the segment s..e, ends included, meets the circle, in order from s.
        /// </summary>
        public List<Vector2> IntersectCircleSegment(Circle2 circle)
        {
            // Solves |s + t·(e - s) - center| = radius for t in [0, 1]; the small margin keeps an
            // end that lies on the circle despite rounding.
            Vector2 d = e - s;
            Vector2 f = s - circle.Center;
            double a = d.x * d.x + d.y * d.y;
            double b = 2.0 * (f.x * d.x + f.y * d.y);
            double c = f.x * f.x + f.y * f.y - circle.Radius * circle.Radius;
            double disc = b * b - 4.0 * a * c;

            List<Vector2> points = new List<Vector2>();
            if (a == 0.0 || disc < 0.0)
                return points;

            double root = Math.Sqrt(disc);
            foreach (double t in new double[] { (-b - root) / (2.0 * a), (-b + root) / (2.0 * a) })
            {
                if (t >= -1e-9 && t <= 1.0 + 1e-9 && (points.Count == 0 || root > 0.0))
                    points.Add(new Vector2(s.x + t * d.x, s.y + t * d.y));
            }
            return points;
        }
    }

    public class Circle2
    {
        public Vector2 Center;
        public double Radius;

        public Circle2(Vector2 center, double radius)
        {
            Center = center;
            Radius = radius;
        }
    }

    /// <summary>
    /// Type of GraphicViewControl.Marquee; this program sets no marquee.
    /// </summary>
    public class Rect2
    {
    }

    /// <summary>
    /// The arc from s to e that turns through Sweep degrees, counter-clockwise when positive; a
    /// sweep of 0 is the straight chord.
    /// </summary>
    public struct Arc3pt2
    {
        internal Vector2 s;
        internal Vector2 e;
        internal double Sweep;

        public Arc3pt2(Vector2 start, Vector2 end, double sweepDegrees)
        {
            s = start;
            e = end;
            Sweep = sweepDegrees;
        }

        internal List<Vector2> Points()
        {
            List<Vector2> points = new List<Vector2>();
            points.Add(s);
            double half = Math2.DegToRad(Sweep) / 2.0;
            if (Math.Abs(Math.Sin(half)) > 1e-12)
            {
                // The centre lies on the chord's perpendicular bisector, (chord / 2) / tan(sweep / 2)
                // to the left of s->e; each step turns s about it by an equal part of the sweep.
                Vector2 d = e - s;
                double k = 0.5 / Math.Tan(half);
                Vector2 c = new Vector2((s.x + e.x) / 2.0 - d.y * k, (s.y + e.y) / 2.0 + d.x * k);
                Vector2 r = s - c;
                int n = (int)Math.Ceiling(Math.Abs(Sweep) / 5.0);
                for (int i = 1; i < n; i++)
                {
                    double a = 2.0 * half * i / n;
                    points.Add(new Vector2(c.x + r.x * Math.Cos(a) - r.y * Math.Sin(a),
                                           c.y + r.x * Math.Sin(a) + r.y * Math.Cos(a)));
                }
            }
            points.Add(e);
            return points;
        }
    }

    /// <summary>
    /// A piece of a Poly2; StartPoint and EndPoint chain it to its neighbours.
    /// </summary>
    public abstract class Seg2
    {
        internal Vector2 s;
        internal Vector2 e;

        public Vector2 StartPoint
        {
            get { return s; }
        }

        public Vector2 EndPoint
        {
            get { return e; }
        }

        // Every field is a value, a string or an immutable Font, so the copy is deep.
        internal Seg2 Clone()
        {
            return (Seg2)MemberwiseClone();
        }

        /// <summary>
        /// Points along the piece, for drawing and for the extents.
        /// </summary>
        internal virtual List<Vector2> Points()
        {
            return new List<Vector2> { s, e };
        }

        internal virtual void Transform(Matrix m)
        {
            s = s.TransformPoint(m);
            e = e.TransformPoint(m);
        }

        /// <summary>
        /// How much the matrix scales lengths, negative when it mirrors.
        /// </summary>
        internal static double ScaleOf(Matrix m)
        {
            float[] el = m.Elements;
            double det = (double)el[0] * el[3] - (double)el[1] * el[2];
            return Math.Sign(det) * Math.Sqrt(Math.Abs(det));
        }
    }

    public class LineSeg2 : Seg2
    {
        public LineSeg2(Line2 line)
        {
            s = line.s;
            e = line.e;
        }
    }

    public class ArcSeg2 : Seg2
    {
        internal double Sweep;

        public ArcSeg2(Arc3pt2 arc)
        {
            s = arc.s;
            e = arc.e;
            Sweep = arc.Sweep;
        }

        internal override List<Vector2> Points()
        {
            return new Arc3pt2(s, e, Sweep).Points();
        }

        internal override void Transform(Matrix m)
        {
            base.Transform(m);
            if (ScaleOf(m) < 0.0)
                Sweep = -Sweep;
        }
    }

    /// <summary>
    /// A whole circle; its start and end are the centre.
    /// </summary>
    public class CircleSeg2 : Seg2
    {
        internal double Radius;

        public CircleSeg2(Circle2 circle)
        {
            s = e = circle.Center;
            Radius = circle.Radius;
        }

        internal override List<Vector2> Points()
        {
            List<Vector2> points = new List<Vector2>();
            for (int i = 0; i <= 72; i++)
            {
                double a = Math2.DegToRad(i * 5.0);
                points.Add(new Vector2(s.x + Radius * Math.Cos(a), s.y + Radius * Math.Sin(a)));
            }
            return points;
        }

        internal override void Transform(Matrix m)
        {
            base.Transform(m);
            Radius *= Math.Abs(ScaleOf(m));
        }
    }

    // The values are the DXF TEXT justification codes.
    public enum HorzAlignment
    {
        Left = 0
    }

    public enum VertAlignment
    {
        Bottom = 1
    }

    // The value is the DXF MTEXT attachment code.
    public enum TextPlacement
    {
        Middle = 5
    }

    /// <summary>
    /// One line of text at a point; its start and end are that point.
    /// </summary>
    public class TextSeg2 : Seg2
    {
        internal double Height;
        internal double WidthFactor;
        internal string Text;
        internal double Rotation;
        internal HorzAlignment HorzAlignment;
        internal VertAlignment VertAlignment;
        internal Font Font;

        public TextSeg2(Vector2 at, double height, double widthFactor, string text, double rotation,
                        HorzAlignment horzAlignment, VertAlignment vertAlignment, Font font)
        {
            s = e = at;
            Height = height;
            WidthFactor = widthFactor;
            Text = text;
            Rotation = rotation;
            HorzAlignment = horzAlignment;
            VertAlignment = vertAlignment;
            Font = font;
        }

        internal override List<Vector2> Points()
        {
            return new List<Vector2> { s };
        }

        internal override void Transform(Matrix m)
        {
            base.Transform(m);
            Height *= Math.Abs(ScaleOf(m));
            Rotation += Math.Atan2(m.Elements[1], m.Elements[0]) * 180.0 / Math.PI;
        }
    }

    /// <summary>
    /// Multi-line text, with the DXF MTEXT codes (\P, \f...;) in its string.
    /// </summary>
    public class MText : TextSeg2
    {
        internal TextPlacement Placement;

        public MText(Vector2 at, double height, string text, double rotation, TextPlacement placement)
            : base(at, height, 1.0, text, rotation, HorzAlignment.Left, VertAlignment.Bottom, null)
        {
            Placement = placement;
        }
    }

    /// <summary>
    /// A chain of segments, each starting where the one before it ends.
    /// </summary>
    public class Poly2
    {
        internal List<Seg2> segs = new List<Seg2>();

        public Poly2()
        {
        }

        /// <summary>
        /// Line segments through the points; closed adds the one from the last back to the first.
        /// </summary>
        public Poly2(List<Vector2> points, bool closed)
        {
            for (int i = 1; i < points.Count; i++)
                AddLast(new LineSeg2(new Line2(points[i - 1], points[i])));
            if (closed && points.Count > 2)
                AddLast(new LineSeg2(new Line2(points[points.Count - 1], points[0])));
        }

        public Seg2 First
        {
            get { return segs[0]; }
        }

        public Seg2 Last
        {
            get { return segs[segs.Count - 1]; }
        }

        public void AddFirst(Seg2 seg)
        {
            segs.Insert(0, seg);
        }

        public void AddLast(Seg2 seg)
        {
            segs.Add(seg);
        }

        /// <summary>
        /// Moves the other chain's segments onto the end of this one.
        /// </summary>
        public void Append(Poly2 poly)
        {
            segs.AddRange(poly.segs);
        }

        public Poly2 Clone()
        {
            Poly2 poly = new Poly2();
            foreach (Seg2 seg in segs)
                poly.AddLast(seg.Clone());
            return poly;
        }

        public void Transform(Matrix m)
        {
            foreach (Seg2 seg in segs)
                seg.Transform(m);
        }
    }
}
