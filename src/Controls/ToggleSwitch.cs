/*
 * A check box repainted as a sliding switch whose look follows one float, position, from 0 (off)
 * to 1 (on). When Checked changes on a visible control, a timer steps position toward the new
 * state and repaints each tick; otherwise it snaps. OnPaint blends colours and slides the thumb by
 * that value. GetPreferredSize lays out the same track, gap and text that OnPaint draws.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FlipClock
{
    // Switch control. Windows Forms figures out whether a click or a
    // keystroke asks for a change, then hands us the new value in
    // Checked; I just paint that state.
    class ToggleSwitch : CheckBox
    {
        /// <summary>
        /// Margin kept on every side of the track for the focus ring, which is drawn 2 pixels
        /// outside it.
        /// </summary>
        const int FocusInset = 3;
        static readonly Color OnColor = Color.FromArgb(255, 151, 5);
        static readonly Color OffBorder = Color.FromArgb(110, 110, 110);
        static readonly Color OffThumb = Color.FromArgb(90, 90, 90);
        static readonly Color DisabledColor = Color.FromArgb(194, 194, 194);

        float position;
        bool hover;

        // Ticks once per step until position reaches 0 or 1.
        readonly Timer animation = new Timer { Interval = 15 };

        public ToggleSwitch()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            AutoSize = true;
            Cursor = Cursors.Hand;
            animation.Tick += OnAnimate;
        }

        Size TrackSize
        {
            get
            {
                // For a 15-pixel font: 15 + 3 + 1 = 19, rounded up to 20, giving a 40 by 20 track.
                int height = Font.Height + FocusInset + 1;
                height += height % 2; // keep it even so every radius is a whole number
                return new Size(height * 2, height);
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size track = TrackSize;
            Size text = string.IsNullOrEmpty(Text) ? Size.Empty : TextRenderer.MeasureText(Text, Font);
            // With that track, 50 by 15 text and no padding, the width is 6 + 40 + 10 + 50 = 106
            // and the height 6 + 20 = 26.
            int gap = text.IsEmpty ? 0 : track.Height / 2;
            return new Size(FocusInset * 2 + track.Width + gap + text.Width + Padding.Horizontal, FocusInset * 2 + Math.Max(track.Height, text.Height) + Padding.Vertical);
        }

        // Snap before we're visible, so the first paint matches the checked state.
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            position = Checked ? 1f : 0f;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            // Without a handle or while hidden, nobody would see the slide, so position jumps
            // straight to the new state.
            if (IsHandleCreated && Visible) animation.Start();
            else position = Checked ? 1f : 0f;
        }

        void OnAnimate(object sender, EventArgs e)
        {
            float target = Checked ? 1f : 0f;
            const float Step = 0.2f; // ~75 ms end to end
            // Coming within one step snaps to the target exactly, so the equality test below can
            // stop the timer despite float rounding; from 0 the run is 0.2, 0.4, 0.6, 0.8, 1.
            position = Math.Abs(target - position) <= Step ? target : position + Math.Sign(target - position) * Step;
            if (position == target) animation.Stop();
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            hover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hover = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) animation.Dispose();
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (SolidBrush back = new SolidBrush(BackColor)) g.FillRectangle(back, ClientRectangle);

            g.SmoothingMode = SmoothingMode.AntiAlias;
            Size track = TrackSize;
            float left = Padding.Left + FocusInset;
            float top = (Height - track.Height) / 2f;
            // The half-pixel offset and one pixel less in size keep the 1-pixel border on pixel
            // centres inside the track.
            RectangleF trackRect = new RectangleF(left + 0.5f, top + 0.5f, track.Width - 1, track.Height - 1);

            float pos = position;
            Color fill = Enabled ? OnColor : DisabledColor;
            Color edge = Enabled ? OffBorder : DisabledColor;
            Color body = (hover && Enabled) ? Blend(BackColor, Color.Black, 0.06f) : BackColor;
            Color dot = Enabled ? OffThumb : DisabledColor;

            using (GraphicsPath path = Pill(trackRect))
            {
                using (SolidBrush b = new SolidBrush(Blend(body, fill, pos))) g.FillPath(b, path);
                using (Pen p = new Pen(Blend(edge, fill, pos), 1f)) g.DrawPath(p, path);
            }

            // On a 20-pixel track the thumb is 10 pixels off and 12 on, or 12 whenever hovered.
            float thumb = track.Height * ((hover && Enabled) ? 0.6f : 0.5f + 0.1f * pos);
            float travel = track.Width - track.Height;
            // On a 40 by 20 track the travel is 20, so the centre moves from left + 10 to left +
            // 30.
            float cx = left + track.Height / 2f + pos * travel;
            float cy = top + track.Height / 2f;
            using (SolidBrush b = new SolidBrush(Blend(dot, Color.White, pos)))
                g.FillEllipse(b, cx - thumb / 2f, cy - thumb / 2f, thumb, thumb);

            // Keyboard focus ring around the track.
            if (Focused && ShowFocusCues)
            {
                RectangleF ring = trackRect;
                ring.Inflate(2, 2);
                using (GraphicsPath path = Pill(ring))
                using (Pen pen = new Pen(ForeColor, 1.5f))
                    g.DrawPath(pen, path);
            }

            if (!string.IsNullOrEmpty(Text))
            {
                // Starts half a track height past the track, the same gap GetPreferredSize
                // reserves.
                int x = (int)(left + track.Width + track.Height / 2);
                Rectangle bounds = new Rectangle(x, 0, Width - x, Height);
                TextRenderer.DrawText(g, Text, Font, bounds, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter);
            }
        }

        /// <summary>
        /// Adds a semicircle at each end as wide as the height; the gaps between the arcs become
        /// the straight top and bottom edges.
        /// </summary>
        static GraphicsPath Pill(RectangleF r)
        {
            float d = r.Height;
            GraphicsPath p = new GraphicsPath();
            p.AddArc(r.X, r.Y, d, d, 90, 180);
            p.AddArc(r.Right - d, r.Y, d, d, 270, 180);
            p.CloseFigure();
            return p;
        }

        /// <summary>
        /// Interpolates each channel linearly, t of 0 giving a and 1 giving b; alpha is dropped, so
        /// the result is opaque. Blending white toward black by 0.06 gives 240.
        /// </summary>
        static Color Blend(Color a, Color b, float t)
        {
            return Color.FromArgb((int)Math.Round(a.R + (b.R - a.R) * t),
                (int)Math.Round(a.G + (b.G - a.G) * t),
                (int)Math.Round(a.B + (b.B - a.B) * t));
        }
    }
}
