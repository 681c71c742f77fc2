/*
 * Shows a license agreement in a read-only, scrolling text box and reports the user's decision
 * through the form's DialogResult. The constructor builds the controls first and then loads the
 * agreement text into the box. The Next button closes the form with OK only when the agree option
 * is checked; otherwise it shows a prompt and leaves the form open. The Cancel button closes it
 * with Cancel. When the form is shown with ShowDialog, the value returned is therefore OK only
 * after an explicit agreement.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BriroLin
{
    /// <summary>
    /// Window with one text box, two radio buttons and two buttons, all created in
    /// InitializeComponent. The text box is anchored to all four sides, so it grows and shrinks as
    /// the window is resized. The radio buttons stay pinned to the bottom-left corner and the
    /// buttons to the bottom-right, so they keep their place under the text.
    /// </summary>
    public class EULA : Form
    {
        /// <summary>
        /// Verbatim string literal, so the line breaks and indentation inside it reach the text box
        /// unchanged. Each doubled quote mark inside it is one literal quote character in the
        /// displayed text. It is only read by the constructor, which copies it into textBox1.
        /// </summary>
        string eula = @"THIS SOFTWARE IS LICENSED, NOT SOLD. BY INSTALLING, COPYING OR OTHERWISE USING THE SOFTWARE (DEFINED BELOW), YOU AGREE TO BE BOUND BY THE TERMS OF THIS AGREEMENT. IF YOU DO NOT AGREE TO THE TERMS OF THIS AGREEMENT, YOU ARE NOT PERMITTED TO INSTALL, COPY OR USE THE SOFTWARE.

This software program and any updates to it (""the Software"") and its servers (""the Service"") are the copyrighted work of Lumenway Inc. (""Lumenway""). Any and all uses of the Software are governed by the terms of this End User License Agreement (the ""License Agreement"" or ""Agreement"").

   1. Grant of a Limited Use License.
      If you agree to this License Agreement, you may install the Software onto any number of computers owned and controlled by you as long as all other conditions of this EULA are met.

   2. Additional License Limitations.
      The license granted to you in Section 1 is subject to the limitations set forth in Sections 1 and 2 (collectively, the ""License Limitations""). Any use of the Software in violation of the License Limitations will be regarded as an infringement of Lumenway's copyrights in and to the Software. You agree that you will not:

          A. in whole or in part, reverse engineer, derive source code from, modify, disassemble, decompile, or create derivative works based on the Software;

          B. create or run a third-party server;
          
          C. create or run third-party client software unless following guidelines which Lumenway may release and unless the third-party client software requires an account for each user on the Service;
          
          D. intercept, emulate, or redirect the communication protocols used by the Software in any way, for any purpose, including without limitation creation of an unauthorized server;

          E. facilitate, create or maintain any unauthorized connection to the Service, including without limitation (a) any connection to any unauthorized server that emulates, or attempts to emulate, the Service; and (b) any connection using programs or tools not expressly approved by Lumenway;
          
          F. or use the Software or Service to store any data (including without limitation credit card information, banking information, personally identifiable customer data, or private medical information) that would require levels of security that the Service may not provide.  You agree to be responsible for any data placed by you onto Lumenway's servers.

   3. Ownership.

          A. All title, ownership rights and intellectual property rights in and to the Software and all copies thereof are owned or licensed by Lumenway. The Software may contain materials licensed by third parties, and the licensors of those materials may enforce their rights in the event of any violation of this License Agreement.

          B. You may permanently transfer all of your rights and obligations under the License Agreement to another only by physically transferring the original media (e.g., the CD-ROM or DVD you purchased), all original packaging, and all Manuals or other documentation distributed with the Software; provided, however, that you permanently delete all copies and installations of the Software in your possession or control, and that the recipient agrees to the terms of this License Agreement.  Accounts on the Service are non-transferable.
          
   4. Termination.
      This License Agreement is effective until terminated. You may terminate the License Agreement at any time by (i) permanently destroying all copies of the Software in your possession or control; and (ii) removing the Software from your hard drive. Lumenway may terminate this Agreement at any time for any reason or no reason. Upon termination for any reason, all licenses granted herein shall immediately terminate and you must immediately and permanently destroy all copies of the Software in your possession and control and remove the Software from your hard drive.

   5. Export Controls.
      The Software may not be re-exported, downloaded or otherwise exported into (or to a national or resident of) any country to which the U.S. has embargoed goods, or to anyone on the U.S. Treasury Department's list of Specially Designated Nationals or the U.S. Commerce Department's Table of Denial Orders. You represent and warrant that you are not located in, under the control of, or a national or resident of any such country or on any such list.

   6. Patches and Updates.
      Lumenway may deploy or provide patches, updates and modifications to the Software that must be installed for the user to continue to use the Service. Lumenway may update the Software remotely without the knowledge of the user, and you hereby grant to Software your consent to deploy and apply such patches, updates and modifications.

   7. Duration of the ""On-line"" Component of the Software.
      This Software is an 'on-line' service that must be used over the Internet through the Service as provided by Lumenway. You understand and agree that the Service is provided by Lumenway at its discretion and may be terminated or otherwise discontinued by Lumenway pursuant to the Terms of Use.

   8. Limited Warranty.
      THE SOFTWARE IS PROVIDED ""AS IS"" WITHOUT WARRANTY OF ANY KIND, EITHER EXPRESS OR IMPLIED, INCLUDING WITHOUT LIMITATION ANY IMPLIED WARRANTIES OF CONDITION, UNINTERRUPTED USE, MERCHANTABILITY, FITNESS FOR A PARTICULAR PURPOSE, OR NONINFRINGEMENT. The entire risk arising out of use or performance of the Software remains with the user. Notwithstanding the foregoing, Lumenway warrants up to and including 90 days from the date of your purchase of the Software that the media containing the Software shall be free from defects in material and workmanship. In the event that such media proves to be defective during that time period, and upon presentation to Lumenway of proof of purchase of the defective media, Lumenway will at its option (a) correct any defect, (b) provide you with a similar product of similar value, or (c) refund your money. THE FOREGOING IS YOUR SOLE AND EXCLUSIVE REMEDY FOR THE EXPRESS WARRANTY SET FORTH IN THIS SECTION. Some states do not allow the exclusion or limitation of implied warranties, so the above limitations may not apply to you.

   9. Limitation of Liability, Indemnity.
      NEITHER LUMENWAY NOR ITS PARENT, SUBSIDIARIES OR AFFILIATES SHALL BE LIABLE IN ANY WAY FOR ANY LOSS OR DAMAGE OF ANY KIND ARISING OUT OF THE SOFTWARE OR ANY USE OF THE SOFTWARE, INCLUDING WITHOUT LIMITATION LOSS OR THEFT OF DATA, LOSS OF GOODWILL, WORK STOPPAGE, COMPUTER FAILURE OR MALFUNCTION, OR ANY AND ALL OTHER DAMAGES OR LOSSES. FURTHER, NEITHER LUMENWAY NOR ITS PARENT, SUBSIDIARIES OR AFFILIATES SHALL BE LIABLE IN ANY WAY FOR ANY LOSS OR DAMAGE TO DATA, ACCOUNTS STORED BY THE SOFTWARE AND/OR THE SERVICE. LUMENWAY SHALL NOT BE RESPONSIBLE FOR ANY INTERRUPTIONS OF SERVICE, INCLUDING WITHOUT LIMITATION ISP DISRUPTIONS, SOFTWARE OR HARDWARE FAILURES, OR ANY OTHER EVENT WHICH MAY RESULT IN A LOSS OR THEFT OF DATA OR DISRUPTION OF SERVICE. IN NO EVENT WILL LUMENWAY BE LIABLE TO YOU FOR ANY INDIRECT, INCIDENTAL, SPECIAL, EXEMPLARY OR CONSEQUENTIAL DAMAGES. In no event shall Lumenway's liability, whether arising in contract, tort, strict liability or otherwise, exceed (in the aggregate) the total fees paid by you to Lumenway during the six (6) months immediately prior to the time such claim arose. You hereby agree to defend, indemnify and hold Lumenway harmless from and against any claim, liability, loss, injury, damage, cost or expense (including reasonable attorneys' fees) incurred by Lumenway arising out of or from your use of the Software. Some states do not allow the exclusion or limitation of incidental or consequential damages, so the above limitations may not apply to you.

  10. Changes to the Agreement.
      Lumenway reserves the right, at its sole discretion, to change, modify, add to, supplement or delete any of the terms and conditions of this License Agreement when Lumenway upgrades the Software, effective upon prior notice as follows: Lumenway will post the revised version of this License Agreement on the Lumenway website, and may provide such other notice as Lumenway may elect in its sole discretion. If any future changes to this License Agreement are unacceptable to you or cause you to no longer be in compliance with this License Agreement, you may terminate this License Agreement in accordance with Section 4 herein. Your installation and use of any of Lumenway’s updates or modifications to the Software or your continued use of the Software following notice of changes to this Agreement will demonstrate your acceptance of any and all such changes. Lumenway may change, modify, suspend, or discontinue any aspect of the Software or Service at any time. Lumenway may also impose limits on certain features or restrict your access to parts or all of the Software without notice or liability. You have no interest, monetary or otherwise, in any feature or content contained in the Software.

  11. Dispute Resolution and Governing Law.

          A. Informal Negotiations. To expedite resolution and control the cost of any dispute, controversy or claim related to this License Agreement (""Dispute""), you and Lumenway agree to first attempt to negotiate any Dispute (except those Disputes expressly provided below) informally for at least 30 days before initiating any arbitration or court proceeding. Such informal negotiations commence upon written notice from one person to the other. Lumenway will send its notice to your billing address and email you a copy to the email address you have provided to us. You will email your notice to legal@lumenway.example.

          B. Binding Arbitration. If you and Lumenway are unable to resolve a Dispute through informal negotiations, either you or Lumenway may elect to have the Dispute (except those Disputes expressly excluded below) finally and exclusively resolved by binding arbitration. Any election to arbitrate by one party shall be final and binding on the other. YOU UNDERSTAND THAT ABSENT THIS PROVISION, YOU WOULD HAVE THE RIGHT TO SUE IN COURT AND HAVE A JURY TRIAL. The arbitration shall be commenced and conducted under the Commercial Arbitration Rules of the American Arbitration Association (""AAA"") and, where appropriate, the AAAs Supplementary Procedures for Consumer Related Disputes (""AAA Consumer Rules""), both of which are available at the AAA website www.adr.org. The determination of whether a Dispute is subject to arbitration shall be governed by the Federal Arbitration Act and determined by a court rather than an arbitrator. Your arbitration fees and your share of arbitrator compensation shall be governed by the AAA Rules and, where appropriate, limited by the AAA Consumer Rules. If such costs are determined by the arbitrator to be excessive, Lumenway will pay all arbitration fees and expenses. The arbitration may be conducted in person, through the submission of documents, by phone or online. The arbitrator will make a decision in writing, but need not provide a statement of reasons unless requested by a party. The arbitrator must follow applicable law, and any award may be challenged if the arbitrator fails to do so. Except as otherwise provided in this License Agreement, you and Lumenway may litigate in court to compel arbitration, stay proceeding pending arbitration, or to confirm, modify, vacate or enter judgment on the award entered by the arbitrator.

          C. Restrictions. You and Lumenway agree that any arbitration shall be limited to the Dispute between Lumenway and you individually. To the full extent permitted by law, (1) no arbitration shall be joined with any other; (2) there is no right or authority for any Dispute to be arbitrated on a class-action basis or to utilize class action procedures; and (3) there is no right or authority for any Dispute to be brought in a purported representative capacity on behalf of the general public or any other persons.

          D. Exceptions to Informal Negotiations and Arbitration. You and Lumenway agree that the following Disputes are not subject to the above provisions concerning informal negotiations and binding arbitration: (1) any Disputes seeking to enforce or protect, or concerning the validity of, any of your or Lumenway's intellectual property rights; (2) any Dispute related to, or arising from, allegations of theft, piracy, invasion of privacy or unauthorized use; and (3) any claim for injunctive relief.

          E. Location. Any arbitration shall be initiated in the County of Kane, State of Illinois, United States of America. Any Dispute not subject to arbitration (other than claims proceeding in any small claims court), or where no election to arbitrate has been made, shall be decided by a court of competent jurisdiction within the County of Kane, State of Illinois, United States of America, and you and Lumenway agree to submit to the personal jurisdiction of that court.

          F. Governing Law. Except as otherwise set forth herein, this License Agreement shall be governed by, and will be construed under, the Laws of the United States of America and the law of the State of Illinois, without regard to choice of law principles. The application of the United Nations Convention on Contracts for the International Sale of Goods is expressly excluded. In some jurisdictions, other laws may apply if you choose not to agree to arbitrate as set forth above; provided, however, that such laws shall affect this Agreement only to the extent required by such jurisdiction. In such a case, this Agreement shall be interpreted to give maximum effect to the terms and conditions hereof.

          G. Severability. You and Lumenway agree that if any portion Section 11 is found illegal or unenforceable (except any portion of 11(D)) that portion shall be severed and the remainder of the Section shall be given full force and effect. If Section 11(D) is found to be illegal or unenforceable then neither you nor Lumenway will elect to arbitrate any Dispute falling within that portion of Section 11(D) found to be illegal or unenforceable and such Dispute shall be decided by a court of competent jurisdiction within the County of Kane, State of Illinois, United States of America, and you and Lumenway agree to submit to the personal jurisdiction of that court. 

  16. Miscellaneous.
      This License Agreement constitutes and contains the entire agreement between the parties with respect to the subject matter hereof and supersedes any prior oral or written agreements, provided, however, that this Agreement shall coexist with, and shall not supersede, the Terms of Use. To the extent that the provisions of this Agreement conflict with the provisions of the Terms of Use, the conflicting provisions in the Terms of Use shall govern. The provisions of Sections 4, 7, 8, 9 and 11 shall survive the termination of this Agreement for any reason. If any provision of this Agreement is found to be unenforceable, that provision shall be severed and the remainder of the Agreement shall be given full force and effect. 

I hereby acknowledge that I have read and understand the foregoing License Agreement and agree that by continuing I am acknowledging my agreement to be bound by the terms and conditions of this License Agreement.";

        /// <summary>
        /// Builds the form and fills it with the agreement. The order of steps matters: textBox1 is
        /// null until InitializeComponent has run. Setting its Text or selection before that call
        /// would throw a NullReferenceException.
        /// </summary>
        public EULA()
        {
            InitializeComponent();
            // Takes the window icon from the shared GlobalIcons.WindowIcon value rather than from
            // a resource embedded in this form.
            Icon = GlobalIcons.WindowIcon;
            // The text is assigned here in code rather than in InitializeComponent, so the
            // designer layout stays free of the long agreement string.
            textBox1.Text = eula;
            // Places the caret at the first character with a zero-length selection. The agreement
            // then opens at its top and none of the text appears highlighted when the text box,
            // which has TabIndex 0, receives focus.
            textBox1.Select(0, 0);
        }

        /// <summary>
        /// Handler for the Next button, wired to its Click event in InitializeComponent. Neither
        /// radio button is given a Checked value in the designer code, so both start cleared. A
        /// user who clicks Next without choosing gets the prompt. Choosing the disagree option
        /// gives the same prompt, because only agreeOption is tested here.
        /// </summary>
        private void nextButton_Click(object sender, EventArgs e)
        {
            // The two radio buttons share the form as their container, so checking one clears the
            // other. This single test therefore separates agree from every other state: nothing
            // chosen, or disagree chosen.
            if (agreeOption.Checked)
            {
                // With ShowDialog, assigning DialogResult is enough to end the modal loop and
                // becomes the value ShowDialog returns. The Close call that follows also closes
                // the form when it was opened with Show, where setting DialogResult alone does not
                // close it.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else
            {
                // Passing this as the owner keeps the message box modal to the agreement window
                // and centered over it. The form stays open afterwards, so the user can pick the
                // agree option and press Next again. The Asterisk icon is the standard information
                // icon.
                MessageBox.Show(this, "You must agree to the license agreement to continue.", "Please review license agreement", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Handler for the Cancel button. It returns Cancel whichever radio button is checked, so a
        /// checked agree option alone never counts as acceptance. Closing the modal form from its
        /// title-bar close box also yields Cancel, so callers see the same result both ways.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Standard Form disposal pattern. The InitializeComponent shown here never assigns
        /// components, so it stays null and only base.Dispose runs. The child controls are members
        /// of Controls, and the base Form disposes them when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The null check keeps Dispose from throwing when no designer component container was
            // ever created. Any such container is released only on an explicit Dispose (disposing
            // is true), never from the finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Always called, even when components is null, so the window handle and child controls
            // are released through the base class.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.agreeOption = new System.Windows.Forms.RadioButton();
            this.disagreeOption = new System.Windows.Forms.RadioButton();
            this.nextButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.BackColor = System.Drawing.SystemColors.Window;
            this.textBox1.Location = new System.Drawing.Point(12, 12);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(667, 348);
            this.textBox1.TabIndex = 0;
            // 
            // agreeOption
            // 
            this.agreeOption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.agreeOption.AutoSize = true;
            this.agreeOption.Location = new System.Drawing.Point(12, 366);
            this.agreeOption.Name = "agreeOption";
            this.agreeOption.Size = new System.Drawing.Size(235, 17);
            this.agreeOption.TabIndex = 1;
            this.agreeOption.TabStop = true;
            this.agreeOption.Text = "I agree to the terms of the license agreement";
            this.agreeOption.UseVisualStyleBackColor = true;
            // 
            // disagreeOption
            // 
            this.disagreeOption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.disagreeOption.AutoSize = true;
            this.disagreeOption.Location = new System.Drawing.Point(12, 389);
            this.disagreeOption.Name = "disagreeOption";
            this.disagreeOption.Size = new System.Drawing.Size(268, 17);
            this.disagreeOption.TabIndex = 2;
            this.disagreeOption.TabStop = true;
            this.disagreeOption.Text = "I do not agree to the terms of the license agreement";
            this.disagreeOption.UseVisualStyleBackColor = true;
            // 
            // nextButton
            // 
            this.nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.nextButton.Location = new System.Drawing.Point(523, 386);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(75, 23);
            this.nextButton.TabIndex = 3;
            this.nextButton.Text = "Next >>";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(604, 386);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // EULA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(691, 418);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.nextButton);
            this.Controls.Add(this.disagreeOption);
            this.Controls.Add(this.agreeOption);
            this.Controls.Add(this.textBox1);
            this.Name = "EULA";
            this.Text = "Lumenway Manager EULA";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Designer container for non-visual components. InitializeComponent as shown leaves it
        /// null, which is why Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Multiline, read-only box with a vertical scroll bar that holds the agreement. Its
        /// BackColor is set to the window color, so the text does not appear greyed out, as a
        /// read-only box normally would.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
        /// <summary>
        /// The only control whose state decides acceptance: nextButton_Click closes with OK only
        /// while this option is checked.
        /// </summary>
        private System.Windows.Forms.RadioButton agreeOption;
        /// <summary>
        /// Never read by the code. Checking it works only by clearing agreeOption, so Next still
        /// shows the prompt and Cancel remains the way to leave.
        /// </summary>
        private System.Windows.Forms.RadioButton disagreeOption;
        /// <summary>
        /// Wired to nextButton_Click. It sits to the left of cancelButton at the bottom-right
        /// corner of the window.
        /// </summary>
        private System.Windows.Forms.Button nextButton;
        /// <summary>
        /// Wired to cancelButton_Click, which closes the form with Cancel regardless of which radio
        /// button is checked.
        /// </summary>
        private System.Windows.Forms.Button cancelButton;
    }
}
