namespace BriroLin.Projects
{
   partial class CustomFields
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
            components.Dispose();
         throbController.StopThrob();
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.panel = new System.Windows.Forms.Panel();
         this.messageLabel = new System.Windows.Forms.Label();
         this.groupBox = new System.Windows.Forms.GroupBox();
         this.panel.SuspendLayout();
         this.groupBox.SuspendLayout();
         this.SuspendLayout();
         // 
         // panel
         // 
         this.panel.AutoScroll = true;
         this.panel.Controls.Add(this.messageLabel);
         this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.panel.Location = new System.Drawing.Point(3, 16);
         this.panel.Name = "panel";
         this.panel.Size = new System.Drawing.Size(355, 99);
         this.panel.TabIndex = 0;
         // 
         // messageLabel
         // 
         this.messageLabel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.messageLabel.Location = new System.Drawing.Point(0, 0);
         this.messageLabel.Name = "messageLabel";
         this.messageLabel.Size = new System.Drawing.Size(355, 99);
         this.messageLabel.TabIndex = 0;
         this.messageLabel.Text = "This project uses a project type to which you do not have access.";
         this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this.messageLabel.UseMnemonic = false;
         // 
         // groupBox
         // 
         this.groupBox.Controls.Add(this.panel);
         this.groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
         this.groupBox.Location = new System.Drawing.Point(0, 0);
         this.groupBox.Name = "groupBox";
         this.groupBox.Size = new System.Drawing.Size(361, 118);
         this.groupBox.TabIndex = 1;
         this.groupBox.TabStop = false;
         this.groupBox.Text = "Custom Fields";
         // 
         // CustomFields
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.groupBox);
         this.Name = "CustomFields";
         this.Size = new System.Drawing.Size(361, 118);
         this.panel.ResumeLayout(false);
         this.groupBox.ResumeLayout(false);
         this.ResumeLayout(false);

      }

      #endregion

      private System.Windows.Forms.Panel panel;
      private System.Windows.Forms.Label messageLabel;
      private System.Windows.Forms.GroupBox groupBox;
   }

}
