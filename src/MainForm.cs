/*
 * A form that edits a gear's parameters in a property grid and draws its outline in a graphic
 * view, keeping the two in step and exporting the outline as DXF. Gear parameters, units and the
 * last file name are read from application settings on load and written back on close. Each change
 * to the gear raises Changed, which rebuilds the whole contour through SetGraphic. Selecting a
 * diameter or depth row in the grid adds dashed reference circles to that drawing. Keyboard
 * shortcuts and toolbar buttons switch the mouse mode of the view, using the same handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FMLib;
using FMLib.PropertyStuff;
using FMLib.FormsStuff;
using FMLib.GraphicView;
using FMLib.Contour;
using FMLib.Geometry;

namespace GearDXF
   {
   public partial class MainForm : Form
      {
      public MainForm()
         {
         InitializeComponent();
         }
      private Gear Gear;
      private string FileName;

      /// <summary>
      /// Units live in MetricConverter.Units rather than on the form, so the form reads and writes
      /// that shared setting; the setter also relabels the units drop-down and refreshes the grid
      /// so its shown values are redrawn.
      /// </summary>
      public Units Units
         {
         get
            {
            return MetricConverter.Units;
            }
         set
            {
            MetricConverter.Units = value;
            toolStripDropDownButtonUnits.Text = value.ToString();
            propertyGrid.Refresh();
            }
         }

      private enum DecorType { None, OuterDiameter, PitchDiameter, BaseDiameter, RootDiameter, Addendum, Dedendum, WholeDepth }
      private DecorType _Decor = DecorType.None;
      /// <summary>
      /// The early return means that moving between grid rows with the same decor does not
      /// regenerate the contour; only a real change calls SetGraphic.
      /// </summary>
      private DecorType Decor
         {
         get { return _Decor; }
         set
            {
            if (_Decor == value) return;
            _Decor = value;
            SetGraphic();
            }
         }

      private ToolSet selectTool = null;
      private ToolSet panTool = null;
      private ToolSet zoomTool = null;

      private enum ModalTools { Select, Pan, Zoom}
      private ModalTools _Tool = ModalTools.Select;
      /// <summary>
      /// Each tool set is built on first use and then reused. The setter checks exactly one toolbar
      /// button, installs the matching set on the view and updates the status tip. In each set the
      /// entry with no modifier key is added last, after the Shift or Control entries.
      /// </summary>
      private ModalTools Tool
         {
         get { return _Tool; }
         set
            {
            _Tool = value;
            toolStripButtonSelect.Checked = _Tool == ModalTools.Select;
            toolStripButtonPan.Checked = _Tool == ModalTools.Pan;
            toolStripButtonZoom.Checked = _Tool == ModalTools.Zoom;
            switch (_Tool)
               {
               case ModalTools.Select:
                  if (selectTool == null)
                     {
                     selectTool = new ToolSet();
                     selectTool.Add(new ToolMap(new ToolZoom(), MouseButtons.Left | MouseButtons.Right, MouseButtons.Left, Keys.Shift, Keys.Shift));
                     selectTool.Add(new ToolMap(new ToolPan(), MouseButtons.Left | MouseButtons.Right, MouseButtons.Left, Keys.Control, Keys.Control));
                     selectTool.Add(new ToolMap(new ToolAdjust(this), MouseButtons.Left | MouseButtons.Right, MouseButtons.Left, Keys.None, Keys.None));
                     }
                  gvc.ToolSet = selectTool;
                  toolStripStatusLabelTip.Text = "use mouse to adjust Diametral Pitch; SHIFT: Zoom; CONTROL: Pan";
                  break;
               case ModalTools.Pan:
                  if (panTool == null)
                     {
                     panTool = new ToolSet();
                     panTool.Add(new ToolMap(new ToolZoom(), MouseButtons.Left | MouseButtons.Right, MouseButtons.Left, Keys.Shift, Keys.Shift));
                     panTool.Add(new ToolMap(new ToolPan(), MouseButtons.Left | MouseButtons.Right, MouseButtons.Left, Keys.None, Keys.None));
                     }
                  toolStripStatusLabelTip.Text = "use mouse to Pan; SHIFT: Zoom";
                  gvc.ToolSet = panTool;
                  break;
               case ModalTools.Zoom:
                  if (zoomTool == null)
                     {
                     zoomTool = new ToolSet();
                     zoomTool.Add(new ToolMap(new ToolPan(), MouseButtons.Left | MouseButtons.Right, MouseButtons.Left, Keys.Shift, Keys.Shift));
                     zoomTool.Add(new ToolMap(new ToolZoom(), MouseButtons.Left | MouseButtons.Right, MouseButtons.Left, Keys.None, Keys.None));
                     }
                  toolStripStatusLabelTip.Text = "use mouse to Zoom; SHIFT: Pan";
                  gvc.ToolSet = zoomTool;
                  break;
               }
            }
         }

      /// <summary>
      /// A drag tool that changes the diametral pitch by horizontal mouse motion.
      /// </summary>
      public class ToolAdjust : ToolBase
         {
         MainForm Form;
         /// <summary>
         /// Unrounded running pitch, kept apart from the gear so that small moves still add up
         /// across events.
         /// </summary>
         double Value;
         public ToolAdjust(MainForm form)
            {
            Form = form;
            Cursor = Cursors.Arrow;
            }

         protected override bool MouseDown(MouseEventArgs e)
            {
            // Each drag starts from the gear's current pitch.
            Value = Form.Gear.DiametralPitch;
            return base.MouseDown(e);
            }

         protected override bool MouseMove(bool Capture, MouseEventArgs e)
            {
            // Moves without a held button are not handled.
            if (Capture == false) return false;
            // The x difference is divided by 50 and the sum is rounded to one decimal. From 10.0,
            // a difference of 3 gives 10.06 and sets 10.1; five differences of 10 add 0.2 each and
            // reach 11.0.
            Value += ptDiffLast.x / 50;
            // Assigning the pitch is expected to raise Gear.Changed, which redraws the view.
            Form.Gear.DiametralPitch = Math.Round(Value,1);
            return true;
            }
         }

      #region events

      private void MainForm_Load(object sender, EventArgs e)
         {
         // The tool is set first so the view has a tool set and the status tip has text.
         Tool = ModalTools.Select;
         SettingsHelper.LoadSettings(this, Properties.Settings.Default);

         Gear = new Gear();
         Gear.DiametralPitch = Properties.Settings.Default.DiametralPitch;
         Gear.NumberOfTeeth = Properties.Settings.Default.NumberOfTeeth;
         Gear.PressureAngle = Properties.Settings.Default.PressureAngle;
         Gear.FilletArcAngle = Properties.Settings.Default.FilletArcAngle;
         Gear.Precision = Properties.Settings.Default.Precision;
         Gear.Annotations = Properties.Settings.Default.Annotations;
         FileName = Properties.Settings.Default.FileName;

         // Enum.Parse throws if the stored string is not a name of Units.
         Units = (Units)Enum.Parse(typeof(Units), Properties.Settings.Default.Units);

         // The Changed handler is attached only at the end. The settings assignments above
         // therefore cause no redraw, and one SetGraphic call draws the loaded gear before
         // FitToWindow sizes the view to it.
         propertyGrid.SelectedObject = Gear;
         SetGraphic();
         gvc.FitToWindow();

         Gear.Changed += new EventHandler(Gear_Changed);
         }

      /// <summary>
      /// Draws a circle of diameter d centred on the origin, in a single contour named "decor". The
      /// first call creates that contour and puts it at the front of the set; a second call adds
      /// its circle to the same contour, so two-circle decors share one style.
      /// </summary>
      private void AddDecorCircle(ContourSet Set, double d)
         {
         Contour Decor = Set["decor"];
         if (Decor == null)
            {
            Decor = new Contour();
            Decor.Name = "decor";
            Decor.Color = Color.Magenta;
            Decor.LineWidth = -2;
            Decor.PenStyle.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            Set.AddFirst(Decor);
            }
         Poly2 pline = new Poly2();
         CircleSeg2 circle = new CircleSeg2(new Circle2(new Vector2(0, 0), d / 2));
         pline.AddFirst(circle);
         Decor.AddLast(pline);
         }

      /// <summary>
      /// The gear contour is generated anew on every call, so decor circles never build up across
      /// redraws. The depth decors draw the two circles that bound that band: Addendum uses outer
      /// and pitch, Dedendum uses pitch and root, Whole Depth uses outer and root.
      /// </summary>
      private void SetGraphic()
         {
         ContourSet Set = Gear.GenerateContour();
         switch (Decor)
            {
            case DecorType.None:
               break;
            case DecorType.OuterDiameter:
               AddDecorCircle(Set, Gear.OuterDiameter);
               break;
            case DecorType.PitchDiameter:
               AddDecorCircle(Set, Gear.PitchDiameter);
               break;
            case DecorType.BaseDiameter:
               AddDecorCircle(Set, Gear.BaseDiameter);
               break;
            case DecorType.RootDiameter:
               AddDecorCircle(Set, Gear.RootDiameter);
               break;
            case DecorType.Addendum:
               AddDecorCircle(Set, Gear.OuterDiameter);
               AddDecorCircle(Set, Gear.PitchDiameter);
               break;
            case DecorType.Dedendum:
               AddDecorCircle(Set, Gear.PitchDiameter);
               AddDecorCircle(Set, Gear.RootDiameter);
               break;
            case DecorType.WholeDepth:
               AddDecorCircle(Set, Gear.OuterDiameter);
               AddDecorCircle(Set, Gear.RootDiameter);
               break;
            }
         gvc.GraphicData = Set;
         // The grid is refreshed because the gear's derived values may have changed along with the
         // drawing.
         propertyGrid.Refresh();
         }

      private void Gear_Changed(object sender, EventArgs e)
         {
         SetGraphic();
         }

      /// <summary>
      /// Mirrors the loading in MainForm_Load; a setting added there needs saving here too.
      /// </summary>
      private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
         {
         Properties.Settings.Default.DiametralPitch = Gear.DiametralPitch;
         Properties.Settings.Default.NumberOfTeeth = Gear.NumberOfTeeth;
         Properties.Settings.Default.PressureAngle = Gear.PressureAngle;
         Properties.Settings.Default.FilletArcAngle = Gear.FilletArcAngle;
         Properties.Settings.Default.Precision = Gear.Precision;
         Properties.Settings.Default.Annotations = Gear.Annotations;
         Properties.Settings.Default.FileName = FileName;
         Properties.Settings.Default.Units = Units.ToString();
         SettingsHelper.SaveSettings(this, Properties.Settings.Default);
         }

      private void toolStripButtonSaveDXF_Click(object sender, EventArgs e)
         {
         SaveFileDialog dlg = new SaveFileDialog();
         dlg.Filter = "DXF files (*.DXF)|*.DXF";
         dlg.FileName = FileName;
         // The dialog is disposed on both the cancel and the OK path.
         if (dlg.ShowDialog() != DialogResult.OK) { dlg.Dispose(); return; }
         FileName = dlg.FileName;
         dlg.Dispose();

         // The export uses a fresh contour, so decor circles are never written to the file.
         ContourSet Set = Gear.GenerateContour();
         // In metric mode the geometry is scaled by 25.4 (inches to millimetres), and the second
         // argument to SaveDXF is 1; in standard mode it is left unscaled and 0 is passed.
         if (MetricConverter.Units == Units.Metric) Set.Scale(25.4);
         Set.SaveDXF(FileName, MetricConverter.Units == Units.Metric ? 1 : 0);
         }

      private void standardToolStripMenuItem_Click(object sender, EventArgs e)
         {
         Units = Units.Standard;
         }

      private void metricToolStripMenuItem_Click(object sender, EventArgs e)
         {
         Units = Units.Metric;
         }

      private void toolStripButtonFitToWindow_Click(object sender, EventArgs e)
         {
         gvc.FitToWindow();
         }

      private void toolStripButtonSelect_Click(object sender, EventArgs e)
         {
         Tool = ModalTools.Select;
         }

      private void toolStripButtonPan_Click(object sender, EventArgs e)
         {
         Tool = ModalTools.Pan;
         }

      private void toolStripButtonZoom_Click(object sender, EventArgs e)
         {
         Tool = ModalTools.Zoom;
         }

      /// <summary>
      /// The cases compare against the grid's displayed labels, so renaming a property's display
      /// name breaks its decor. Any other row clears the decor.
      /// </summary>
      private void propertyGrid_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
         {
         switch (e.NewSelection.Label)
            {
            case "Outer Diameter":
               Decor = DecorType.OuterDiameter;
               break;
            case "Pitch Diameter":
               Decor = DecorType.PitchDiameter;
               break;
            case "Base Diameter":
               Decor = DecorType.BaseDiameter;
               break;
            case "Root Diameter":
               Decor = DecorType.RootDiameter;
               break;
            case "Addendum":
               Decor = DecorType.Addendum;
               break;
            case "Dedendum":
               Decor = DecorType.Dedendum;
               break;
            case "Whole Depth":
               Decor = DecorType.WholeDepth;
               break;
            default:
               Decor = DecorType.None;
               break;
            }
         }

      private void toolStripButtonInfo_Click(object sender, EventArgs e)
         {
         AboutBox dlg = new AboutBox();
         dlg.AppMoreInfo = "This program is provided as freeware as a public service, free of charge. If you use it, you assume responsibility for any and all outcomes of that use. You may not sell the package or include it in any other package without written consent."
            + Environment.NewLine + Environment.NewLine +
            "This free software is distributed under the GNU General Public License. This license restricts your usage of the software in derivative works. Consult the GNU website for details:"
            + Environment.NewLine + Environment.NewLine +
            "http://www.gnu.org/licenses/gpl.html" + Environment.NewLine + Environment.NewLine +
            "Consult the author's website for the most up-to-date version and more information:" + Environment.NewLine + Environment.NewLine +
            "http://www.vendor.example/Software/GearDXF/" + Environment.NewLine + Environment.NewLine +
            "For an excellent discussion on gear theory and nomenclature, see:" + Environment.NewLine + Environment.NewLine +
            "http://www.vendor.example/Software/GearDXF/gear_theory.pdf";
         // The dialog is modal with this form as owner and is disposed after it closes.
         dlg.ShowDialog(this);
         dlg.Dispose();
         }

      /// <summary>
      /// Marks the same Ctrl shortcuts handled on release as KeyDown does on press.
      /// </summary>
      private void MainForm_KeyUp(object sender,KeyEventArgs e)
         {
         // While the view holds mouse capture (a drag in progress), keys are left to other
         // handlers.
         if (gvc.Capture) return;
         switch (e.KeyCode)
            {
            case Keys.F:
            case Keys.I:
            case Keys.P:
            case Keys.S:
            case Keys.Z:
               if ((Control.ModifierKeys & Keys.Control) != 0) e.Handled = true; break;
            case Keys.Escape:
               break;
            }
         }

      /// <summary>
      /// KeyPreview is set on the form, so these shortcuts reach it before the focused control.
      /// Letter keys act only with Control held; Escape needs no modifier.
      /// </summary>
      private void MainForm_KeyDown(object sender, KeyEventArgs e)
         {
         if (gvc.Capture) return;
         switch (e.KeyCode)
            {
            case Keys.F:
               if ((Control.ModifierKeys & Keys.Control) == 0) break;
               gvc.FitToWindow();
               e.Handled = true; break;
            case Keys.I:
               if ((Control.ModifierKeys & Keys.Control) == 0) break;
               // The click handlers ignore their arguments, so passing null is enough here.
               toolStripButtonInfo_Click(null, null);
               e.Handled = true;
               break;
            case Keys.P:
               if ((Control.ModifierKeys & Keys.Control) == 0) break;
               Tool = ModalTools.Pan;
               e.Handled = true; break;
            case Keys.S:
               if ((Control.ModifierKeys & Keys.Control) == 0) break;
               toolStripButtonSaveDXF_Click(null, null);
               e.Handled = true; break;
            case Keys.Z:
               if ((Control.ModifierKeys & Keys.Control) == 0) break;
               Tool = ModalTools.Zoom;
               e.Handled = true;
               break;
            case Keys.Escape:
               Tool = ModalTools.Select;
               e.Handled = true;
               break;
            }
         }

      #endregion

      /// <summary>
      /// Handles the character events that the Ctrl shortcuts and Escape produce, so that a focused
      /// control such as a grid editor does not get them as typed text.
      /// </summary>
      private void MainForm_KeyPress(object sender,KeyPressEventArgs e)
         {
         if (gvc.Capture) return;
         switch (e.KeyChar)
            {
            // With Ctrl held the letters arrive as control characters: Ctrl-F is 6, Ctrl-I 9,
            // Ctrl-P 16, Ctrl-S 19 and Ctrl-Z 26.
            case (char)6:
            case (char)9:
            case (char)16:
            case (char)19:
            case (char)26:
               if ((Control.ModifierKeys & Keys.Control) == 0) break;
               e.Handled = true; break;
            // Character 27 is Escape, handled whether or not Control is down.
            case (char)27:
               e.Handled = true;
               break;
            }
         }
      }
   }
