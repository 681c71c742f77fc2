/*
 * Animates a color pulse on a Windows Forms timer. Each tick advances a frame counter, blends
 * between the non-throb and throb colors along a rising then falling ramp, and raises ThrobTick so
 * a subscriber can read CurrentColor or CurrentTransparentColor. StartThrob resets the counter and
 * arms the timer with the initial delay. The tick handler then switches to the frame rate, pauses
 * between sets, and stops after MaxThrobSets sets of ThrobsPerSet throbs. Settings are read on
 * each tick, so changing them mid-animation takes effect on the next frame.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BriroLin.Projects
{
    class Throbber
    {
        // throb settings
        Color throbColor = Color.IndianRed, nonThrobColor = Color.Black;
        Color currentColor = Color.Black, currentTransparentColor = Color.Transparent;
        float throbInitialDelayInSeconds = .5f;
        float secondsBetweenThrobSets = 2;
        bool endThrobOnThrobColor = true;
        int framesPerSecond = 20;
        int maxThrobSets = 1000;
        int throbsPerSet = 1;
        float throbLength = 1; // in seconds
        bool isStarted;

        /// <summary>
        /// Frames shown since StartThrob; it drives both the color phase and the stop and interval
        /// checks in the tick handler.
        /// </summary>
        int throbFrameCount;

        public Color ThrobColor
        {
            get
            {
                return this.throbColor;
            }
            set
            {
                this.throbColor = value;
                // Recomputed at once so CurrentColor reflects the new color even while the timer
                // is idle.
                CalculateCurrentColor();
            }
        }
        public Color NonThrobColor
        {
            get
            {
                return this.nonThrobColor;
            }
            set
            {
                this.nonThrobColor = value;
                CalculateCurrentColor();
            }
        }
        public Color CurrentColor
        {
            get
            {
                return this.currentColor;
            }
        }
        /// <summary>
        /// Uses the throb color's RGB, with alpha rising from 0 at the non-throb point to 255 at
        /// the peak.
        /// </summary>
        public Color CurrentTransparentColor
        {
            get
            {
                return this.currentTransparentColor;
            }
        }
        public float ThrobInitialDelayInSeconds
        {
            get
            {
                return this.throbInitialDelayInSeconds;
            }
            set
            {
                this.throbInitialDelayInSeconds = value;
            }

        }
        public float SecondsBetweenThrobSets
        {
            get
            {
                return this.secondsBetweenThrobSets;
            }
            set
            {
                this.secondsBetweenThrobSets = value;
            }

        }
        public bool EndOnThrobColor
        {
            get
            {
                return this.endThrobOnThrobColor;
            }
            set
            {
                this.endThrobOnThrobColor = value;
            }

        }
        public int FramesPerSecond
        {
            get
            {
                return this.framesPerSecond;
            }
            set
            {
                this.framesPerSecond = value;
            }

        }
        public int MaxThrobSets
        {
            get
            {
                return this.maxThrobSets;
            }
            set
            {
                this.maxThrobSets = value;
            }

        }
        public int ThrobsPerSet
        {
            get
            {
                return this.throbsPerSet;
            }
            set
            {
                this.throbsPerSet = value;
            }

        }
        public float ThrobLength
        {
            get
            {
                return this.throbLength;
            }
            set
            {
                this.throbLength = value;
            }
        }

        public bool IsStarted
        {
            get
            {
                return this.isStarted;
            }
        }


        /// <summary>
        /// Created by StartThrob and released by StopThrob.
        /// </summary>
        Timer throbTimer;

        /// <summary>
        /// Constructor for the Throbber
        /// </summary>
        public Throbber()
        {
        }

        public void StopThrob()
        {
            // Does nothing when the throb is not running, including after the tick handler stopped
            // it by itself; that case leaves the timer in place for reuse.
            if (this.isStarted)
            {
                throbTimer.Stop();
                // The timer is nulled here so the next StartThrob builds a fresh one and attaches
                // the Tick handler again.
                throbTimer.Dispose();
                throbTimer = null;
                this.isStarted = false;
            }

        }

        public void StartThrob()
        {
            throbFrameCount = 0;

            // Reuses a timer left from a throb that ended by itself, so the handler is attached
            // only once.
            if (throbTimer == null)
            {
                throbTimer = new Timer();
                throbTimer.Tick += new EventHandler(this.throbTimer_Tick);
            }
            // The first tick waits for the initial delay, at least 1 ms as the timer needs; later
            // ticks switch to the frame rate.
            throbTimer.Interval = Math.Max(1, (int)(throbInitialDelayInSeconds * 1000.0F));
            this.isStarted = true;
            throbTimer.Start();

        }
        int GetFramesPerThrob()
        {
            // Integer division then doubling rounds down to an even count, so the ramp splits into
            // equal halves: 20 fps for 1 s gives 20 frames, and 15 fps gives 14.
            return (int)(this.framesPerSecond * this.throbLength) / 2 * 2; // even number
        }

        void CalculateCurrentColor()
        {
            int framesPerThrob = GetFramesPerThrob();
            int msInterval = 1000 / this.framesPerSecond;

            int throbFrameNumber = throbFrameCount % framesPerThrob;
            float throbPercentage;

            // The first half rises from 0 toward 1 and the second half falls back. With 20 frames,
            // frame 5 gives 5/10 = 0.5, frame 10 gives (20-10)/10 = 1 and frame 15 gives 0.5.
            if (throbFrameNumber < framesPerThrob / 2)
            {
                throbPercentage = (float)throbFrameNumber / ((float)framesPerThrob / 2.0F);
            }
            else
            {
                throbPercentage = (float)(framesPerThrob - throbFrameNumber) / ((float)framesPerThrob / 2.0F);

            }
            // Linear blend per channel: 0 yields NonThrobColor and 1 yields ThrobColor, always
            // opaque.
            byte r = (byte)((1.0F - throbPercentage) * nonThrobColor.R + throbPercentage * throbColor.R);
            byte g = (byte)((1.0F - throbPercentage) * nonThrobColor.G + throbPercentage * throbColor.G);
            byte b = (byte)((1.0F - throbPercentage) * nonThrobColor.B + throbPercentage * throbColor.B);
            this.currentColor = Color.FromArgb(r, g, b);
            this.currentTransparentColor = Color.FromArgb((byte)(255.0F * throbPercentage), throbColor.R, throbColor.G, throbColor.B);
        }

        void throbTimer_Tick(object sender, EventArgs e)
        {
            int framesPerThrob = GetFramesPerThrob();
            int msInterval = 1000 / this.framesPerSecond;
            bool stop = false;
            // Ends on frame 0 of a throb, which is NonThrobColor. With defaults, 1 * 20 * 1000 - 1
            // matches when the count is 19999.
            if (throbFrameCount == this.throbsPerSet * framesPerThrob * this.maxThrobSets - 1 && !this.endThrobOnThrobColor)
            {
                stop = true;
            }
            // Ends half a throb earlier so the last frame is the peak: 19989 becomes 19990, and
            // 19990 % 20 = 10 gives full ThrobColor.
            if (throbFrameCount == this.throbsPerSet * framesPerThrob * this.maxThrobSets - framesPerThrob / 2 - 1 && this.endThrobOnThrobColor)
            {
                stop = true;
            }
            // The counter advances before the color is computed, so the first tick shows frame 1.
            throbFrameCount++;
            CalculateCurrentColor();
            if (this.ThrobTick != null)
            {
                ThrobTick.Invoke(this, null);
            }
            // Stopped after the event so subscribers still see the final frame; IsStarted turns
            // false, but the timer is kept.
            if (stop)
            {
                throbTimer.Stop();
                this.isStarted = false;
            }
            // Remainder 1 marks the first frame of a set, after the initial delay or a pause, so
            // the interval returns to the frame rate, 50 ms at 20 fps.
            if ((throbFrameCount % (framesPerThrob * this.throbsPerSet)) == 1)
            {
                throbTimer.Interval = msInterval;
            }
            // Remainder 0 marks a set's last frame, so the next tick waits the pause, e.g. 2 s;
            // zero means no pause.
            if (this.secondsBetweenThrobSets != 0.0F && throbFrameCount % (framesPerThrob * this.throbsPerSet) == 0)
            {
                throbTimer.Interval = (int)(this.secondsBetweenThrobSets * 1000.0F);
            }


        }


        /// <summary>
        /// Raised once per frame after the colors update, with this Throbber as sender and null
        /// event args.
        /// </summary>
        public event EventHandler ThrobTick;
    }
}
