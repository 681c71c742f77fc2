/*
 * Shows a customer mood as a slider, a face picture and a text label, and converts between the
 * slider's integer position and a numbered mood string. The designer gives the slider a range of
 * -1 to 9, with -1 meaning unknown. Value and Mood both read and write the slider. Every change of
 * the slider, whether from the user or from either property, runs the ValueChanged handler, which
 * swaps the picture and label text to match.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BriroLin
{
   public partial class CustomerMoodControl : UserControl
   {
      private const string Unknown = "Unknown";
      private const string Irate = "0-Irate";
      private const string VeryAngry = "1-Very Angry";
      private const string Angry = "2-Angry";
      private const string VeryUnhappy = "3-Upset";
      private const string Unhappy = "4-Unhappy";
      private const string Ambivalent = "5-Ambivalent";
      private const string Positive = "6-Positive";
      private const string Happy = "7-Happy";
      private const string VeryHappy = "8-Very Happy";
      private const string Ecstatic = "9-Ecstatic";

      /// <summary>
      /// Reads and writes the raw slider position; the standard TrackBar setter rejects values
      /// outside the designer's -1 to 9 range with an ArgumentOutOfRangeException.
      /// </summary>
      public int Value
      {
         get { return trackBar.Value; }
         set { trackBar.Value = value; }
      }

      /// <summary>
      /// Converts between the slider position and a mood string that carries its numeric prefix, so
      /// a value of 3 reads back as "3-Upset".
      /// </summary>
      public string Mood
      {
         get
         {
            switch(trackBar.Value)
            {
               case -1:
                  return Unknown;
               case 0:
                  return Irate;
               case 1:
                  return VeryAngry;
               case 2:
                  return Angry;
               case 3:
                  return VeryUnhappy;
               case 4:
                  return Unhappy;
               case 5:
                  return Ambivalent;
               case 6:
                  return Positive;
               case 7:
                  return Happy;
               case 8:
                  return VeryHappy;
               case 9:
                  return Ecstatic;
               default:
                  return Unknown;
            }
         }
         set
         {
            // Only exact matches of the constants are recognised; any other string falls to the
            // default case and moves the slider to -1, the unknown position.
            switch(value)
            {
               case Unknown:
                  trackBar.Value = -1;
                  break;
               case Irate:
                  trackBar.Value = 0;
                  break;
               case VeryAngry:
                  trackBar.Value = 1;
                  break;
               case Angry:
                  trackBar.Value = 2;
                  break;
               case VeryUnhappy:
                  trackBar.Value = 3;
                  break;
               case Unhappy:
                  trackBar.Value = 4;
                  break;
               case Ambivalent:
                  trackBar.Value = 5;
                  break;
               case Positive:
                  trackBar.Value = 6;
                  break;
               case Happy:
                  trackBar.Value = 7;
                  break;
               case VeryHappy:
                  trackBar.Value = 8;
                  break;
               case Ecstatic:
                  trackBar.Value = 9;
                  break;
               default:
                  trackBar.Value = -1;
                  break;
            }
         }
      }

      public CustomerMoodControl()
      {
         // The handler is attached only after InitializeComponent, so the designer's initial Value
         // of -1 raises no event; the direct call below fills the picture and label for that
         // starting value.
         InitializeComponent();
         trackBar.ValueChanged += new EventHandler(trackBar1_ValueChanged);
         faceBox.Image = BriroLin.Resources.HUnknown;
         trackBar1_ValueChanged(trackBar, null);
      }

      /// <summary>
      /// Keeps the old picture so it can be disposed only after the new one is shown, leaving the
      /// picture box never pointing at a disposed image.
      /// </summary>
      private void trackBar1_ValueChanged(object sender, EventArgs e)
      {
         Image wImage = faceBox.Image;

         switch(trackBar.Value)
         {
            case -1:
               faceBox.Image = Resources.HUnknown;
               // The label shows the mood name without the numeric prefix that Mood returns, so
               // position 3 shows "Upset" while Mood gives "3-Upset".
               moodLabel.Text = Unknown;
               break;
            case 0:
               faceBox.Image = Resources.H0;
               moodLabel.Text = "Irate";
               break;
            case 1:
               faceBox.Image = Resources.H1;
               moodLabel.Text = "Very Angry";
               break;
            case 2:
               faceBox.Image = Resources.H2;
               moodLabel.Text = "Angry";
               break;
            case 3:
               faceBox.Image = Resources.H3;
               moodLabel.Text = "Upset";
               break;
            case 4:
               faceBox.Image = Resources.H4;
               moodLabel.Text = "Unhappy";
               break;
            case 5:
               faceBox.Image = Resources.H5;
               moodLabel.Text = "Ambivalent";
               break;
            case 6:
               faceBox.Image = Resources.H6;
               moodLabel.Text = "Positive";
               break;
            case 7:
               faceBox.Image = Resources.H7;
               moodLabel.Text = "Happy";
               break;
            case 8:
               faceBox.Image = Resources.H8;
               moodLabel.Text = "Very Happy";
               break;
            case 9:
               faceBox.Image = Resources.H9;
               moodLabel.Text = "Ecstatic";
               break;
            default:
               faceBox.Image = Resources.HUnknown;
               moodLabel.Text = Unknown;
               break;
         }

         // Null on the first call only if no picture was set beforehand; the constructor sets one.
         if(wImage != null)
            wImage.Dispose();
      }
   }
}
