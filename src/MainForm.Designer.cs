namespace GearDXF
   {
   partial class MainForm
      {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
         {
         if (disposing && (components != null))
            {
            components.Dispose();
            }
         base.Dispose(disposing);
         }

      #region Windows Form Designer generated code

      private void InitializeComponent()
         {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
         this.toolStrip1 = new System.Windows.Forms.ToolStrip();
         this.toolStripButtonSaveDXF = new System.Windows.Forms.ToolStripButton();
         this.toolStripDropDownButtonUnits = new System.Windows.Forms.ToolStripDropDownButton();
         this.standardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.metricToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.toolStripButtonFitToWindow = new System.Windows.Forms.ToolStripButton();
         this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
         this.toolStripButtonSelect = new System.Windows.Forms.ToolStripButton();
         this.toolStripButtonPan = new System.Windows.Forms.ToolStripButton();
         this.toolStripButtonZoom = new System.Windows.Forms.ToolStripButton();
         this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
         this.toolStripButtonInfo = new System.Windows.Forms.ToolStripButton();
         this.statusStrip = new System.Windows.Forms.StatusStrip();
         this.toolStripStatusLabelTip = new System.Windows.Forms.ToolStripStatusLabel();
         this.splitContainer1 = new System.Windows.Forms.SplitContainer();
         this.propertyGrid = new System.Windows.Forms.PropertyGrid();
         this.gvc = new FMLib.GraphicView.GraphicViewControl();
         this.toolStrip1.SuspendLayout();
         this.statusStrip.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
         this.splitContainer1.Panel1.SuspendLayout();
         this.splitContainer1.Panel2.SuspendLayout();
         this.splitContainer1.SuspendLayout();
         this.SuspendLayout();
         // 
         // toolStrip1
         // 
         this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSaveDXF,
            this.toolStripDropDownButtonUnits,
            this.toolStripButtonFitToWindow,
            this.toolStripSeparator1,
            this.toolStripButtonSelect,
            this.toolStripButtonPan,
            this.toolStripButtonZoom,
            this.toolStripSeparator2,
            this.toolStripButtonInfo});
         this.toolStrip1.Location = new System.Drawing.Point(0, 0);
         this.toolStrip1.Name = "toolStrip1";
         this.toolStrip1.Size = new System.Drawing.Size(977, 25);
         this.toolStrip1.TabIndex = 0;
         this.toolStrip1.Text = "toolStrip1";
         // 
         // toolStripButtonSaveDXF
         // 
         this.toolStripButtonSaveDXF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.toolStripButtonSaveDXF.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSaveDXF.Image")));
         this.toolStripButtonSaveDXF.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.toolStripButtonSaveDXF.Name = "toolStripButtonSaveDXF";
         this.toolStripButtonSaveDXF.Size = new System.Drawing.Size(23, 22);
         this.toolStripButtonSaveDXF.Text = "Save DXF (Ctrl-S)";
         this.toolStripButtonSaveDXF.Click += new System.EventHandler(this.toolStripButtonSaveDXF_Click);
         // 
         // toolStripDropDownButtonUnits
         // 
         this.toolStripDropDownButtonUnits.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
         this.toolStripDropDownButtonUnits.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.standardToolStripMenuItem,
            this.metricToolStripMenuItem});
         this.toolStripDropDownButtonUnits.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonUnits.Image")));
         this.toolStripDropDownButtonUnits.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.toolStripDropDownButtonUnits.Name = "toolStripDropDownButtonUnits";
         this.toolStripDropDownButtonUnits.Size = new System.Drawing.Size(67, 22);
         this.toolStripDropDownButtonUnits.Text = "Standard";
         this.toolStripDropDownButtonUnits.ToolTipText = "Units";
         // 
         // standardToolStripMenuItem
         // 
         this.standardToolStripMenuItem.Name = "standardToolStripMenuItem";
         this.standardToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
         this.standardToolStripMenuItem.Text = "Standard";
         this.standardToolStripMenuItem.Click += new System.EventHandler(this.standardToolStripMenuItem_Click);
         // 
         // metricToolStripMenuItem
         // 
         this.metricToolStripMenuItem.Name = "metricToolStripMenuItem";
         this.metricToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
         this.metricToolStripMenuItem.Text = "Metric";
         this.metricToolStripMenuItem.Click += new System.EventHandler(this.metricToolStripMenuItem_Click);
         // 
         // toolStripButtonFitToWindow
         // 
         this.toolStripButtonFitToWindow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.toolStripButtonFitToWindow.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonFitToWindow.Image")));
         this.toolStripButtonFitToWindow.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.toolStripButtonFitToWindow.Name = "toolStripButtonFitToWindow";
         this.toolStripButtonFitToWindow.Size = new System.Drawing.Size(23, 22);
         this.toolStripButtonFitToWindow.Text = "FitToWindow (Ctrl-F)";
         this.toolStripButtonFitToWindow.ToolTipText = "FitToWindow (Ctrl-F)";
         this.toolStripButtonFitToWindow.Click += new System.EventHandler(this.toolStripButtonFitToWindow_Click);
         // 
         // toolStripSeparator1
         // 
         this.toolStripSeparator1.Name = "toolStripSeparator1";
         this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
         // 
         // toolStripButtonSelect
         // 
         this.toolStripButtonSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.toolStripButtonSelect.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSelect.Image")));
         this.toolStripButtonSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.toolStripButtonSelect.Name = "toolStripButtonSelect";
         this.toolStripButtonSelect.Size = new System.Drawing.Size(23, 22);
         this.toolStripButtonSelect.Text = "Adjust (ESC)";
         this.toolStripButtonSelect.Click += new System.EventHandler(this.toolStripButtonSelect_Click);
         // 
         // toolStripButtonPan
         // 
         this.toolStripButtonPan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.toolStripButtonPan.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPan.Image")));
         this.toolStripButtonPan.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.toolStripButtonPan.Name = "toolStripButtonPan";
         this.toolStripButtonPan.Size = new System.Drawing.Size(23, 22);
         this.toolStripButtonPan.Text = "Pan (Ctrl-P)";
         this.toolStripButtonPan.ToolTipText = "Pan (Ctrl-P)";
         this.toolStripButtonPan.Click += new System.EventHandler(this.toolStripButtonPan_Click);
         // 
         // toolStripButtonZoom
         // 
         this.toolStripButtonZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.toolStripButtonZoom.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonZoom.Image")));
         this.toolStripButtonZoom.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.toolStripButtonZoom.Name = "toolStripButtonZoom";
         this.toolStripButtonZoom.Size = new System.Drawing.Size(23, 22);
         this.toolStripButtonZoom.Text = "Zoom (Ctrl-Z)";
         this.toolStripButtonZoom.ToolTipText = "Zoom (Ctrl-Z)";
         this.toolStripButtonZoom.Click += new System.EventHandler(this.toolStripButtonZoom_Click);
         // 
         // toolStripSeparator2
         // 
         this.toolStripSeparator2.Name = "toolStripSeparator2";
         this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
         // 
         // toolStripButtonInfo
         // 
         this.toolStripButtonInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.toolStripButtonInfo.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonInfo.Image")));
         this.toolStripButtonInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.toolStripButtonInfo.Name = "toolStripButtonInfo";
         this.toolStripButtonInfo.Size = new System.Drawing.Size(23, 22);
         this.toolStripButtonInfo.Text = "Info (I)";
         this.toolStripButtonInfo.ToolTipText = "Info (^I)";
         this.toolStripButtonInfo.Click += new System.EventHandler(this.toolStripButtonInfo_Click);
         // 
         // statusStrip
         // 
         this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelTip});
         this.statusStrip.Location = new System.Drawing.Point(0, 696);
         this.statusStrip.Name = "statusStrip";
         this.statusStrip.Size = new System.Drawing.Size(977, 22);
         this.statusStrip.TabIndex = 1;
         this.statusStrip.Text = "statusStrip1";
         // 
         // toolStripStatusLabelTip
         // 
         this.toolStripStatusLabelTip.Name = "toolStripStatusLabelTip";
         this.toolStripStatusLabelTip.Size = new System.Drawing.Size(118, 17);
         this.toolStripStatusLabelTip.Text = "toolStripStatusLabel1";
         // 
         // splitContainer1
         // 
         this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.splitContainer1.Location = new System.Drawing.Point(0, 25);
         this.splitContainer1.Name = "splitContainer1";
         // 
         // splitContainer1.Panel1
         // 
         this.splitContainer1.Panel1.Controls.Add(this.propertyGrid);
         // 
         // splitContainer1.Panel2
         // 
         this.splitContainer1.Panel2.Controls.Add(this.gvc);
         this.splitContainer1.Size = new System.Drawing.Size(977, 671);
         this.splitContainer1.SplitterDistance = 325;
         this.splitContainer1.TabIndex = 2;
         // 
         // propertyGrid
         // 
         this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
         this.propertyGrid.Location = new System.Drawing.Point(0, 0);
         this.propertyGrid.Name = "propertyGrid";
         this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
         this.propertyGrid.Size = new System.Drawing.Size(325, 671);
         this.propertyGrid.TabIndex = 0;
         this.propertyGrid.ToolbarVisible = false;
         this.propertyGrid.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.propertyGrid_SelectedGridItemChanged);
         // 
         // gvc
         // 
         this.gvc.BackColor = System.Drawing.Color.White;
         this.gvc.Cursor = System.Windows.Forms.Cursors.Cross;
         this.gvc.Dock = System.Windows.Forms.DockStyle.Fill;
         this.gvc.Location = new System.Drawing.Point(0, 0);
         this.gvc.Marquee = ((FMLib.Geometry.Rect2)(resources.GetObject("gvc.Marquee")));
         this.gvc.Name = "gvc";
         this.gvc.RubberBand = ((FMLib.Geometry.Line2)(resources.GetObject("gvc.RubberBand")));
         this.gvc.Size = new System.Drawing.Size(648, 671);
         this.gvc.TabIndex = 0;
         // 
         // MainForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(977, 718);
         this.Controls.Add(this.splitContainer1);
         this.Controls.Add(this.statusStrip);
         this.Controls.Add(this.toolStrip1);
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.KeyPreview = true;
         this.Name = "MainForm";
         this.Text = "GearDXF";
         this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
         this.Load += new System.EventHandler(this.MainForm_Load);
         this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
         this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
         this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
         this.toolStrip1.ResumeLayout(false);
         this.toolStrip1.PerformLayout();
         this.statusStrip.ResumeLayout(false);
         this.statusStrip.PerformLayout();
         this.splitContainer1.Panel1.ResumeLayout(false);
         this.splitContainer1.Panel2.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
         this.splitContainer1.ResumeLayout(false);
         this.ResumeLayout(false);
         this.PerformLayout();
         }

      #endregion

      private System.Windows.Forms.ToolStrip toolStrip1;
      private System.Windows.Forms.ToolStripButton toolStripButtonSaveDXF;
      private System.Windows.Forms.StatusStrip statusStrip;
      private System.Windows.Forms.SplitContainer splitContainer1;
      private System.Windows.Forms.PropertyGrid propertyGrid;
      private FMLib.GraphicView.GraphicViewControl gvc;
      private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonUnits;
      private System.Windows.Forms.ToolStripMenuItem standardToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem metricToolStripMenuItem;
      private System.Windows.Forms.ToolStripButton toolStripButtonFitToWindow;
      private System.Windows.Forms.ToolStripButton toolStripButtonPan;
      private System.Windows.Forms.ToolStripButton toolStripButtonZoom;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
      private System.Windows.Forms.ToolStripButton toolStripButtonSelect;
      private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelTip;
      private System.Windows.Forms.ToolStripButton toolStripButtonInfo;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
      }
   }
