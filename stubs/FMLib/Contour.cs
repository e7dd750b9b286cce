// Stand-in for the maker's FMLib library, which can't be had: a small working replacement
// written from what this program calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;

using FMLib.MathStuff;
using FMLib.Geometry;

namespace FMLib.Contour
{
    public class PenStyle
    {
        public DashStyle DashStyle = DashStyle.Solid;
    }

    /// <summary>
    /// Polylines drawn alike and saved on one layer, named after the contour.
    /// </summary>
    public class Contour : List<Poly2>
    {
        public string Name;
        public Color Color = Color.Black;
        /// <summary>
        /// Pen width in drawing units; a negative value is that many pixels whatever the zoom.
        /// </summary>
        public double LineWidth;
        public PenStyle PenStyle = new PenStyle();
        /// <summary>
        /// How near two ends must be to count as one point.
        /// </summary>
        public double Closeness;

        public void AddLast(Poly2 poly)
        {
            Add(poly);
        }

        public Contour Clone()
        {
            Contour contour = new Contour();
            contour.Name = Name;
            contour.Color = Color;
            contour.LineWidth = LineWidth;
            contour.PenStyle.DashStyle = PenStyle.DashStyle;
            contour.Closeness = Closeness;
            foreach (Poly2 poly in this)
                contour.Add(poly.Clone());
            return contour;
        }

        /// <summary>
        /// Joins the polylines whose ends meet within Closeness, each chain growing at either end
        /// until no other polyline fits on.
        /// </summary>
        public void Coalesce()
        {
            List<Poly2> rest = new List<Poly2>(this);
            Clear();
            while (rest.Count > 0)
            {
                Poly2 chain = rest[0];
                rest.RemoveAt(0);
                for (int i = 0; i < rest.Count; i++)
                {
                    if (Meet(chain.Last.EndPoint, rest[i].First.StartPoint))
                        chain.Append(rest[i]);
                    else if (Meet(rest[i].Last.EndPoint, chain.First.StartPoint))
                    {
                        rest[i].Append(chain);
                        chain = rest[i];
                    }
                    else
                        continue;
                    rest.RemoveAt(i);
                    i = -1;
                }
                Add(chain);
            }
        }

        internal bool Meet(Vector2 a, Vector2 b)
        {
            return (a - b).Length <= Closeness;
        }
    }

    public class ContourSet : List<Contour>
    {
        public void AddLast(Contour contour)
        {
            Add(contour);
        }

        public void AddFirst(Contour contour)
        {
            Insert(0, contour);
        }

        /// <summary>
        /// The contour of that name, or null.
        /// </summary>
        public Contour this[string name]
        {
            get { return Find(delegate(Contour c) { return c.Name == name; }); }
        }

        /// <summary>
        /// Scales the coordinates and the text heights about the origin.
        /// </summary>
        public void Scale(double factor)
        {
            using (Matrix m = new Matrix())
            {
                m.Scale((float)factor, (float)factor);
                foreach (Contour contour in this)
                    foreach (Poly2 poly in contour)
                        poly.Transform(m);
            }
        }

        /// <summary>
        /// Writes an ASCII DXF file: $MEASUREMENT (0 inches, 1 metric), a layer for each contour
        /// ("0" when it has no name), each chain of lines and arcs as one POLYLINE with the arcs as
        /// vertex bulges, circles as CIRCLE, text as TEXT and MTEXT.
        /// </summary>
        public void SaveDXF(string path, int measurement)
        {
            using (StreamWriter w = new StreamWriter(path))
            {
                Pair(w, 0, "SECTION");
                Pair(w, 2, "HEADER");
                Pair(w, 9, "$MEASUREMENT");
                Pair(w, 70, measurement);
                Pair(w, 0, "ENDSEC");

                List<string> layers = new List<string>();
                foreach (Contour contour in this)
                    if (!layers.Contains(Layer(contour)))
                        layers.Add(Layer(contour));
                Pair(w, 0, "SECTION");
                Pair(w, 2, "TABLES");
                Pair(w, 0, "TABLE");
                Pair(w, 2, "LAYER");
                Pair(w, 70, layers.Count);
                foreach (string layer in layers)
                {
                    Pair(w, 0, "LAYER");
                    Pair(w, 2, layer);
                    Pair(w, 70, 0);
                    Pair(w, 62, 7);
                    Pair(w, 6, "CONTINUOUS");
                }
                Pair(w, 0, "ENDTAB");
                Pair(w, 0, "ENDSEC");

                Pair(w, 0, "SECTION");
                Pair(w, 2, "ENTITIES");
                foreach (Contour contour in this)
                    foreach (Poly2 poly in contour)
                        WritePoly(w, poly, contour);
                Pair(w, 0, "ENDSEC");
                Pair(w, 0, "EOF");
            }
        }

