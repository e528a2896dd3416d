/*
 * A flat, borderless button drawn by hand as a white body with notched corners, an upper and a
 * lower gradient band, a border outline and centered text. The mouse, focus, keyboard and enabled
 * handlers set m_ButtonStyleIndex and invalidate, and OnPaint uses that index to pick one pair of
 * gradient brushes from ten. The outlines, bands and brushes are all computed from ClientRectangle
 * in the constructor and rebuilt on every size change, with the old objects disposed first.
 * m_CurrentStyle holds the style to restore when the cursor leaves, and m_Index tells OnMouseEnter
 * whether this is the first entry since the last leave.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace BELVOVEX.Controls
{
    [ToolboxBitmap(typeof(System.Windows.Forms.Button))]
    public class GragientButton : System.Windows.Forms.Button
    {
        /// <summary>
        /// Values double as indices: style n paints with brushes 2n and 2n+1, so Disabled = 4 uses
        /// brushes 8 and 9, the last of the ten.
        /// </summary>
        public enum ButtonStyles
        {
            Normal = 0,
            Pressed = 1,
            Hovered = 2,
            Focused = 3,
            Disabled = 4
        }

        /// <summary>
        /// Style for the next paint; every input handler writes it and OnPaint reads it.
        /// </summary>
        protected int m_ButtonStyleIndex;
        /// <summary>
        /// Counts mouse-enter events since the last leave; zero means the cursor has just come in,
        /// and OnMouseLeave resets it to zero.
        /// </summary>
        protected int m_Index;
        /// <summary>
        /// Style that OnMouseLeave restores; captured on first entry from whether the button was
        /// focused then, and set to Focused by a release or by dragging out while pressed.
        /// </summary>
        protected int m_CurrentStyle;
        /// <summary>
        /// True from a mouse-down or Space key-down until the next mouse-up or key-up; OnMouseMove
        /// uses it to choose between Pressed, Focused and Hovered.
        /// </summary>
        protected bool m_ButtonPressed;

        /// <summary>
        /// Thirteen points tracing the outline with each corner cut back by one pixel; it is drawn
        /// as the border and also filled as the white body.
        /// </summary>
        protected Point[] m_BorderPolygon;
        protected Pen m_BorderPolygonPen;
        protected Brush m_UpBrush;
        protected Brush m_DownBrush;
        protected Brush m_FontBrush;
        protected Brush m_MainBrush;
        /// <summary>
        /// Areas the gradients span, recomputed with the size; their heights only need to cover the
        /// band paths.
        /// </summary>
        protected Rectangle m_UpRectangle;
        protected Rectangle m_DownRectangle;
        protected GraphicsPath m_UpClippingPath;
        protected GraphicsPath m_DownClippingPath;
        protected GraphicsPath m_MainClippingPath;
        /// <summary>
        /// Ten gradients, two per style in ButtonStyles order, each pair being the upper and then
        /// the lower band.
        /// </summary>
        protected LinearGradientBrush[] m_PolygoneBrush;

        public GragientButton()
        {
            try
            {
                this.FlatStyle = FlatStyle.Flat;
                this.FlatAppearance.BorderSize = 0;

                m_ButtonStyleIndex = (int)ButtonStyles.Normal;
                m_ButtonPressed = false;
                m_Index = 0;

                m_CurrentStyle = (int)ButtonStyles.Normal;

                // Same colour that OnEnabledChanged restores when the button is enabled again.
                m_BorderPolygonPen = new Pen(Color.FromArgb(171, 204, 251));
                m_BorderPolygon = new Point[13];
                m_PolygoneBrush = new LinearGradientBrush[10];

                // These only point at entries of m_PolygoneBrush, chosen afresh on each paint, so
                // they own nothing.
                m_UpBrush = null;
                m_DownBrush = null;
                m_MainBrush = new SolidBrush(Color.White);
                // Follows ForeColor; OnForeColorChanged and OnEnabledChanged dispose and replace
                // it.
                m_FontBrush = new SolidBrush(this.ForeColor);

                // OnPaint reads the paths and brushes built here, so both must exist before the
                // first paint.
                this.InitializePolygons();
                this.InitializeBrushes();
            }
            catch
            {
                // Releases whatever was already created before rethrowing.
                Dispose();
                throw;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // All points and gradient areas come from ClientRectangle, so a resize rebuilds them;
            // each method disposes its previous objects.
            this.InitializePolygons();
            this.InitializeBrushes();
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics graphics = pevent.Graphics;

            // The pair of gradients for the style shown: the upper half at the even index, the
            // lower half at the odd one.
            m_UpBrush = m_PolygoneBrush[m_ButtonStyleIndex * 2];
            m_DownBrush = m_PolygoneBrush[m_ButtonStyleIndex * 2 + 1];

            // Layers go back to front: white body, upper band, lower band, which covers the rows
            // where the two overlap, then the border outline and finally the text.
            graphics.FillPath(m_MainBrush, m_MainClippingPath);
            graphics.FillPath(m_UpBrush, m_UpClippingPath);
            graphics.FillPath(m_DownBrush, m_DownClippingPath);
            graphics.DrawPolygon(m_BorderPolygonPen, m_BorderPolygon);

            // The text is centered both ways over the whole client area, not only over the bands.
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                graphics.DrawString(this.Text, this.Font, m_FontBrush, this.ClientRectangle, format);
            }
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            // Any mouse button shows the pressed look; the base handler runs after the state is
            // set.
            m_ButtonStyleIndex = (int)ButtonStyles.Pressed;
            m_ButtonPressed = true;
            this.Invalidate();
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            // After a release the button looks focused, and Focused becomes the style restored
            // when the cursor later leaves.
            m_ButtonStyleIndex = (int)ButtonStyles.Focused;
            m_CurrentStyle = (int)ButtonStyles.Focused;
            m_ButtonPressed = false;
            this.Invalidate();
            base.OnMouseUp(mevent);
        }

        protected override void OnEnter(EventArgs e)
        {
            // Keyboard or programmatic focus also shows the focused look, even with the cursor
            // outside.
            m_ButtonStyleIndex = (int)ButtonStyles.Focused;
            this.Invalidate();
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            // Losing focus returns to Normal whatever style was showing.
            m_ButtonStyleIndex = (int)ButtonStyles.Normal;
            this.Invalidate();
            base.OnLeave(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {

            //if first time entering button
            if (m_Index == 0)
            {
                // Example: a focused button being entered saves Focused, shows Hovered, and
                // OnMouseLeave shows Focused again; an unfocused one saves Normal. Saving only
                // while m_Index is zero stops a repeated enter, which would find Hovered here,
                // from saving Normal instead.
                if (m_ButtonStyleIndex == (int)ButtonStyles.Focused)
                    m_CurrentStyle = (int)ButtonStyles.Focused;
                else
                    m_CurrentStyle = (int)ButtonStyles.Normal;
            }

            m_Index++;

            m_ButtonStyleIndex = (int)ButtonStyles.Hovered;
            this.Invalidate();

            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Puts back the style saved on entry or set by a release, and makes the next enter
            // count as a first entry.
            m_ButtonStyleIndex = m_CurrentStyle;
            m_Index = 0;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs mevent)
        {
            // A disabled button keeps its Disabled look while the cursor moves over it.
            if (!this.Enabled) return;

            // If the cursor has left the button while it is pressed, show it as focused
            if (!this.ClientRectangle.Contains(mevent.X, mevent.Y) && m_ButtonPressed)
            {
                m_ButtonStyleIndex = (int)ButtonStyles.Focused;
                m_CurrentStyle = (int)ButtonStyles.Focused;
            }
            // Back inside while still pressed, so dragging out and in switches between Focused and
            // Pressed.
            if (this.ClientRectangle.Contains(mevent.X, mevent.Y) && m_ButtonPressed)
            {
                m_ButtonStyleIndex = (int)ButtonStyles.Pressed;
            }
            //to maintain the hover effects when m_buttonpressed is false and form loses focus
            if (this.ClientRectangle.Contains(mevent.X, mevent.Y) && !m_ButtonPressed)
            {
                m_ButtonStyleIndex = (int)ButtonStyles.Hovered;
            }
            // Outside and not pressed leaves the style unchanged, but the button is still
            // repainted on every move.
            this.Invalidate();
            base.OnMouseMove(mevent);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            // The old brush is disposed before the replacement is made, so only one exists at a
            // time.
            m_FontBrush.Dispose();
            m_FontBrush = new SolidBrush(this.ForeColor);
            base.OnForeColorChanged(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Both objects are disposed here and rebuilt in either branch below, so neither is
            // left disposed.
            m_FontBrush.Dispose();
            m_BorderPolygonPen.Dispose();
            if (!this.Enabled)
            {
                // Disabled paints with brushes 8 and 9, the grey pair, plus grey text and a grey
                // border.
                m_ButtonStyleIndex = (int)ButtonStyles.Disabled;
                m_FontBrush = new SolidBrush(Color.Gray);
                m_BorderPolygonPen = new Pen(Color.FromArgb(142, 142, 142));
            }
            else
            {
                // Re-enabling always shows Normal, whatever style the button had before it was
                // disabled.
                m_ButtonStyleIndex = (int)ButtonStyles.Normal;
                m_FontBrush = new SolidBrush(this.ForeColor);
                m_BorderPolygonPen = new Pen(Color.FromArgb(171, 204, 251));
            }
            this.Invalidate();
            base.OnEnabledChanged(e);
        }

        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            base.OnKeyDown(kevent);

            // Only Space gives the pressed look; the base handler has already run for every key.
            if (kevent.KeyCode != Keys.Space) return;

            m_ButtonStyleIndex = (int)ButtonStyles.Pressed;
            m_ButtonPressed = true;
            this.Invalidate();
        }

        protected override void OnKeyUp(KeyEventArgs kevent)
        {
            // Any key-up, not only Space, clears the pressed state and shows the focused look.
            m_ButtonStyleIndex = (int)ButtonStyles.Focused;
            m_ButtonPressed = false;
            this.Invalidate();
            base.OnKeyUp(kevent);
        }

        protected void InitializePolygons()
        {
            Point[] points;

            // Example for a 75 by 23 client area: (1,0) to (73,0), step to (74,1), down to
            // (74,21), step to (73,22), across to (1,22), step to (0,21), up to (0,1), and back to
            // (1,0), so the outline stays inside the last pixel column 74 and row 22.
            m_BorderPolygon[0] = new Point(this.ClientRectangle.Left + 1, this.ClientRectangle.Top);
            m_BorderPolygon[1] = new Point(this.ClientRectangle.Right - 1 - 1, this.ClientRectangle.Top);
            m_BorderPolygon[2] = new Point(this.ClientRectangle.Right - 1 - 1, this.ClientRectangle.Top + 1);
            m_BorderPolygon[3] = new Point(this.ClientRectangle.Right - 1, this.ClientRectangle.Top + 1);
            m_BorderPolygon[4] = new Point(this.ClientRectangle.Right - 1, this.ClientRectangle.Bottom - 1 - 1);
            m_BorderPolygon[5] = new Point(this.ClientRectangle.Right - 1 - 1, this.ClientRectangle.Bottom - 1 - 1);
            m_BorderPolygon[6] = new Point(this.ClientRectangle.Right - 1 - 1, this.ClientRectangle.Bottom - 1);
            m_BorderPolygon[7] = new Point(this.ClientRectangle.Left + 1, this.ClientRectangle.Bottom - 1);
            m_BorderPolygon[8] = new Point(this.ClientRectangle.Left + 1, this.ClientRectangle.Bottom - 1 - 1);
            m_BorderPolygon[9] = new Point(this.ClientRectangle.Left, this.ClientRectangle.Bottom - 1 - 1);
            m_BorderPolygon[10] = new Point(this.ClientRectangle.Left, this.ClientRectangle.Top + 1);
            m_BorderPolygon[11] = new Point(this.ClientRectangle.Left + 1, this.ClientRectangle.Top + 1);
            m_BorderPolygon[12] = new Point(this.ClientRectangle.Left + 1, this.ClientRectangle.Top);
            // The paths of the previous size are released before they are replaced.
            if (m_MainClippingPath != null) m_MainClippingPath.Dispose();
            if (m_UpClippingPath != null) m_UpClippingPath.Dispose();
            if (m_DownClippingPath != null) m_DownClippingPath.Dispose();
            m_MainClippingPath = new GraphicsPath();
            m_MainClippingPath.AddPolygon(m_BorderPolygon);

            // Upper band, inset two to three pixels from the outline; for a height of 23 it runs
            // from y 2 down to 23 / 2 + 1 = 12, with x from 2 to 73.
            points = new Point[9];
            points[0] = new Point(this.ClientRectangle.Left + 3, this.ClientRectangle.Top + 2);
            points[1] = new Point(this.ClientRectangle.Right - 1 - 1 - 1, this.ClientRectangle.Top + 2);
            points[2] = new Point(this.ClientRectangle.Right - 1 - 1 - 1, this.ClientRectangle.Top + 3);
            points[3] = new Point(this.ClientRectangle.Right - 1 - 1, this.ClientRectangle.Top + 3);
            points[4] = new Point(this.ClientRectangle.Right - 1 - 1, this.ClientRectangle.Bottom / 2 + 1);
            points[5] = new Point(this.ClientRectangle.Left + 2, this.ClientRectangle.Bottom / 2 + 1);
            points[6] = new Point(this.ClientRectangle.Left + 2, this.ClientRectangle.Top + 3);
            points[7] = new Point(this.ClientRectangle.Left + 3, this.ClientRectangle.Top + 3);
            points[8] = new Point(this.ClientRectangle.Left + 3, this.ClientRectangle.Top + 2);
            m_UpClippingPath = new GraphicsPath();
            m_UpClippingPath.AddPolygon(points);

            // Lower band starting at Bottom / 2 - 2; for a height of 23 it begins at y 9,
            // overlapping the upper band's rows 9 to 12, and ends about three pixels above the
            // bottom.
            points = new Point[9];
            points[0] = new Point(this.ClientRectangle.Right - 1 - 1, this.ClientRectangle.Bottom / 2 - 2);
            points[1] = new Point(this.ClientRectangle.Right - 1 - 1, this.ClientRectangle.Bottom - 1 - 2);
            points[2] = new Point(this.ClientRectangle.Right - 1 - 2, this.ClientRectangle.Bottom - 1 - 2);
            points[3] = new Point(this.ClientRectangle.Right - 1 - 2, this.ClientRectangle.Bottom - 1 - 2);
            points[4] = new Point(this.ClientRectangle.Left + 3, this.ClientRectangle.Bottom - 1 - 1);
            points[5] = new Point(this.ClientRectangle.Left + 3, this.ClientRectangle.Bottom - 1 - 1 - 1);
            points[6] = new Point(this.ClientRectangle.Left + 2, this.ClientRectangle.Bottom - 1 - 1 - 1);
            points[7] = new Point(this.ClientRectangle.Left + 2, this.ClientRectangle.Bottom / 2 - 1);
            points[8] = new Point(this.ClientRectangle.Right - 1 - 1, this.ClientRectangle.Bottom / 2 - 1);
            m_DownClippingPath = new GraphicsPath();
            m_DownClippingPath.AddPolygon(points);
        }

        protected void InitializeBrushes()
        {
            // Widths are Right and the heights come from Bottom, which equal Width and Height
            // because the client area starts at 0; for a 75 by 23 area the upper gradient spans y
            // 0 to 13 and the lower one starts at y 11.
            m_UpRectangle = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Right, this.ClientRectangle.Bottom / 2 + 2);
            m_DownRectangle = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Bottom / 2, this.ClientRectangle.Right, this.ClientRectangle.Bottom);
            // The brushes of the previous size are released before they are replaced.
            foreach (LinearGradientBrush brush in m_PolygoneBrush)
                if (brush != null) brush.Dispose();
            // Pairs in ButtonStyles order: 0 and 1 Normal, 2 and 3 Pressed, 4 and 5 Hovered, 6 and
            // 7 Focused, 8 and 9 Disabled; each goes top to bottom.
            m_PolygoneBrush[0] = new LinearGradientBrush(m_UpRectangle, Color.FromArgb(244, 248, 254), Color.FromArgb(217, 232, 253), LinearGradientMode.Vertical);
            m_PolygoneBrush[1] = new LinearGradientBrush(m_DownRectangle, Color.FromArgb(190, 215, 252), Color.FromArgb(210, 228, 253), LinearGradientMode.Vertical);
            m_PolygoneBrush[2] = new LinearGradientBrush(m_UpRectangle, Color.FromArgb(248, 230, 157), Color.FromArgb(255, 151, 43), LinearGradientMode.Vertical);
            m_PolygoneBrush[3] = new LinearGradientBrush(m_DownRectangle, Color.FromArgb(255, 141, 22), Color.FromArgb(255, 164, 64), LinearGradientMode.Vertical);
            m_PolygoneBrush[4] = new LinearGradientBrush(m_UpRectangle, Color.FromArgb(251, 221, 141), Color.FromArgb(252, 206, 80), LinearGradientMode.Vertical);
            m_PolygoneBrush[5] = new LinearGradientBrush(m_DownRectangle, Color.FromArgb(248, 182, 2), Color.FromArgb(250, 211, 105), LinearGradientMode.Vertical);
            m_PolygoneBrush[6] = new LinearGradientBrush(m_UpRectangle, Color.FromArgb(211, 231, 244), Color.FromArgb(172, 211, 238), LinearGradientMode.Vertical);
            m_PolygoneBrush[7] = new LinearGradientBrush(m_DownRectangle, Color.FromArgb(138, 196, 235), Color.FromArgb(195, 225, 247), LinearGradientMode.Vertical);
            m_PolygoneBrush[8] = new LinearGradientBrush(m_UpRectangle, Color.FromArgb(246, 246, 246), Color.FromArgb(230, 230, 230), LinearGradientMode.Vertical);
            m_PolygoneBrush[9] = new LinearGradientBrush(m_DownRectangle, Color.FromArgb(209, 209, 209), Color.FromArgb(223, 223, 223), LinearGradientMode.Vertical);
        }
    }
}
