using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin.Gantt {
	public partial class GanttBar : UserControl {
		private const int bumperSize = 3;

		private System.ComponentModel.IContainer components;
		private bool showPrimaryGroupNameOnResources = false;
		private ManagerWrapper manager = null;
		private static EventHandler typeColorChanged;
		private GanttChartWrapper.ConfirmedState isConfirmed;

		/// <summary>
		/// Rectangle that can be clicked to open up an edit box for setting the
		/// text displayed on the bar.
		/// </summary>
		private Rectangle defaultLabelClickRect;
		private Rectangle labelClickRect;
		private EventHandler valueChanged;
		private EventHandler confirmedChanged;
		private EventHandler attachedResourcesChanged;
		private EventHandler drag;
		private EventHandler dragEnded;
		private EventHandler<GanttFieldScrollRequestedEventArgs> ganttFieldScrollRequested;
		private ContextMenu dragMenu;
		private MenuItem confirmUnconfirmMenuItem;
		private MenuItem confirmMenuItem;
		private MenuItem unconfirmMenuItem;
		private MenuItem projectedMenuItem;
		private MenuItem expectedMenuItem;
		private MenuItem adjustLaterRowsMenuItem;
		private MenuItem adjustOverlappingAndLaterRowsMenuItem;
		private MenuItem attachResourceMenuItem;
		private MenuItem availableResourcesMenuItem;
		private TextBox labelEditBox;
		private bool draggingLeft = false;
		private bool draggingRight = false;
		private bool draggingBoth = false;
		private bool hoveringOverDragLeft = false;
		private bool hoveringOverDragRight = false;
		private bool hoveringOverDragBoth = false;
		private bool hoveringOverText = false;
		private int lastMousePosX;
		private List<int> barIndicesAfterLeftEdge;
		private List<int> barIndicesAfterRightEdge;
		private int dragStartLeft;
		private int dragStartRight;
		private int dragStartRightFieldCoord;
		private int lastDragRightEdgeMovement;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}

			if (tooltip != null) {
				tooltip.Dispose();
				tooltip = null;
			}
			// The static event would otherwise keep a removed bar alive.
			GanttBar.TypeColorChanged -= new EventHandler(GanttBar_TypeColorChanged);

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			//
			// GanttBar
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "GanttBar";
			this.Size = new System.Drawing.Size(74, 20);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
