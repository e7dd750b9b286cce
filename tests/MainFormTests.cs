/*
 * Drives MainForm through its private fields, grid items, tool buttons and mouse handlers, and
 * checks what the view and the gear show. Start returns each setting to its default and saves
 * them, so every test begins from the same inputs, units and window place. Field reaches private
 * members by reflection, Item finds a property row in the grid, and Drag feeds mouse events
 * straight to the view. The last test closes a form and opens another to check that the settings
 * written on close are read back.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

using FMLib.Contour;
using FMLib.FormsStuff;
using FMLib.Geometry;
using FMLib.GraphicView;
using FMLib.PropertyStuff;
using GearDXF.Properties;

// The forms share one display, the settings and the global units.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GearDXF.Tests
{
    /// <summary>
    /// Drives MainForm as its user does, from the default settings.
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// Each default is converted from its stored string and saved, so a test never sees what an
        /// earlier one left; Show then runs the form's load, which reads the settings.
        /// </summary>
        static MainForm Start()
        {
            foreach (SettingsProperty setting in Settings.Default.Properties)
                Settings.Default[setting.Name] = TypeDescriptor.GetConverter(setting.PropertyType).ConvertFromInvariantString((string)setting.DefaultValue);
            Settings.Default.Save();
            MainForm form = new MainForm();
            form.Show();
            return form;
        }

        static T Field<T>(object owner, string name)
        {
            // Reaches the form's private instance fields; a misspelt name makes GetField return
            // null, and the call then throws.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        static void Click(MainForm form, string button)
        {
            // PerformClick raises the item's Click just as a user's click would.
            Field<ToolStripItem>(form, button).PerformClick();
        }

        static GridItem Item(PropertyGrid grid, string label)
        {
            // Climbs from the selected item to the root, then looks two levels down, through the
            // categories to their properties; Single fails if no label matches or more than one
            // does.
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null)
                root = root.Parent;
            return root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).Single(i => i.Label == label);
        }

        static double[] Radii(Contour contour)
        {
            // The length of every point of every segment, that is, its distance from the origin.
            return contour.SelectMany(p => p.segs).SelectMany(s => s.Points()).Select(v => v.Length).ToArray();
        }

        static void Drag(Control view, int dx, int moves)
        {
            // OnMouseDown, OnMouseMove and OnMouseUp are protected, so they are called through
            // reflection. The press is at (100, 100), each move goes dx pixels further right, and
            // the release is where the last move ended.
            MethodInfo down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo move = typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo up = typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance);
            down.Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0) });
            for (int i = 1; i <= moves; i++)
                move.Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 0, 100 + i * dx, 100, 0) });
            up.Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 100 + moves * dx, 100, 0) });
        }

        [Fact]
        public void StartDrawsTheDefaultGearFittedToTheView()
        {
            using (MainForm form = Start())
            {
                Gear gear = Field<Gear>(form, "Gear");
                GraphicViewControl gvc = Field<GraphicViewControl>(form, "gvc");
                Assert.Equal(20, gear.NumberOfTeeth);
                Assert.Same(gear, Field<PropertyGrid>(form, "propertyGrid").SelectedObject);
                Contour outline = Assert.Single(gvc.GraphicData);
                Assert.Single(outline);
                // The fillets bow inside the root circle (radius 0.875).
                Assert.InRange(Radii(outline).Min(), 0.845, 0.855);
                // Fitting makes the outer diameter, scaled to pixels, fill at least 90 percent of
                // the view's shorter side without passing it.
                double side = Math.Min(gvc.ClientSize.Width, gvc.ClientSize.Height);
                Assert.InRange(gear.OuterDiameter * gvc.scale, 0.9 * side, side);
            }
        }

        [Fact]
        public void EditingAnInputClampsItAndRedrawsTheGear()
        {
            using (MainForm form = Start())
            {
                Gear gear = Field<Gear>(form, "Gear");
                GraphicViewControl gvc = Field<GraphicViewControl>(form, "gvc");
                // Setting the value through the grid's descriptor follows the path of a user's
                // edit; 500 is clamped to 100, and the outer radius becomes (20 + 2) / 100 / 2 =
                // 0.11.
                Item(Field<PropertyGrid>(form, "propertyGrid"), "Diametral Pitch").PropertyDescriptor.SetValue(gear, 500.0);
                Assert.Equal(100.0, gear.DiametralPitch);
                Assert.Equal(0.11, Radii(gvc.GraphicData[0]).Max(), 6);
            }
        }

        [Fact]
        public void SelectingAnOutputDrawsItsDashedCircles()
        {
            using (MainForm form = Start())
            {
                PropertyGrid grid = Field<PropertyGrid>(form, "propertyGrid");
                GraphicViewControl gvc = Field<GraphicViewControl>(form, "gvc");
                // Selecting Dedendum draws the pitch circle (radius 20 / 10 / 2 = 1) and the root
                // circle (0.875) in the "decor" contour; the radii are rounded so floating error
                // does not count.
                grid.SelectedGridItem = Item(grid, "Dedendum");
                Contour decor = gvc.GraphicData["decor"];
                Assert.Equal(Color.Magenta, decor.Color);
                Assert.Equal(DashStyle.Dash, decor.PenStyle.DashStyle);
                Assert.Equal(new[] { 1.0, 0.875 }, decor.Select(p => Math.Round(((CircleSeg2)p.First).Radius, 9)));

                grid.SelectedGridItem = Item(grid, "Base Diameter");
                // The base diameter is the pitch diameter times cos 20 degrees, 2 × 0.9396926, so
                // the circle's radius is 0.9396926.
                Assert.Equal(0.9396926, Radii(gvc.GraphicData["decor"]).Max(), 6);
                grid.SelectedGridItem = Item(grid, "Pressure Angle");
                // Pressure Angle has no circle, so selecting it removes the decor contour.
                Assert.Null(gvc.GraphicData["decor"]);
            }
        }

        [Fact]
        public void DistancesShowAndAreTypedInTheChosenUnits()
        {
            using (MainForm form = Start())
            {
                Gear gear = Field<Gear>(form, "Gear");
                PropertyGrid grid = Field<PropertyGrid>(form, "propertyGrid");
                GridItem precision = Item(grid, "Precision");
                // The grid item serves as the converter's context, which lets the converter find
                // the property's attributes and so its unit and format.
                ITypeDescriptorContext context = (ITypeDescriptorContext)precision;
                TypeConverter converter = precision.PropertyDescriptor.Converter;
                Assert.Equal("0.001 in", converter.ConvertToString(context, gear.Precision));
                GridItem pitch = Item(grid, "Diametral Pitch");
                Assert.Equal("10.0", pitch.PropertyDescriptor.Converter.ConvertToString((ITypeDescriptorContext)pitch, gear.DiametralPitch));

                Click(form, "metricToolStripMenuItem");
                Assert.Equal("Metric", Field<ToolStripItem>(form, "toolStripDropDownButtonUnits").Text);
                // Metric shows 0.001 × 25.4 = 0.0254 mm. A number typed with no unit is read in
                // millimetres, so 0.0508 / 25.4 gives 0.002 inch, while one ending in "in" is read
                // in inches.
                Assert.Equal("0.0254 mm", converter.ConvertToString(context, gear.Precision));
                precision.PropertyDescriptor.SetValue(gear, converter.ConvertFromString(context, "0.0508"));
                Assert.Equal(0.002, gear.Precision, 12);
                precision.PropertyDescriptor.SetValue(gear, converter.ConvertFromString(context, "0.003 in"));
                Assert.Equal(0.003, gear.Precision, 12);
            }
        }

        [Fact]
        public void EachModeGivesPlainShiftAndControlDragsTheirTools()
        {
            using (MainForm form = Start())
            {
                GraphicViewControl gvc = Field<GraphicViewControl>(form, "gvc");
                // Each row follows the button of the same index below and gives the left-button
                // tool with no key, with Shift and with Control; no mode sets a right-button tool.
                Type[][] expected =
                {
                    new[] { typeof(MainForm.ToolAdjust), typeof(ToolZoom), typeof(ToolPan) },
                    new[] { typeof(ToolPan), typeof(ToolZoom), typeof(ToolPan) },
                    new[] { typeof(ToolZoom), typeof(ToolPan), typeof(ToolZoom) },
                };
                string[] buttons = { "toolStripButtonSelect", "toolStripButtonPan", "toolStripButtonZoom" };
                for (int i = 0; i < 3; i++)
                {
                    Click(form, buttons[i]);
                    Assert.IsType(expected[i][0], gvc.ToolSet.Find(MouseButtons.Left, Keys.None));
                    Assert.IsType(expected[i][1], gvc.ToolSet.Find(MouseButtons.Left, Keys.Shift));
                    Assert.IsType(expected[i][2], gvc.ToolSet.Find(MouseButtons.Left, Keys.Control));
                    Assert.Null(gvc.ToolSet.Find(MouseButtons.Right, Keys.None));
                }
            }
        }

        [Fact]
        public void DragsPanAndAdjustAndFitRestoresTheView()
        {
            using (MainForm form = Start())
            {
                Gear gear = Field<Gear>(form, "Gear");
                GraphicViewControl gvc = Field<GraphicViewControl>(form, "gvc");
                Vector2 fitted = gvc.center;
                Click(form, "toolStripButtonPan");
                // Three moves of 10 pixels drag the view 30 pixels right, which moves the centre
                // 30 / scale units left; fitting puts it back exactly.
                Drag(gvc, 10, 3);
                Vector2 panned = gvc.center;
                Assert.Equal(fitted.x - 30 / gvc.scale, panned.x, 9);
                Click(form, "toolStripButtonFitToWindow");
                Assert.Equal(fitted, gvc.center);

                // Five moves of 2 pixels add 0.04 each: 0.2 in all.
                Click(form, "toolStripButtonSelect");
                Drag(gvc, 2, 5);
                Assert.Equal(10.2, gear.DiametralPitch);
            }
        }

        [Fact]
        public void InfoShowsTheAboutBoxWithTheProgramsText()
        {
            // The info button's box is modal, so PerformClick does not return until the box
            // closes; a form timer still ticks inside the modal loop, so it can keep the box's
            // text and close it.
            using (MainForm form = Start())
            using (Timer timer = new Timer())
            {
                string shown = null;
                AboutBox box = null;
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    AboutBox about = Application.OpenForms.OfType<AboutBox>().FirstOrDefault();
                    // Ticks that come before the box appears do nothing; if no box ever opens,
                    // shown stays null and the check below fails.
                    if (about == null)
                        return;
                    shown = about.AppMoreInfo;
                    box = about;
                    about.Close();
                };
                timer.Start();
                Click(form, "toolStripButtonInfo");
                Assert.Contains("GNU General Public License", shown);
                // The box must already be disposed when the click returns.
                Assert.True(box.IsDisposed);
            }
        }

        [Fact]
        public void ClosingSavesTheInputsUnitsAndPlaceForTheNextStart()
        {
            MainForm form = Start();
            Field<Gear>(form, "Gear").NumberOfTeeth = 33;
            form.Units = Units.Metric;
            form.Location = new Point(40, 50);
            // Closing writes the inputs, the units and the window bounds to the settings; Reload
            // reads them back so that the next form starts from what was saved.
            form.Close();

            Settings.Default.Reload();
            using (MainForm next = new MainForm())
            {
                next.Show();
                Assert.Equal(33, Field<Gear>(next, "Gear").NumberOfTeeth);
                Assert.Equal(Units.Metric, next.Units);
                Assert.Equal(new Point(40, 50), next.Location);
            }
        }
    }
}
