/*
 * A small window for picking a version number: a numeric picker bounded by MaxVersion sits beside
 * a read-only text box that shows VersionDescription. Every change to the picker raises
 * RequestedVersionChanged, so the owner can update the description to match the chosen version.
 */
using System;
using System.Windows.Forms;

namespace BriroLin.Gantt
{
	public class ChooseGanttVersionWindow : Form
	{
		public int MaxVersion
		{
			get { return (int)versionPicker.Maximum; }
			set { versionPicker.Maximum = value; }
		}

		public int RequestedVersion
		{
			get { return (int)versionPicker.Value; }
			// The designer sets the minimum and maximum to 1, and NumericUpDown rejects values
			// outside that range, so MaxVersion must be raised before a value above 1 is set here.
			set { versionPicker.Value = value; }
		}

		public string VersionDescription
		{
			get { return versionNameLabel.Text; }
			set { versionNameLabel.Text = value; }
		}

		public event EventHandler RequestedVersionChanged;

		public ChooseGanttVersionWindow()
		{
			InitializeComponent();
			Icon = GlobalIcons.WindowIcon;
			versionPicker.ValueChanged += new EventHandler(versionPicker_ValueChanged);
		}

		private void versionPicker_ValueChanged(object sender, EventArgs e)
		{
			// The event is raised with null EventArgs, so handlers should read RequestedVersion
			// rather than the arguments.
			if(RequestedVersionChanged != null)
				RequestedVersionChanged(this, null);
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.NumericUpDown versionPicker;
		private System.Windows.Forms.TextBox versionNameLabel;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseGanttVersionWindow));
			this.versionPicker = new System.Windows.Forms.NumericUpDown();
			this.versionNameLabel = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.versionPicker)).BeginInit();
			this.SuspendLayout();
			// 
			// versionPicker
			// 
			this.versionPicker.Location = new System.Drawing.Point(12, 12);
			this.versionPicker.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.versionPicker.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.versionPicker.Name = "versionPicker";
			this.versionPicker.Size = new System.Drawing.Size(58, 20);
			this.versionPicker.TabIndex = 0;
			this.versionPicker.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// versionNameLabel
			// 
			this.versionNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.versionNameLabel.Location = new System.Drawing.Point(76, 11);
			this.versionNameLabel.Multiline = true;
			this.versionNameLabel.Name = "versionNameLabel";
			this.versionNameLabel.ReadOnly = true;
			this.versionNameLabel.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.versionNameLabel.Size = new System.Drawing.Size(454, 123);
			this.versionNameLabel.TabIndex = 2;
			this.versionNameLabel.Text = "Current";
			// 
			// ChooseGanttVersionWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(542, 146);
			this.Controls.Add(this.versionNameLabel);
			this.Controls.Add(this.versionPicker);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ChooseGanttVersionWindow";
			this.Text = "Choose Version";
			((System.ComponentModel.ISupportInitialize)(this.versionPicker)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
