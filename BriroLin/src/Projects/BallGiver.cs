/*
 * Animates between one and thirty balls across the control. Each ball glides in unit-square
 * coordinates toward a random point, slows to a stop there, then picks another point. The
 * constructor seeds the balls and starts a 10 ms timer. Each tick moves every ball by its velocity
 * and applies the per-axis deceleration set up by the Ball.Destination setter. It snaps and
 * re-targets axes that overshoot, clamps positions to 0..1 and invalidates. OnPaint scales those
 * unit coordinates by the current Width and Height, drawing every shadow first and then the
 * gradient balls over them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BriroLin.Projects
{
    /// <summary>
    /// This control is just a Snoopy-like whimisical object that whizzes around
    /// passing a ball back and forth.
    /// </summary>
    public class BallGiver : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Number of timer ticks a ball takes to reach a new destination; OnPaint also derives the
        /// drawn ball diameter from it.
        /// </summary>
        const int decelFrames = 150;

        private IContainer components;
        private Timer animateTimer;
        /// <summary>
        /// Bitmap kept at the control's size by OnSizeChanged; null while either dimension is zero.
        /// </summary>
        private Bitmap buffer;

        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only when components exists, which
            // InitializeComponent ensures once the constructor has run.
            if (disposing && components != null)
            {
                if (buffer != null)
                    buffer.Dispose();
                // Stopping first ends the Tick calls that move the balls and invalidate the
                // control.
                animateTimer.Stop();
                animateTimer.Dispose();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
        
        /// <summary>
        /// A ball on the court and who it's being given to.
        /// </summary>
        class Ball
        {
            public string User; // The person the ball is being given to
            public bool HasBall;
            /// <summary>
            /// Position in unit coordinates, 0..1 on each axis; OnPaint multiplies it by Width and
            /// Height.
            /// </summary>
            public PointF Location;
            /// <summary>
            /// Per-tick change of Location; each axis is zeroed on its own when it reaches its
            /// destination.
            /// </summary>
            public PointF Velocity;
            private PointF destination; // The final destination, unit based coordinates
            /// <summary>
            /// Per-tick change of Velocity, opposite in sign to it on every moving axis, so the
            /// ball keeps slowing down.
            /// </summary>
            public PointF Acceleration; // To mimic virtual friction

            // Setting a new destination recalculates the velocity and deceleration
            // needed to arrive there.
            public PointF Destination
            {
                get
                {
                    return destination;
                }
                // Reads Location, so Location must be set before a destination is assigned. With N
                // = decelFrames and distance d, the start speed is 2d/N and the acceleration
                // simplifies to -2d/N², which covers exactly d in N ticks. Example: d = 0.3 gives
                // velocity 0.004 and acceleration of about -0.0000267 per tick.
                set
                {
                    destination = value;
                    float x, y;
                    x = Destination.X - Location.X;
                    y = Destination.Y - Location.Y;
                    Velocity = new PointF(2f * x / decelFrames, 2f * y / decelFrames);
                    Acceleration.X = (2f * x - 2f * Velocity.X * decelFrames) / (decelFrames * decelFrames);
                    Acceleration.Y = (2f * y - 2f * Velocity.Y * decelFrames) / (decelFrames * decelFrames);
                    // One deceleration step is applied at once, so the first tick already moves at
                    // the reduced speed.
                    Velocity.X += Acceleration.X;
                    Velocity.Y += Acceleration.Y;
                }
            }
        }

        private Ball[] balls = new Ball[0]; // Balls available
        public BallGiver()
        {
            InitializeComponent();

            // These are some good settins to enable for smoothly animating controls
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // Double buffering plus painting only in WM_PAINT avoids the flicker of separate
            // background erases on every 10 ms repaint.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Works only because SupportsTransparentBackColor was enabled above; WinForms rejects
            // a transparent BackColor otherwise.
            BackColor = Color.Transparent;

            // Randomize the balls
            Random rng = new Random();
            // rng.Next(30) returns 0..29, so there are 1 to 30 balls.
            balls = new Ball[rng.Next(30) + 1]; // There should be at least one ball on the floor at any given time.
            for (int i = 0; i < balls.Length; i++)
            {
                balls[i] = new Ball();
                // User is just the ball's index as text.
                balls[i].User = i + "";
                if (rng.Next(2) == 0)
                    balls[i].HasBall = true;
                else
                    balls[i].HasBall = false;

                // Location is assigned before Destination because the setter measures the trip
                // from Location. Each coordinate is one of 0.000..0.999 in steps of 0.001.
                balls[i].Location = new PointF(((float)rng.Next(1000)) / 1000, ((float)rng.Next(1000)) / 1000);
                balls[i].Destination = new PointF(((float)rng.Next(1000)) / 1000, ((float)rng.Next(1000)) / 1000);
            }

            animateTimer = new Timer();
            // 150 ticks per trip at a 10 ms interval gives a nominal trip of about 1.5 s.
            animateTimer.Interval = 10;
            animateTimer.Tick += new EventHandler(animateTimer_Tick);
            animateTimer.Start();
        }
        private void animateTimer_Tick(object sender, EventArgs e)
        {
            Random rng = new Random();
            for (int i = 0; i < balls.Length; i++)
            {
                // Move first, then decelerate: this step uses the velocity left over from the
                // previous tick.
                balls[i].Location.X += balls[i].Velocity.X;
                balls[i].Location.Y += balls[i].Velocity.Y;

                // When the added deceleration flips an axis's sign, the ball has reached or passed
                // the destination on that axis. It is then snapped there and that axis is zeroed.
                // A new destination is chosen only once both axes are zero, by whichever axis
                // finishes second. An axis whose velocity starts at exactly zero is skipped
                // entirely.
                if (balls[i].Velocity.X > 0)
                {
                    // Continually apply our deceleration force
                    balls[i].Velocity.X += balls[i].Acceleration.X;
                    if (balls[i].Velocity.X < 0) // Decelerated past our stop
                    {
                        balls[i].Location.X = balls[i].Destination.X;
                        balls[i].Velocity.X = 0;
                        // Possibly set a new destination
                        
                        if (balls[i].Velocity.Y == 0)
                            balls[i].Destination = new PointF(((float)rng.Next(1000)) / 1000, ((float)rng.Next(1000)) / 1000);
                    }
                }
                else if (balls[i].Velocity.X < 0)
                {
                    // Continually apply our deceleration force
                    balls[i].Velocity.X += balls[i].Acceleration.X;
                    if (balls[i].Velocity.X > 0) // Decelerated past our stop
                    {
                        balls[i].Location.X = balls[i].Destination.X;
                        balls[i].Velocity.X = 0;
                        // Possibly set a new destination
                        if (balls[i].Velocity.Y == 0)
                            balls[i].Destination = new PointF(((float)rng.Next(1000)) / 1000, ((float)rng.Next(1000)) / 1000);
                    }
                }

                if (balls[i].Velocity.Y > 0)
                {
                    // Continually apply our deceleration force
                    balls[i].Velocity.Y += balls[i].Acceleration.Y;
                    if (balls[i].Velocity.Y < 0) // Decelerated past our stop
                    {
                        balls[i].Location.Y = balls[i].Destination.Y;
                        balls[i].Velocity.Y = 0;
                        // Possibly set a new destination
                        if (balls[i].Velocity.X == 0)
                            balls[i].Destination = new PointF(((float)rng.Next(1000)) / 1000, ((float)rng.Next(1000)) / 1000);
                    }
                }
                else if (balls[i].Velocity.Y < 0)
                {
                    // Continually apply our deceleration force
                    balls[i].Velocity.Y += balls[i].Acceleration.Y;
                    if (balls[i].Velocity.Y > 0) // Decelerated past our stop
                    {
                        balls[i].Location.Y = balls[i].Destination.Y;
                        balls[i].Velocity.Y = 0;
                        // Possibly set a new destination
                        if (balls[i].Velocity.X == 0)
                            balls[i].Destination = new PointF(((float)rng.Next(1000)) / 1000, ((float)rng.Next(1000)) / 1000);
                    }
                }
                // Keeps every ball inside the unit square in case a tick's move carries it past an
                // edge before the snap.
                if (balls[i].Location.X < 0) balls[i].Location.X = 0;
                if (balls[i].Location.Y < 0) balls[i].Location.Y = 0;
                if (balls[i].Location.X > 1) balls[i].Location.X = 1;
                if (balls[i].Location.Y > 1) balls[i].Location.Y = 1;
            }
            // Requests one repaint per tick, after every ball has moved.
            Invalidate();
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            if (buffer != null) buffer.Dispose();
            // A Bitmap cannot have a zero width or height, so the buffer is dropped while the
            // control is collapsed.
            if (Width == 0 || Height == 0)
                buffer = null;
            else
                buffer = new Bitmap(Width, Height);

            base.OnSizeChanged(e);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            int ballWidth;
            // Width / 150 * 10 is Width / 15, so a 300 px wide control draws 20 px balls. Below 15
            // px wide it truncates to 0 and nothing is painted. Height plays no part in the size.
            ballWidth = (int)((Width / (float)decelFrames) * 10);
            if (ballWidth == 0)
                return;
            
            // Shadows get their own first pass so that no shadow is painted over a ball.
            for (int i = 0; i < balls.Length; i++)
            {
                int x, y;
                x = (int)(balls[i].Location.X * Width);
                y = (int)(balls[i].Location.Y * Height);
                Rectangle r = new Rectangle(x - ballWidth / 2, y - ballWidth / 2, ballWidth, ballWidth);

                Rectangle shadowRect = r;
                // The shadow is shifted a quarter of the diameter down and right, which is 5 px
                // for a 20 px ball.
                shadowRect.Offset(ballWidth / 4, ballWidth / 4);
                using (SolidBrush br = new SolidBrush(ControlPaint.Dark(BackColor)))
                {
                    e.Graphics.FillEllipse(br, shadowRect);
                }
            }

            for (int i = 0; i < balls.Length; i++)
            {
                int x, y;
                x = (int)(balls[i].Location.X * Width);
                y = (int)(balls[i].Location.Y * Height);
                Rectangle r = new Rectangle(x - ballWidth / 2, y - ballWidth / 2, ballWidth, ballWidth);

                float angle;
                // The gradient direction follows the ball's pixel position seen from the top-left
                // corner, and x == 0 becomes 90 degrees to avoid dividing by zero. Clamping keeps
                // x and y non-negative, so angles run 0..90; for example, (100, 100) gives 45.
                if (x == 0)
                    angle = 90;
                else
                    angle = (float)(Math.Atan((float)y / x) * 180 / Math.PI);

                using (LinearGradientBrush lgb = new LinearGradientBrush(r, Color.OrangeRed, Color.Maroon, angle))
                {
                    e.Graphics.FillEllipse(lgb, r);
                }
            }
        }
    }
}
