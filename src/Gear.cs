/*
 * Models a spur gear from a few clamped inputs and derives its standard diameters from them. It
 * also builds a closed outline of the gear as a contour. Every input setter clears the cached
 * outline and raises Changed, so the next GenerateContour call rebuilds it. The rebuild works in
 * three steps. GenToothProfile samples one involute flank from the root circle to the outer
 * circle. GenTooth mirrors that flank, joins the tips and adds a fillet arc to where the next
 * tooth starts. GenerateContour then rotates copies of that tooth around the origin. Optional text
 * annotations are placed below the gear as a separate contour.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using FMLib.MathStuff;
using FMLib.Geometry;
using FMLib.PropertyStuff;
using FMLib.Contour;

namespace GearDXF
{
    public class Gear
    {
        [TypeConverterAttribute(typeof(EnumDescConverter))]
        public enum FilletType
        {
            Line,
            [Description("Arc Center Above")]
            ArcCenterAbove,
            [Description("Arc Center Below")]
            ArcCenterBelow
        }

        #region == Fields and Events ==

        public event EventHandler Changed;
        /// <summary>
        /// The delegate is copied to a local first, so a handler removed between the null check and
        /// the call cannot cause a null reference.
        /// </summary>
        protected void OnChange()
        {
            EventHandler de = Changed;
            if (de != null)
                de(this, EventArgs.Empty);
        }

        double _DiametralPitch;
        int _NumberOfTeeth;
        double _PressureAngle;
        double _FilletArcAngle;
        double _Precision;
        bool _Annotations;

        /// <summary>
        /// Cached outline. Null means stale: every input setter nulls it, and GenerateContour
        /// rebuilds only when it is null.
        /// </summary>
        Contour _contour;


        #endregion


        #region Input Properties


        [DisplayName("Diametral Pitch")]
        [Category("Input")]
        [FormattingAttribute("0.0##")]
        [TypeConverterAttribute(typeof(FormattingConverter))]
        [Description("Ratio of the number of teeth to the pitch diameter")]
        public double DiametralPitch
        {
            get { return _DiametralPitch; }
            set
            {
                // Out-of-range values are replaced silently rather than rejected, so setting 0
                // stores 0.1.
                if (value < 0.1)
                    value = 0.1;
                else if (value > 100)
                    value = 100;

                // The equality check comes after clamping, so assigning another out-of-range value
                // that clamps to the current one raises no Changed event.
                if (_DiametralPitch == value)
                    return;

                _DiametralPitch = value;

                _contour = null;

                OnChange();
            }
        }

        [DisplayName("Number of Teeth")]
        [Category("Input")]
        public int NumberOfTeeth
        {
            get { return _NumberOfTeeth; }
            set
            {
                // Fewer than three teeth is raised to three, and there is no upper bound.
                if (value < 3)
                    value = 3;

                if (_NumberOfTeeth == value)
                    return;

                _NumberOfTeeth = value;

                _contour = null;

                OnChange();
            }
        }

        [Category("Input")]
        [DisplayName("Pressure Angle")]
        public double PressureAngle
        {
            get { return _PressureAngle; }
            set
            {
                // At 0 degrees the cosine is 1, so the base diameter equals the pitch diameter.
                if (value > 35.0)
                    value = 35.0;
                else if (value < 0.0)
                    value = 0.0;

                if (_PressureAngle == value)
                    return;

                _PressureAngle = value;

                _contour = null;

                OnChange();
            }
        }

        [Category("Input")]
        [DisplayName("Fillet Arc Angle")]
        [Description("Sweep angle, in degrees, of the fillet curve at the base of the gear tooth")]
        public double FilletArcAngle
        {
            get { return _FilletArcAngle; }
            set
            {
                // The sign matters: GenTooth negates this value when building the fillet arc, so
                // positive and negative sweeps bow to opposite sides.
                if (value > 300)
                    value = 300;
                else if (value < -180)
                    value = -180;

                if (_FilletArcAngle == value)
                    return;

                _FilletArcAngle = value;

                _contour = null;

                OnChange();
            }
        }
        [Category("Input")]
        [TypeConverter(typeof(MetricDistanceConverter))]
        [FormattingAttribute("0.0####")]
        [DistanceUnits(DistanceUnits.in_, DistanceUnits.mm)]
        [Description("Sets the level of precision of the output data")]
        public double Precision
        {
            get { return _Precision; }
            set
            {
                // Precision does two jobs. It sets the contour's Closeness, and it is the minimum
                // spacing between kept involute points in GenToothProfile, so smaller values give
                // more points.
                if (value < 0.00001)
                    value = 0.00001;
                else if (value > .05)
                    value = 0.05;

                if (_Precision == value)
                    return;

                _Precision = value;

                _contour = null;

                OnChange();
            }
        }

        [Category("Input")]
        [Description("Specifies if text annotations should be generated")]
        public bool Annotations
        {
            get { return _Annotations; }
            set
            {
                // Annotations are not part of the cached outline, since GenerateContour adds them
                // fresh on each call.
                if (_Annotations == value) return;

                _Annotations = value;

                _contour = null;

                OnChange();
            }
        }

        #endregion

        #region Output Properties



        [Category("Output")]
        [DistanceUnits(DistanceUnits.in_, DistanceUnits.mm)]
        [DisplayName("Outer Diameter")]
        [TypeConverter(typeof(MetricDistanceConverter))]
        [Description("Diameter of the gear, measured from the tops of the teeth")]
        public double OuterDiameter
        {
            // Example: 20 teeth at pitch 10 give an outer diameter of 2.2, a pitch diameter of 2.0
            // and a root diameter of 1.75.
            get { return (NumberOfTeeth + 2.0) / DiametralPitch; }
        }

        [Category("Output")]
        [TypeConverter(typeof(MetricDistanceConverter))]
        [DistanceUnits(DistanceUnits.in_, DistanceUnits.mm)]
        [DisplayName("Pitch Diameter")]
        [Description("Ratio of the number of teeth to the diametral pitch")]
        public double PitchDiameter
        {
            get { return NumberOfTeeth / DiametralPitch; }
        }


        [Category("Output")]
        [DisplayName("Base Diameter")]
        [TypeConverter(typeof(MetricDistanceConverter))]
        [DistanceUnits(DistanceUnits.in_, DistanceUnits.mm)]
        [Description("Diameter of the circle from which the involute form is generated")]
        public double BaseDiameter
        {
            get
            {
                // With 20 teeth, pitch 10 and a 20 degree pressure angle, this gives 2.0 × cos 20°
                // ≈ 1.879.
                return PitchDiameter * Math2.CosD(PressureAngle);
            }
        }

        [Category("Output")]
        [DisplayName("Root Diameter")]
        [TypeConverter(typeof(MetricDistanceConverter))]
        [DistanceUnits(DistanceUnits.in_, DistanceUnits.mm)]
        [Description("Diameter of the gear, measured at the base of the tooth")]
        public double RootDiameter
        {
            // Whether the root lies inside the base circle depends on the tooth count. At 20
            // degrees, (N − 2.5) < N·cos 20° holds for N up to 41, and GenToothProfile then adds a
            // radial segment below the involute.
            get { return (NumberOfTeeth - 2.5) / DiametralPitch; }
        }

        [Category("Output")]
        [TypeConverter(typeof(MetricDistanceConverter))]
        [DistanceUnits(DistanceUnits.in_, DistanceUnits.mm)]
        [Description("The height by which a tooth projects beyond the pitch circle")]
        public double Addendum
        {
            get { return 1.0 / DiametralPitch; }
        }

        [Category("Output")]
        [TypeConverter(typeof(MetricDistanceConverter))]
        [DistanceUnits(DistanceUnits.in_, DistanceUnits.mm)]
        [Description("The depth of a tooth space below the pitch line")]
        public double Dedendum
        {
            // At pitch 10 the dedendum is 0.122, so WholeDepth is 0.1 + 0.122 = 0.222.
            get { return 1.2 / DiametralPitch + 0.002; }
        }

        [Category("Output")]
        [TypeConverter(typeof(MetricDistanceConverter))]
        [DistanceUnits(DistanceUnits.in_, DistanceUnits.mm)]
        [DisplayName("Whole Depth")]
        [Description("the total depth of a tooth space, equal to addendum plus dedendum")]
        public double WholeDepth
        {
            get { return Addendum + Dedendum; }
        }

        [Browsable(false)]
        public double AngleOfCircularThickness
        {
            // Half the angular pitch, in degrees. With 20 teeth this is 9°, and GenTooth uses it
            // as the angular tooth thickness measured at the pitch circle.
            get { return 180.0 / NumberOfTeeth; }
        }

        #endregion


        public ContourSet GenerateContour()
        {
            if (_contour == null)
            {
                // The template tooth runs from its flank start near polar angle zero to the start
                // of the next tooth, so rotated copies join end to end.
                Poly2 toothTemplate = GenTooth();

                _contour = new Contour();
                _contour.Closeness = Precision;
                Matrix m = new Matrix();
                // The matrix gains one angular pitch per pass, so the first copy is untransformed
                // and copy i is turned by i × 360/N degrees.
                for (int i = 0; i < NumberOfTeeth; i++)
                {
                    Poly2 tooth = toothTemplate.Clone();
                    tooth.Transform(m);
                    _contour.AddLast(tooth);
                    m.Rotate(360f / NumberOfTeeth);
                }
                m.Dispose();
                _contour.Coalesce();
                _contour.Color = System.Drawing.Color.Black;
            }

            ContourSet cs = new ContourSet();
            // Callers receive a clone, not the cached instance held in _contour.
            cs.AddLast(_contour.Clone());
            if (Annotations)
                cs.AddLast(GenerateTextAnnotations());

            return cs;
        }


        /// <summary>
        /// Builds one closed tooth: a flank, a straight tip, a mirrored flank, and a fillet arc
        /// reaching the next tooth's first point.
        /// </summary>
        private Poly2 GenTooth()
        {
            Vector2 vecPitch;
            List<Vector2> lstInv;

            GenToothProfile(out vecPitch, out lstInv);

            double angleInv = lstInv[lstInv.Count - 1].PolarAngle * 2.0;
            // Added together, the rotation below is angleInv + angleR = AngleOfCircularThickness +
            // 2 × pitch-point angle. So after reflecting across X, the mirrored flank's pitch
            // point lands AngleOfCircularThickness beyond the original one.
            double angleR = AngleOfCircularThickness - angleInv + vecPitch.PolarAngle * 2.0;

            Poly2 tooth = new Poly2(lstInv, false);

            // Reversing the point list makes the mirrored flank run from tip down to root, so it
            // continues from the tip line.
            lstInv.Reverse();
            Poly2 mirror = new Poly2(lstInv, false);

            Matrix m = new Matrix();
            m.Scale(1.0f, -1.0f);
            m.Rotate((float)(angleInv + angleR), MatrixOrder.Append);
            mirror.Transform(m);

            // The straight tip segment joins the outer ends of the two flanks.
            tooth.AddLast(new LineSeg2(new Line2(tooth.Last.EndPoint, mirror.First.StartPoint)));
            tooth.Append(mirror);

            m.Reset();
            m.Rotate(360f / NumberOfTeeth);

            // Rotating this tooth's first point by one angular pitch gives the start of the
            // neighbouring tooth, where the fillet arc must end.
            Vector2 vecStart = tooth.First.StartPoint.TransformPoint(m);
            m.Dispose();
            ArcSeg2 arc = new ArcSeg2(new Arc3pt2(tooth.Last.EndPoint, vecStart, -FilletArcAngle));
            tooth.AddLast(arc);
            return tooth;
        }

        /// <summary>
        /// Walks the involute of the base circle in half-degree steps of roll angle. It outputs a
        /// thinned point list from the root (or base) circle up to the outer circle. It also
        /// outputs the flank's crossing of the pitch circle in vP.
        /// </summary>
        private void GenToothProfile(out Vector2 vP, out List<Vector2> lstInv)
        {
            vP = new Vector2();
            Vector2 vLast = new Vector2();

            double lenLast = 0.0;
            

            double radBase = BaseDiameter * 0.5;
            double radRoot = RootDiameter * 0.5;
            double radPitch = PitchDiameter * 0.5;
            double radOuter = OuterDiameter * 0.5;

            bool finished = false;

            lstInv = new List<Vector2>();

            for (int angleDeg = 0; !finished; angleDeg++)
            {
                double theta = Math2.DegToRad(angleDeg / 2.0);

                // Standard involute parametrisation. At theta = 0 the point is (radBase, 0) on the
                // base circle, and its radius grows as theta grows.
                Vector2 v  = new Vector2(radBase * (Math.Cos(theta) + theta * Math.Sin(theta)),
                                         radBase * (Math.Sin(theta) - theta * Math.Cos(theta)));
                double lenV = v.Length;

                // The starting sample is skipped, but the lines at the bottom of the loop still
                // record it as vLast. Samples inside the root circle are dropped.
                if (angleDeg != 0 && lenV >= radRoot)
                {
                    // On the first sample past the root, the previous point is replaced by the
                    // chord's intersection with the root circle, so the flank begins exactly on
                    // the root.
                    if (lenLast <= radRoot)
                    {
                        Line2 lnRoot = new Line2(vLast, v);
                        List<Vector2> intersections = lnRoot.IntersectCircleSegment(new Circle2(new Vector2(0.0, 0.0), radRoot));
                        vLast = intersections[0];
                    }

                    if (lenLast <= radPitch && lenV >= radPitch)
                    {
                        Line2 lnPitch = new Line2(vLast, v);
                        List<Vector2> intersections = lnPitch.IntersectCircleSegment(new Circle2(new Vector2(0.0, 0.0), radPitch));
                        vP = intersections[0];
                    }


                    // The sample that passes the outer circle is pulled back onto it, and the walk
                    // ends.
                    if (lenV >= radOuter)
                    {
                        Line2 lnOD = new Line2(vLast, v);
                        List<Vector2> intersections = lnOD.IntersectCircleSegment(new Circle2(new Vector2(0.0, 0.0), radOuter));
                        v = intersections[0];
                        finished = true;
                    }

                    // Too-close samples are skipped with continue, which also skips updating
                    // vLast. The next sample is therefore measured from the last kept point, so
                    // kept points end up at least Precision apart.
                    if ((v - vLast).Length < this.Precision)
                    {
                        if (finished)
                        {
                            lstInv.Add(v);
                            break; //end loop if out of material
                        }
                        else
                        {
                            continue; //go to next iteration
                        }
                    }
                    else
                    {
                        // The previous kept point is added here, not v, because v may still be
                        // replaced by a later intersection. Only on the final step is v added too.
                        lstInv.Add(vLast);
                        if (finished)
                            lstInv.Add(v); // dont want vLast but want to add v if we are done
                    }
            }

                vLast = v;
                lenLast = lenV;
            }
            // The involute cannot extend inside the base circle. When the root is smaller, a point
            // on the root circle at the flank start's polar angle is prepended, which adds a
            // radial segment.
            if (radRoot < radBase)
            {
                double angle = lstInv[0].PolarAngle;
                Vector2 v2 = new Vector2(radRoot * Math.Cos(angle), radRoot * Math.Sin(angle));
                lstInv.Insert(0, v2);
            }
        }

        /// <summary>
        /// Builds three text lines below and left of the gear, each two text heights apart. With an
        /// outer diameter of 2.2, the first line starts at (−1.1, −1.21) with height 0.044.
        /// </summary>
        public Contour GenerateTextAnnotations()
        {
            Contour contour = new Contour();
            contour.Name = "NOTES";
            contour.Color = System.Drawing.Color.Red;
           
            
            Vector2 startPoint = new Vector2(-this.OuterDiameter * 0.5, -this.OuterDiameter * 0.55);
            double textHeight = this.OuterDiameter * 0.02;

            Font font = new Font("Arial", 72);
            AddAnnotation(contour, ref startPoint, textHeight, font, string.Format("Diametral Pitch: {0}", DiametralPitch));
            AddAnnotation(contour, ref startPoint, textHeight, font, string.Format("Number Of Teeth: {0}", NumberOfTeeth));
            AddAnnotation(contour, ref startPoint, textHeight, font, string.Format("Pressure Angle: {0}", PressureAngle));

            return contour;
        }

        public Contour GenerateMTextAnnotations()
        {
            Contour contour = new Contour();
            contour.Name = "NOTES";
            contour.Color = System.Drawing.Color.Red;
            

            Vector2 startPoint = new Vector2(-this.OuterDiameter * 0.5, -this.OuterDiameter * 0.55);
            double textHeight = this.OuterDiameter * 0.02;

            // Uses MText inline codes: \f selects the font, and \P starts a new paragraph. All
            // three values therefore go into one multi-line text entity rather than three separate
            // ones.
            string s1 = string.Format("\\fArial|b0|i0;Diametral Pitch: {0}\\PNumber Of Teeth: {1}\\PPressure Angle: {2}",
                                            DiametralPitch, NumberOfTeeth, PressureAngle);

            Poly2 p = new Poly2();
            contour.AddLast(p);
            
            MText t = new MText(startPoint, textHeight, s1, 0.0, TextPlacement.Middle);
            startPoint.y -= textHeight * 2.0;
            p.AddLast(t);

            return contour;
        }

        /// <summary>
        /// Each line gets its own Poly2 in the contour. The position is passed by ref and lowered
        /// by 2h, so successive calls stack lines downward.
        /// </summary>
        private static void AddAnnotation(Contour con, ref Vector2 t, double h, Font font, string s)
        {
            Poly2 p = new Poly2();
            con.AddLast(p);
            TextSeg2 t1 = new TextSeg2(t, h, 1, s, 0, HorzAlignment.Left, VertAlignment.Bottom, font);
            t.y -= h * 2;
            p.AddLast(t1);
        }


    }
}
