namespace BriroLin
{
   partial class CustomerMoodControl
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
         if(faceBox.Image != null)
         {
            System.Drawing.Image tempImage = faceBox.Image;
            faceBox.Image = null;
            tempImage.Dispose();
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
         this.trackBar = new System.Windows.Forms.TrackBar();
         this.faceBox = new System.Windows.Forms.PictureBox();
         this.moodLabel = new System.Windows.Forms.Label();
         ((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.faceBox)).BeginInit();
         this.SuspendLayout();
         // 
         // trackBar
         // 
         this.trackBar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.trackBar.Location = new System.Drawing.Point(0, 0);
         this.trackBar.Maximum = 9;
         this.trackBar.Minimum = -1;
         this.trackBar.Name = "trackBar";
         this.trackBar.Size = new System.Drawing.Size(74, 45);
         this.trackBar.TabIndex = 0;
         this.trackBar.TickStyle = System.Windows.Forms.TickStyle.None;
         this.trackBar.Value = -1;
         // 
         // faceBox
         // 
         this.faceBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.faceBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.faceBox.Location = new System.Drawing.Point(67, 0);
         this.faceBox.Name = "faceBox";
         this.faceBox.Size = new System.Drawing.Size(40, 35);
         this.faceBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
         this.faceBox.TabIndex = 1;
         this.faceBox.TabStop = false;
         // 
         // moodLabel
         // 
         this.moodLabel.AutoSize = true;
         this.moodLabel.UseMnemonic = false;
         this.moodLabel.Location = new System.Drawing.Point(3, 22);
         this.moodLabel.Name = "moodLabel";
         this.moodLabel.Size = new System.Drawing.Size(0, 13);
         this.moodLabel.TabIndex = 2;
         // 
         // CustomerMoodControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.moodLabel);
         this.Controls.Add(this.faceBox);
         this.Controls.Add(this.trackBar);
         this.Name = "CustomerMoodControl";
         this.Size = new System.Drawing.Size(107, 35);
         ((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.faceBox)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion

      private System.Windows.Forms.TrackBar trackBar;
      private System.Windows.Forms.PictureBox faceBox;
      private System.Windows.Forms.Label moodLabel;
   }
}
