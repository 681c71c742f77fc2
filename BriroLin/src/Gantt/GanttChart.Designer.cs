namespace BriroLin.Gantt
{
    partial class GanttChart
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chartPanel = new System.Windows.Forms.Panel();
            this.horizontalScroll = new System.Windows.Forms.HScrollBar();
            this.verticalScroll = new System.Windows.Forms.VScrollBar();
            this.dateBar = new GanttRowBar();
            this.rowBar = new GanttRowBar();
            this.columnBar = new GanttColumnBar();
            this.field = new GanttField();
            this.chartPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // chartPanel
            // 
            this.chartPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chartPanel.AutoScroll = true;
            this.chartPanel.Controls.Add(this.dateBar);
            this.chartPanel.Controls.Add(this.horizontalScroll);
            this.chartPanel.Controls.Add(this.verticalScroll);
            this.chartPanel.Controls.Add(this.rowBar);
            this.chartPanel.Controls.Add(this.columnBar);
            this.chartPanel.Controls.Add(this.field);
            this.chartPanel.Location = new System.Drawing.Point(0, 3);
            this.chartPanel.Name = "chartPanel";
            this.chartPanel.Size = new System.Drawing.Size(762, 431);
            this.chartPanel.TabIndex = 0;
            // 
            // horizontalScroll
            // 
            this.horizontalScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.horizontalScroll.Location = new System.Drawing.Point(86, 411);
            this.horizontalScroll.Maximum = 365;
            this.horizontalScroll.Minimum = -365;
            this.horizontalScroll.Name = "horizontalScroll";
            this.horizontalScroll.Size = new System.Drawing.Size(659, 17);
            this.horizontalScroll.TabIndex = 4;
            // 
            // verticalScroll
            // 
            this.verticalScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.verticalScroll.LargeChange = 1;
            this.verticalScroll.Location = new System.Drawing.Point(745, 56);
            this.verticalScroll.Maximum = 0;
            this.verticalScroll.Name = "verticalScroll";
            this.verticalScroll.Size = new System.Drawing.Size(17, 355);
            this.verticalScroll.TabIndex = 3;
            // 
            // dateBar
            // 
            this.dateBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dateBar.Enabled = false;
            this.dateBar.FirstVisibleRow = 0;
            this.dateBar.ForeColor = System.Drawing.Color.LightCyan;
            this.dateBar.Location = new System.Drawing.Point(683, 56);
            this.dateBar.Name = "dateBar";
            this.dateBar.RowHeight = 30;
            this.dateBar.Size = new System.Drawing.Size(62, 355);
            this.dateBar.TabIndex = 5;
            this.dateBar.TabStop = false;
            // 
            // rowBar
            // 
            this.rowBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.rowBar.FirstVisibleRow = 0;
            this.rowBar.ForeColor = System.Drawing.Color.LightCyan;
            this.rowBar.Location = new System.Drawing.Point(0, 56);
            this.rowBar.Name = "rowBar";
            this.rowBar.RowHeight = 30;
            this.rowBar.Size = new System.Drawing.Size(87, 355);
            this.rowBar.TabIndex = 2;
            this.rowBar.TabStop = false;
            // 
            // columnBar
            // 
            this.columnBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.columnBar.ColumnWidth = 40;
            this.columnBar.Enabled = false;
            this.columnBar.FirstDate = new System.DateTime(2008, 4, 17, 0, 0, 0, 0);
            this.columnBar.ForeColor = System.Drawing.Color.LightCyan;
            this.columnBar.Location = new System.Drawing.Point(86, 0);
            this.columnBar.Name = "columnBar";
            this.columnBar.Size = new System.Drawing.Size(600, 56);
            this.columnBar.TabIndex = 1;
            this.columnBar.TabStop = false;
            // 
            // field
            // 
            this.field.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.field.BackColor = System.Drawing.Color.White;
            this.field.ColumnWidth = 40;
            this.field.FirstSunday = 0;
            this.field.FirstVisibleRow = 0;
            this.field.ForeColor = System.Drawing.Color.LightCyan;
            this.field.LeftmostVisible = 0;
            this.field.Location = new System.Drawing.Point(86, 56);
            this.field.Manager = null;
            this.field.Name = "field";
            this.field.Size = new System.Drawing.Size(600, 355);
            this.field.TabIndex = 0;
            this.field.TabStop = false;
            this.field.ZeroColumnColor = System.Drawing.Color.LightBlue;
            // 
            // GanttChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chartPanel);
            this.Name = "GanttChart";
            this.Size = new System.Drawing.Size(765, 434);
            this.chartPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel chartPanel;
        private GanttField field;
        private GanttColumnBar columnBar;
        private GanttRowBar rowBar;
        private System.Windows.Forms.HScrollBar horizontalScroll;
        private System.Windows.Forms.VScrollBar verticalScroll;
        private GanttRowBar dateBar;
    }
}
