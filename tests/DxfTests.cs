/*
 * Saves the default gear's contour to DXF the way MainForm's Save DXF does, then reads the file
 * back to check its geometry, units and notes. DefaultGear supplies the inputs and GenerateContour
 * builds the contour. Read writes the file through a temporary path and splits its ENTITIES
 * section into entities made of group-code pairs. Value, Number, Radius and Type then query one
 * entity at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

using FMLib.Contour;

namespace GearDXF.Tests
{
    /// <summary>
    /// Saves the gear as MainForm's Save DXF does and reads the file back.
    /// </summary>
    public class DxfTests
    {
        /// <summary>
        /// These inputs give a pitch diameter of 20 / 10 = 2, so the pitch radius is 1, and 20
        /// teeth take 18 degrees each; the tests' expected numbers come from these values.
        /// </summary>
        static Gear DefaultGear()
        {
            Gear gear = new Gear();
            gear.DiametralPitch = 10;
            gear.NumberOfTeeth = 20;
            gear.PressureAngle = 20;
            gear.FilletArcAngle = 90;
            gear.Precision = 0.001;
            return gear;
        }

        /// <summary>
        /// The entities of the file, each a list of (group code, value) pairs starting with its type,
        /// and the $MEASUREMENT value.
        /// </summary>
        static List<List<KeyValuePair<int, string>>> Read(ContourSet set, int measurement, out string header)
        {
            // SaveDXF writes to a path, so the contour goes through a temporary file, which is
            // deleted as soon as its lines are read.
            string path = Path.GetTempFileName();
            set.SaveDXF(path, measurement);
            string[] lines = File.ReadAllLines(path);
            File.Delete(path);

            header = null;
            bool inEntities = false;
            List<List<KeyValuePair<int, string>>> entities = new List<List<KeyValuePair<int, string>>>();
            // A DXF file is a run of line pairs, a group code and then its value, so the loop
            // steps by two and stops before a code that has no value line.
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                KeyValuePair<int, string> pair = new KeyValuePair<int, string>(int.Parse(lines[i].Trim()), lines[i + 1].Trim());
                // A header variable's name (code 9) is followed by its own code line and then its
                // value, so the value is three lines on; header stays null if the file has no
                // $MEASUREMENT.
                if (pair.Key == 9 && pair.Value == "$MEASUREMENT")
                    header = lines[i + 3].Trim();
                // Only pairs between the ENTITIES section name and the next ENDSEC are kept;
                // ENDSEC is tested before the code 0 case so it never becomes an entity, and every
                // other code 0 opens a new one.
                if (pair.Key == 2 && pair.Value == "ENTITIES")
                    inEntities = true;
                else if (pair.Key == 0 && pair.Value == "ENDSEC")
                    inEntities = false;
                else if (inEntities && pair.Key == 0)
                    entities.Add(new List<KeyValuePair<int, string>> { pair });
                else if (inEntities)
                    entities[entities.Count - 1].Add(pair);
            }
            return entities;
        }

        static string Value(List<KeyValuePair<int, string>> entity, int code)
        {
            // Gives the first value with that code, or null when the entity has none.
            return entity.Where(p => p.Key == code).Select(p => p.Value).FirstOrDefault();
        }

        static double Number(List<KeyValuePair<int, string>> entity, int code)
        {
            // A missing code reads as 0, and the invariant culture makes dot decimals parse the
            // same under any culture.
            return double.Parse(Value(entity, code) ?? "0", CultureInfo.InvariantCulture);
        }

        static double Radius(List<KeyValuePair<int, string>> vertex)
        {
            // Distance from the origin, using X (code 10) and Y (code 20).
            return Math.Sqrt(Math.Pow(Number(vertex, 10), 2) + Math.Pow(Number(vertex, 20), 2));
        }

        static string Type(List<KeyValuePair<int, string>> entity)
        {
            return entity[0].Value;
        }

        [Fact]
        public void OutlineIsOneClosedPolylineThatRepeatsEveryTooth()
        {
            string header;
            List<List<KeyValuePair<int, string>>> entities = Read(DefaultGear().GenerateContour(), 0, out header);
            Assert.Equal("0", header);
            Assert.Equal("POLYLINE", Type(entities[0]));
            // Flag 70 set to 1 marks the polyline closed, and SEQEND ends its vertex list, so
            // every entity in between must be a vertex.
            Assert.Equal("1", Value(entities[0], 70));
            Assert.Equal("SEQEND", Type(entities.Last()));
            List<List<KeyValuePair<int, string>>> vertices = entities.Skip(1).Take(entities.Count - 2).ToList();
            Assert.All(vertices, v => Assert.Equal("VERTEX", Type(v)));

            // Flanks run from the root circle (1.75 / 2) to the outer circle (2.2 / 2); each fillet
            // turns 90 degrees clockwise, so it bows toward the centre of the anticlockwise outline.
            double[] radii = vertices.Select(Radius).ToArray();
            // The root radius is 2 / 2 - 1.25 / 10 = 0.875 and the outer radius is 2 / 2 + 1 / 10
            // = 1.1; vertices are arc ends, so a fillet's bowed middle does not lower the minimum.
            Assert.Equal(0.875, radii.Min(), 6);
            Assert.Equal(1.1, radii.Max(), 6);
            // A tooth is 9 degrees thick on the pitch circle, so at the root it spans 9 degrees plus
            // twice the involute function of 20 degrees; the fillet spans the rest of 18 degrees.
            double gap = 18 - 9 - 2 * (Math.Tan(Math.PI / 9) - Math.PI / 9) * 180 / Math.PI;
            for (int i = 0; i < vertices.Count; i++)
            {
                // Only a vertex that starts an arc carries a bulge (code 42), so vertices on
                // straight segments are skipped.
                if (Value(vertices[i], 42) == null)
                    continue;
                // A bulge is the tangent of a quarter of the arc's angle, and a clockwise 90
                // degrees gives -90 / 4 = -22.5 degrees, which is -pi/8.
                Assert.Equal(Math.Tan(-Math.PI / 8), Number(vertices[i], 42), 9);
                // The last vertex's arc runs back to the first, so the index wraps to 0.
                List<KeyValuePair<int, string>> next = vertices[(i + 1) % vertices.Count];
                double turn = Math.Atan2(Number(next, 20), Number(next, 10)) - Math.Atan2(Number(vertices[i], 20), Number(vertices[i], 10));
                // Atan2 jumps from pi to -pi across the negative X axis, so adding 360 before the
                // remainder keeps every turn between 0 and 360; -352.7 becomes 7.3, for example.
                Assert.Equal(gap, (turn * 180 / Math.PI + 360) % 360, 3);
            }
            // One fillet per tooth gives exactly 20 bulged vertices.
            Assert.Equal(20, vertices.Count(v => Value(v, 42) != null));

            // Every tooth has the same number of vertices, and turning vertex i anticlockwise by
            // 18 degrees (pi/10) must land on the matching vertex one tooth later; the last
            // tooth's vertices have no later tooth and are not checked.
            Assert.Equal(0, vertices.Count % 20);
            int tooth = vertices.Count / 20;
            double cos = Math.Cos(Math.PI / 10), sin = Math.Sin(Math.PI / 10);
            for (int i = 0; i + tooth < vertices.Count; i++)
            {
                double x = Number(vertices[i], 10), y = Number(vertices[i], 20);
                Assert.Equal(x * cos - y * sin, Number(vertices[i + tooth], 10), 1e-6);
                Assert.Equal(x * sin + y * cos, Number(vertices[i + tooth], 20), 1e-6);
            }
        }

        [Fact]
        public void MetricSaveIsInMillimetresWithNotesOnTheirLayer()
        {
            Gear gear = DefaultGear();
            gear.Annotations = true;
            ContourSet set = gear.GenerateContour();
            // Scaling by 25.4 turns the inch contour into millimetres, and measurement 1 marks the
            // file as metric.
            set.Scale(25.4);
            string header;
            List<List<KeyValuePair<int, string>>> entities = Read(set, 1, out header);
            Assert.Equal("1", header);
            // A fresh contour still reaches 1.1, so the scaling changed only the set it was
            // applied to; the scaled set reaches 1.1 × 25.4 = 27.94.
            Assert.Equal(1.1, Read(gear.GenerateContour(), 0, out header).Where(e => Type(e) == "VERTEX").Max(Radius), 6);
            Assert.Equal(27.94, entities.Where(e => Type(e) == "VERTEX").Max(Radius), 4);
            // Outline entities stay on layer 0 (code 8), while the notes go on NOTES.
            Assert.All(entities.Where(e => Type(e) != "TEXT"), e => Assert.Equal("0", Value(e, 8)));

            List<List<KeyValuePair<int, string>>> notes = entities.Where(e => Type(e) == "TEXT").ToList();
            Assert.Equal(new[] { "Diametral Pitch: 10", "Number Of Teeth: 20", "Pressure Angle: 20" }, notes.Select(n => Value(n, 1)));
            Assert.All(notes, n => Assert.Equal("NOTES", Value(n, 8)));
            // The text height (code 40) is 0.044 inch, and the lines step down by 0.088, twice
            // that height, from y = -1.21; both are scaled like the text, and the Y values are
            // rounded to 4 places so floating error does not count.
            Assert.All(notes, n => Assert.Equal(0.044 * 25.4, Number(n, 40), 5));
            Assert.Equal(new[] { -1.21, -1.298, -1.386 }.Select(y => Math.Round(y * 25.4, 4)), notes.Select(n => Math.Round(Number(n, 20), 4)));
        }

        [Fact]
        public void MTextAnnotationsSaveAsOneMText()
        {
            ContourSet set = new ContourSet();
            set.AddLast(DefaultGear().GenerateMTextAnnotations());
            string header;
            // Assert.Single proves that the three notes make just one entity.
            List<KeyValuePair<int, string>> mtext = Assert.Single(Read(set, 0, out header));
            Assert.Equal("MTEXT", Type(mtext));
            Assert.Equal("NOTES", Value(mtext, 8));
            // \f sets the font (Arial, with b0 and i0 for not bold and not italic), and each \P
            // breaks a line, so the three notes are paragraphs of one text.
            Assert.Equal("\\fArial|b0|i0;Diametral Pitch: 10\\PNumber Of Teeth: 20\\PPressure Angle: 20", Value(mtext, 1));
            Assert.Equal(0.044, Number(mtext, 40), 9);
        }
    }
}