        static string Layer(Contour contour)
        {
            return string.IsNullOrEmpty(contour.Name) ? "0" : contour.Name;
        }

        static void WritePoly(TextWriter w, Poly2 poly, Contour contour)
        {
            string layer = Layer(contour);
            List<Seg2> chain = new List<Seg2>();
            foreach (Seg2 seg in poly.segs)
            {
                if (seg is LineSeg2 || seg is ArcSeg2)
                {
                    chain.Add(seg);
                    continue;
                }
                WriteChain(w, chain, contour);
                chain.Clear();

                // What is left is a circle or text.
                CircleSeg2 circle = seg as CircleSeg2;
                TextSeg2 text = seg as TextSeg2;
                MText mtext = seg as MText;
                Pair(w, 0, circle != null ? "CIRCLE" : mtext != null ? "MTEXT" : "TEXT");
                // MTEXT, newer than the other entities, is read only with its subclass markers.
                if (mtext != null)
                    Pair(w, 100, "AcDbEntity");
                Pair(w, 8, layer);
                if (mtext != null)
                    Pair(w, 100, "AcDbMText");
                Point(w, 10, seg.s);
                if (circle != null)
                {
                    Pair(w, 40, circle.Radius);
                    continue;
                }
                Pair(w, 40, text.Height);
                if (mtext != null)
                    Pair(w, 71, (int)mtext.Placement);
                Pair(w, 1, text.Text);
                Pair(w, 50, text.Rotation);
                if (mtext != null)
                    continue;
                Pair(w, 41, text.WidthFactor);
                Pair(w, 72, (int)text.HorzAlignment);
                Point(w, 11, text.s);
                Pair(w, 73, (int)text.VertAlignment);
            }
            WriteChain(w, chain, contour);
        }

        /// <summary>
        /// One POLYLINE, closed when the chain ends where it starts; each vertex carries the bulge,
        /// tan(sweep / 4), of the segment that leaves it.
        /// </summary>
        static void WriteChain(TextWriter w, List<Seg2> chain, Contour contour)
        {
            if (chain.Count == 0)
                return;
            string layer = Layer(contour);
            Seg2 last = chain[chain.Count - 1];
            bool closed = contour.Meet(last.EndPoint, chain[0].StartPoint);

            Pair(w, 0, "POLYLINE");
            Pair(w, 8, layer);
            Pair(w, 66, 1);
            Point(w, 10, new Vector2());
            Pair(w, 70, closed ? 1 : 0);
            foreach (Seg2 seg in chain)
            {
                Pair(w, 0, "VERTEX");
                Pair(w, 8, layer);
                Point(w, 10, seg.StartPoint);
                ArcSeg2 arc = seg as ArcSeg2;
                if (arc != null && arc.Sweep != 0.0)
                    Pair(w, 42, Math.Tan(Math2.DegToRad(arc.Sweep) / 4.0));
            }
            if (!closed)
            {
                Pair(w, 0, "VERTEX");
                Pair(w, 8, layer);
                Point(w, 10, last.EndPoint);
            }
            Pair(w, 0, "SEQEND");
            Pair(w, 8, layer);
        }

        static void Point(TextWriter w, int code, Vector2 v)
        {
            Pair(w, code, v.x);
            Pair(w, code + 10, v.y);
            Pair(w, code + 20, 0.0);
        }

        static void Pair(TextWriter w, int code, object value)
        {
            w.WriteLine(code);
            if (value is double)
                w.WriteLine(((double)value).ToString("0.0##########", CultureInfo.InvariantCulture));
            else
                w.WriteLine(Convert.ToString(value, CultureInfo.InvariantCulture));
        }
    }
}
