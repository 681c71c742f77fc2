/*
 * Extends ViewProjectWindowBase with one end-of-project button. The button's label, visibility,
 * enabled state and highlight image are recomputed from the user's effective role and the
 * project's state whenever the base raises ProjectChanged or RolesChanged. Clicking the button
 * branches on its current text: "Evaluate" opens an evaluation dialog and calls RespondToTurnIn,
 * while "Turn It In" and "Complete" confirm with the user and call TurnIn. After a send, or a
 * communication failure the program caches, the button, notes and status are refreshed. A
 * request-too-big error only shows a message. One static highlight bitmap, built by the first
 * instance from the button's size, is shared by all windows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using MiddleManagerWrapper;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace BriroLin
{
    /// <summary>
    /// This form serves as a container for a ViewProjectHandler.
    /// </summary>
    internal class ViewProjectWindow : ViewProjectWindowBase
    {
        // Instance Variables
        //  Private
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The button's Text also serves as the state that endProjectButton_Click dispatches on, so
        /// the literals "Turn It In", "Evaluate" and "Complete" must match exactly between
        /// UpdateButtons and the click handler.
        /// </summary>
        private Button endProjectButton;
        /// <summary>
        /// Built once from the designer size of endProjectButton (74x44) and never disposed in this
        /// class, since other windows may still display it.
        /// </summary>
        private static Bitmap highlightButtonImage; // static so that all instances of ViewProjectWindow can use the same image

        /// <summary>
        /// Created when the form is constructed and released in Dispose.
        /// </summary>
        private ToolTip tip = new ToolTip();

        // Functions
        //  Public

        #region Constructors

        public ViewProjectWindow()
            : base()
        {
            // Must run before GenerateHighlightButtonImage and SetChildIndex, because both use
            // endProjectButton, which only exists after this call.
            InitializeComponent();

            // Replaces the icon loaded from resources inside InitializeComponent.
            Icon = GlobalIcons.WindowIcon;
            // UpdateButtons runs only when one of these events fires, so until then the button
            // keeps its designer defaults: visible, enabled and labelled "Turn It In".
            ProjectChanged += new EventHandler(ViewProjectWindow_ProjectChanged);
            RolesChanged += new EventHandler(ViewProjectWindow_RolesChanged);

            // set the size to cover most but not all of the screen
            Size = new Size((int)(Screen.PrimaryScreen.WorkingArea.Width * .8f),
                (int)(Screen.PrimaryScreen.WorkingArea.Height * .8f));

            // set up the button highlight
            if (highlightButtonImage == null)
            {
                // Only the first constructed window builds the image; later instances find it
                // non-null and reuse it.
                GenerateHighlightButtonImage();
            }

            // move the newly added button to the top of the z-order (above the notes pane and stuff)
            this.Controls.SetChildIndex(endProjectButton, 0);
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is released only on explicit disposal, not when called with
            // disposing false.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // The tooltip is released on both paths and nulled, so a second Dispose call skips it.
            if (tip != null)
            {
                tip.Dispose();
                tip = null;
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewProjectWindow));
            this.endProjectButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // endProjectButton
            // 
            this.endProjectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.endProjectButton.Location = new System.Drawing.Point(847, 26);
            this.endProjectButton.Name = "endProjectButton";
            this.endProjectButton.Size = new System.Drawing.Size(74, 44);
            this.endProjectButton.TabIndex = 1010;
            this.endProjectButton.Text = "Turn It In";
            this.endProjectButton.UseVisualStyleBackColor = true;
            this.endProjectButton.Click += new System.EventHandler(this.endProjectButton_Click);
            // 
            // ViewProjectWindow
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 684);
            this.Controls.Add(this.endProjectButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ViewProjectWindow";
            this.Controls.SetChildIndex(this.endProjectButton, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Processing functions

        /// <summary>
        /// A project change can alter turn-in and completion state, so the button is recomputed.
        /// </summary>
        private void ViewProjectWindow_ProjectChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// A role change can alter the user's permissions, so the same recomputation runs.
        /// </summary>
        private void ViewProjectWindow_RolesChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        //  Private
        // sets the state of the attachment drop and end buttons based on the effective role
        // and whether the item has been turned in
        private void UpdateButtons()
        {
            // With no Manager nothing is updated, and drop permission and button state keep their
            // previous values.
            if (Manager != null)
            {
                UserRoleWrapper effectiveRole;
                // The role set is disposed right after the single effective role is taken from it;
                // that role is then disposed by the using block below.
                using (UserRoleSetWrapper role = Manager.GetEffectiveRole(Project, Manager.UserName))
                {
                    effectiveRole = role.GetEffectiveRole();
                }

                using (effectiveRole)
                {
                    // The form's drop target and the base's attachment permission are both driven
                    // by the same role flag.
                    AllowDrop = AllowAttachments = effectiveRole.CanAttachFiles;

                    // Complete projects hide the button; a turned-in project shows it only to
                    // evaluators. In any other state it shows.
                    if (Project.IsComplete)
                    {
                        endProjectButton.Visible = false;
                    }
                    else if (Project.IsTurnedIn)
                    {
                        if (!effectiveRole.CanEvaluate)
                        {
                            endProjectButton.Visible = false;
                        }
                        else
                        {
                            endProjectButton.Visible = true;
                        }
                    }
                    else
                    {
                        endProjectButton.Visible = true;
                    }

                    // Becomes true as soon as one assignee is a worker without CanEvaluate, and
                    // the loop stops at that assignee; with no assignees it stays false. Each
                    // copied assignee role is disposed after it is checked.
                    bool assigneesCanEvaluate = false;
                    for (int i = 0; i < Project.AssigneeCount; i++)
                    {
                        using (UserRoleWrapper assigneeRole = Project.GetAssigneeRoleCopy(i))
                        {
                            if (assigneeRole.IsWorker && !assigneeRole.CanEvaluate)
                            {
                                assigneesCanEvaluate = true;
                                break;
                            }
                        }
                    }

                    // Cleared first so that the highlight remains only in the Evaluate branch on a
                    // turned-in project.
                    endProjectButton.Image = null;
                    // Example: an evaluator on a project not yet turned in gets "Complete" only if
                    // no assignee is a non-evaluating worker; with such a worker the label is
                    // "Evaluate" without a highlight; once the project is turned in it is
                    // "Evaluate" with the highlight. A non-evaluator gets "Turn It In", enabled
                    // only if CanTurnIn.
                    if (effectiveRole.CanEvaluate && !assigneesCanEvaluate && !Project.IsTurnedIn)
                    {
                        endProjectButton.Enabled = true;
                        endProjectButton.Text = "Complete";
                    }
                    else if (effectiveRole.CanEvaluate)
                    {
                        endProjectButton.Enabled = true;
                        endProjectButton.Text = "Evaluate";
                        if (Project.IsTurnedIn)
                        {
                            endProjectButton.Image = highlightButtonImage;
                        }
                    }
                    else if (effectiveRole.CanTurnIn)
                    {
                        endProjectButton.Enabled = true;
                        endProjectButton.Text = "Turn It In";
                    }
                    else
                    {
                        endProjectButton.Enabled = false;
                        endProjectButton.Text = "Turn It In";
                    }
                }
            }
        }

        /// <summary>
        /// With an empty or fully checked checklist, no prompt appears. The first unchecked item
        /// triggers one prompt: Yes stops scanning and continues, while No or Cancel aborts the
        /// click.
        /// </summary>
        private void endProjectButton_Click(object sender, EventArgs e)
        {
            // confirm checklist completion with user, if it is required
            for (int i = 0; i < Project.ChecklistItemCount; i++)
            {
                if (!Project.GetChecklistItemChecked(i))
                {
                    if (MessageBox.Show(this, "There are items on the checklist that have not been completed.  Are you sure you want to continue?", "Checklist is incomplete",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        break;
                    }
                    else
                    {
                        return;
                    }
                }
            }

            // The role is fetched again at click time instead of trusting the label, so each
            // action is rechecked against current permissions.
            UserRoleWrapper effectiveRole;
            using (UserRoleSetWrapper role = Manager.GetEffectiveRole(Project, Manager.UserName))
            {
                effectiveRole = role.GetEffectiveRole();
            }

            using (effectiveRole)
            {
                // Dispatch follows the label UpdateButtons last assigned.
                if (endProjectButton.Text == "Evaluate")
                {
                    if (effectiveRole.CanEvaluate)
                    {
                        using (EvaluationWindow eval = new EvaluationWindow())
                        {
                            eval.Owner = this;
                            eval.StartPosition = FormStartPosition.CenterParent;
                            // When the project has not been turned in, the dialog is told to offer
                            // no rejection.
                            if (!Project.IsTurnedIn)
                            {
                                eval.AllowReject = false;
                            }
                            // Only Yes and No lead to a server call; any other result closes the
                            // dialog with no action.
                            DialogResult result = eval.ShowDialog();
                            if (result == DialogResult.Yes)
                            {
                                // The accept path always sends a score of 0.
                                int score = 0;
                                bool responseSent = false;
                                try
                                {
                                    Cursor = Cursors.WaitCursor;
                                    // Accepting passes true as the second argument, and the
                                    // rejection branch below passes false; the other arguments are
                                    // passed the same way.
                                    Manager.RespondToTurnIn(Project, true, eval.Note, false, score);
                                    responseSent = true;
                                }
                                catch (MRequestTooBigException ex)
                                {
                                    MessageBox.Show("The evaluation could not be sent to the server.  " + ex.Message, "Can not send to server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                catch (MCommunicationException ex)
                                {
                                    // A communication failure is counted as sent because the
                                    // action is reported as saved for later, so the window still
                                    // refreshes. A too-big request leaves responseSent false and
                                    // skips the refresh. Other exceptions propagate after the
                                    // finally block restores the cursor.
                                    Interface.NotifyCacheableActionFailure("The evaluation could not be sent to the server at this time but will be saved until the server becomes available.  The error was:\n\n" + ex.Message);
                                    responseSent = true;
                                }
                                finally
                                {
                                    Cursor = Cursors.Default;
                                }

                                if (responseSent)
                                {
                                    UpdateButtons();
                                    UpdateNotes();
                                    UpdateStatus();
                                }
                            }
                            else if (result == DialogResult.No)
                            {
                                // Same send-and-refresh pattern as the accept path, with a
                                // rejection flag and a fixed score of 0.
                                bool responseSent = false;
                                try
                                {
                                    Cursor = Cursors.WaitCursor;
                                    Manager.RespondToTurnIn(Project, false, eval.Note, false, 0);
                                    responseSent = true;
                                }
                                catch (MRequestTooBigException ex)
                                {
                                    MessageBox.Show("The update could not be sent to the server.  " + ex.Message, "Can not send to server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                catch (MCommunicationException ex)
                                {
                                    Interface.NotifyCacheableActionFailure("The update could not be sent to the server at this time but will be saved until the server becomes available.  The error was:\n\n" + ex.Message);
                                    responseSent = true;
                                }
                                finally
                                {
                                    Cursor = Cursors.Default;
                                }

                                if (responseSent)
                                {
                                    UpdateButtons();
                                    UpdateNotes();
                                    UpdateStatus();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reached for the "Turn It In" and "Complete" labels; it is guarded again by
                    // the freshly fetched role.
                    if (effectiveRole.CanTurnIn || effectiveRole.CanEvaluate)
                    {
                        if (endProjectButton.Text == "Turn It In")
                        {
                            // With a config, the usage warning is shown once. The flag is cleared
                            // and saved before the dialog opens, so cancelling still suppresses it
                            // next time. Without a config it is shown on every turn-in.
                            if (Interface.Config == null || Interface.Config.ShowTurnInUsage)
                            {
                                if (Interface.Config != null)
                                {
                                    Interface.Config.ShowTurnInUsage = false;
                                    Interface.Config.Save(Interface.ConfigFile);
                                }
                                if (MessageBox.Show(this,
                                    "A project should only be turned in when the project is completely done." +
                                    "  If the project is not complete but you believe it should not appear on your Work List," +
                                    " ask the person who assigned the project to change your role so that you will no longer be responsible" +
                                    " for the project or acknowledge updates.\n\nOnly turn this project in if the project is complete.",
                                    "Confirm Turn-in", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) != DialogResult.OK)
                                {
                                    return;
                                }
                            }
                        }
                        else if (endProjectButton.Text == "Complete")
                        {
                            // Completing asks for a simple Yes/No confirmation; anything but Yes
                            // aborts.
                            if (MessageBox.Show(this, "Are you sure you want to mark this project complete?", "Confirm complete", MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                            {
                                return;
                            }
                        }

                        // A note is gathered only for "Turn It In"; a completion sends an empty
                        // message.
                        string msg = "";
                        if (endProjectButton.Text == "Turn It In")
                        {
                            using (TurnInNoteWindow eval = new TurnInNoteWindow())
                            {
                                // Cancelling the note dialog aborts before anything is sent.
                                if (eval.ShowDialog() != DialogResult.OK)
                                {
                                    return;
                                }
                                msg = eval.Note;
                            }
                        }

                        bool responseSent = false;
                        try
                        {
                            Cursor = Cursors.WaitCursor;
                            // Both turning in and completing go through this same call and differ
                            // only in the message.
                            Manager.TurnIn(Project, msg);
                            responseSent = true;
                        }
                        catch (MRequestTooBigException ex)
                        {
                            MessageBox.Show("The update could not be sent to the server.  " + ex.Message, "Can not send to server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        catch (MCommunicationException ex)
                        {
                            Interface.NotifyCacheableActionFailure("The update could not be sent to the server at this time but will be saved until the server becomes available.  The error was:\n\n" + ex.Message);
                            responseSent = true;
                        }
                        finally
                        {
                            Cursor = Cursors.Default;
                        }

                        // The refresh runs after a send or a cached communication failure,
                        // matching the evaluation paths.
                        if (responseSent)
                        {
                            UpdateButtons();
                            UpdateNotes();
                            UpdateStatus();
                        }
                    }
                }
            }
        }

        #endregion

        // Methods
        //  Private

        // creates an image highlight for buttons in the ViewProjectWindow
        private void GenerateHighlightButtonImage()
        {
            // generate the high-light bitmap for the "buttons"
            highlightButtonImage = new Bitmap(endProjectButton.Width, endProjectButton.Height);
            // Format32bppArgb stores each pixel as four bytes in blue, green, red, alpha order.
            // Its stride is Width*4, so the single running index i can walk every row without
            // skipping padding.
            BitmapData btnBits = highlightButtonImage.LockBits(
                new Rectangle(0, 0, highlightButtonImage.Width, highlightButtonImage.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            byte[] bytes = new byte[btnBits.Stride * btnBits.Height];

            // The buffer is filled from the bitmap, but every pixel is overwritten by the loops
            // below.
            Marshal.Copy(btnBits.Scan0, bytes, 0, bytes.Length);
            int i = 0;

            for (int y = 0; y < highlightButtonImage.Height; y++)
            {
                for (int x = 0; x < highlightButtonImage.Width; x++)
                {
                    // the color is based on the closeness to the edge
                    int closeness;
                    // closeness is the distance to the nearer of the top or bottom edge. For
                    // height 44: y=0 gives 0, y=22 gives 22, y=23 gives 21, and y=43 gives 1. The
                    // x position has no effect, so each row is one colour.
                    if (y > highlightButtonImage.Height / 2)
                    {
                        closeness = highlightButtonImage.Height - y;
                    }
                    else
                    {
                        closeness = y;
                    }

                    byte red;
                    byte green;
                    byte blue;

                    // For height 44 this is (int)(1.4*44/4) = (int)15.4 = 15, so rows with
                    // closeness 0 to 14 form the shaded band near each edge.
                    int edgeCoefficient = (int)((1.4 * highlightButtonImage.Height) / 4);
                    float fraction = (float)closeness / (float)edgeCoefficient;

                    // Same threshold as edgeCoefficient, so fraction stays below 1 inside this
                    // branch.
                    if (closeness < (int)((1.4 * highlightButtonImage.Height) / 4))
                    {
                        // darken the color near the edges to give it a 3d appearance
                        green = (byte)(fraction * SystemColors.ButtonFace.G);
                        // Green and blue scale from 0 at the edge up to about 14/15 of the system
                        // ButtonFace value, while red stays at 255. The band therefore runs from
                        // pure red at the edge toward a reddish tint of the button face.
                        blue = (byte)(fraction * SystemColors.ButtonFace.B);
                        red = 255;
                    }
                    else
                    {
                        // Rows farther from the edges than the band are solid white.
                        red = 255;
                        green = 255;
                        blue = 255;
                    }

                    bytes[i] = blue;
                    bytes[i + 1] = green;
                    bytes[i + 2] = red;
                    // Every pixel is fully opaque.
                    bytes[i + 3] = 255; // alpha
                    i += 4;
                }
            }

            // The filled buffer is written back before UnlockBits, because changes to the managed
            // array only reach the bitmap through this copy.
            Marshal.Copy(bytes, 0, btnBits.Scan0, bytes.Length);
            highlightButtonImage.UnlockBits(btnBits);
        }
    }
}
