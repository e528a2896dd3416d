/*
 * A WinForms button that paints itself as a rounded shape with a four-stop vertical gradient, a
 * highlight band, an inner line, a border and centred text. Mouse, keyboard, focus and
 * enabled-change handlers only set the current mode and invalidate. OnPaint then loads the colour
 * and border for that mode into the working colour A0/R0/G0/B0. In the hovered and normal modes, a
 * 5 ms timer steps that colour toward ColorOn or back to ColorBase. The control Region is rebuilt
 * from the same corner path on creation and on resize, and setting a fill colour property also
 * derives a matching border colour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace BELVOVEX.Controls
{
	/// <summary>
	/// Shows the standard Button icon for this control in the designer toolbox.
	/// </summary>
	[ToolboxBitmap(typeof(Button))]
	public class FadeButton : Button
	{
		#region Enums
		/// <summary>
		/// Style of the button, if it is normal or not.
		/// </summary>
		public enum GroupPos
		{
			/// <summary>
			/// Any value other than None shrinks the corners that touch a neighbour to size 1. Left
			/// does this to the right pair, Center to all four, Right to the left pair, Top to the
			/// bottom pair and Bottom to the top pair.
			/// </summary>
			None = 0,
			Left = 1,
			Center = 2,
			Right = 3,
			Top = 4,
			Bottom = 5,
		}

		/// <summary>
		/// Set if you want Button to have custom look or no
		/// </summary>
		public enum EShowBase
		{
			/// <summary>
			/// No only has effect in Normal mode, because OnPaint forces m_ShowBase back to Yes for
			/// every other mode. With No, FillGradients draws nothing and only the text is painted.
			/// </summary>
			Yes = 0,
			No = 1
		}

		/// <summary>
		/// Stored as an int in m_ButtonStyleIndex and m_CurrentStyle; OnPaint, FillGradients and
		/// TimerTick switch on these values.
		/// </summary>
		public enum ButtonMode
		{
			Normal = 0,
			Pressed = 1,
			Hovered = 2,
			Focused = 3,
			Disabled = 4
		}
		#endregion

		#region Fields
		/// <summary>
		/// Drives the fade; TimerTick is its only handler and stops it once the target colour is
		/// reached.
		/// </summary>
		private Timer m_Timer;
		/// <summary>
		/// The mode painted next, written by the event handlers and read during painting and in
		/// every timer tick.
		/// </summary>
		private int m_ButtonStyleIndex;
		/// <summary>
		/// The mode OnMouseLeave returns to. It is captured on the first mouse enter as Focused or
		/// Normal, and set to Focused after a release.
		/// </summary>
		private int m_CurrentStyle;
		/// <summary>
		/// Counts mouse enters since the last leave, so only the first one records m_CurrentStyle
		/// and a repeated enter cannot store Hovered as the mode to return to.
		/// </summary>
		private int m_Index;
		/// <summary>
		/// Channel units moved per timer tick; 0 makes hover and leave jump straight to the target
		/// colour.
		/// </summary>
		private int m_FadingSpeed;
		/// <summary>
		/// The working colour: OnPaint and TimerTick change it, FillGradients paints it as the
		/// third stop and GetColor uses it as the base for the other stops.
		/// </summary>
		private int A0;
		private int R0;
		private int G0;
		private int B0;
		/// <summary>
		/// Per-tick step for each channel, recomputed on every tick in TimerTick.
		/// </summary>
		private int m_fR;
		private int m_fG;
		private int m_fB;
		private int m_fA;
		private int m_XMouse;
		private int m_YMouse;

		private bool m_Mouse;
		/// <summary>
		/// When both this and m_IsPressed are true, UpdateLeave does nothing, so the last painted
		/// colours stay in Normal mode.
		/// </summary>
		private bool m_KeepPress;
		private bool m_IsPressed;
		private bool m_KeyPressed;
		/// <summary>
		/// True between a mouse or Space press and its release; OnMouseMove uses it to choose
		/// between Pressed and Focused while the button is held.
		/// </summary>
		private bool m_ButtonPressed;

		/// <summary>
		/// Passed to AddArc as the side of each corner's bounding square, so the visible rounding
		/// radius is half this value.
		/// </summary>
		private int m_Radius;

		private GroupPos m_Grouppos;
		private EShowBase m_ShowBase;
		/// <summary>
		/// The ShowBase chosen by the user, used by UpdateLeave to restore m_ShowBase after OnPaint
		/// has forced it to Yes.
		/// </summary>
		private EShowBase m_TempShowBase;

		private Color m_ColorOn;
		private Color m_BaseStroke;
		private Color m_OnStroke;
		/// <summary>
		/// The border colour actually drawn, copied from one of the per-mode stroke colours.
		/// </summary>
		private Color m_ColorStroke;
		private Color m_BaseColor;
		private Color m_PressColor;
		private Color m_PressStroke;
		private Color m_DisabledColor;
		private Color m_DisabledStroke;

		#endregion

		#region Constructors
		public FadeButton() 
			: base() 
		{
			// SupportsTransparentBackColor must be set before BackColor becomes Transparent below,
			// since WinForms rejects a transparent back colour otherwise. Double buffering keeps
			// the frequent timer repaints from flickering.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			this.SetStyle(ControlStyles.Opaque, false);

			this.FlatAppearance.BorderSize = 0;
			this.FlatStyle = FlatStyle.Flat;
			this.BackColor = Color.Transparent;

			// A 5 ms interval asks for a fade step as often as the UI thread allows.
			m_Timer = new System.Windows.Forms.Timer();
			m_Timer.Interval = 5;
			m_Timer.Tick += new EventHandler(TimerTick);

			m_ButtonStyleIndex = (int)ButtonMode.Normal; 
			m_ButtonPressed = false;
			m_CurrentStyle = (int)ButtonMode.Normal;
			m_Index = 0;
			m_FadingSpeed = 15;

			m_Radius = 6;

			m_ShowBase = EShowBase.Yes;
			m_XMouse = 0;
			m_YMouse = 0;
			m_Mouse = false;
			m_KeepPress = false;
			m_IsPressed = false;
			m_KeyPressed = false;
			m_fR = 1;
			m_fG = 1;
			m_fB = 1;
			m_fA = 1;
			// The working colour starts fully transparent; OnCreateControl loads ColorBase into it
			// unless the button is disabled.
			A0 = 0;
			R0 = 0;
			G0 = 0;
			B0 = 0;

			// These fields are set directly, so the stroke derivation in the property setters does
			// not run for the defaults.
			m_ColorOn = Color.FromArgb(255, 213, 89);
			m_OnStroke = Color.FromArgb(100, 76, 63, 26);

			m_BaseColor = Color.FromArgb(186, 209, 239);
			m_BaseStroke = Color.FromArgb(100, 59, 66, 76);
			m_ColorStroke = Color.FromArgb(255, 255, 255);

			m_PressColor = Color.FromArgb(255, 127, 0);
			m_PressStroke = Color.FromArgb(100, 153, 76, 0);

			m_DisabledColor = Color.FromArgb(157, 157, 157);
			m_DisabledStroke = Color.FromArgb(100, 76, 76, 76);
		}
		#endregion

		#region Properties
		[Category("Button Settings"), Description("Set the Fading Speed of the Button.")]
		public int FadingSpeed
		{
			get { return m_FadingSpeed; }
			set
			{
				// 0 is accepted and switches fading off; negative values are ignored.
				if (value > -1)
					m_FadingSpeed = value;
			}
		}

		[Category("Button Settings"), Description("Set the color of the button borders when it is in normal mode.")]
		public Color ColorBaseStroke
		{
			get { return m_BaseStroke; }
			set { m_BaseStroke = value; }
		}

		[Category("Button Settings"), Description("")]
		public bool IsPressed
		{
			// Only stored here; it has effect only together with KeepPress in UpdateLeave.
			get { return m_IsPressed; }
			set { m_IsPressed = value; }
		}

		[Category("Button Settings"), Description("Keep the button pressed if this property is active.")]
		public bool KeepPress
		{
			get { return m_KeepPress; }
			set { m_KeepPress = value; }
		}

		[Category("Button Settings"), Description("Set if you want button to have custom look or no.")]
		public EShowBase ShowBase
		{
			get { return m_ShowBase; }
			// Writing both fields keeps the value restored by UpdateLeave equal to the one just
			// set.
			set { m_ShowBase = value; m_TempShowBase = value; Invalidate(); }
		}

		[Category("Button Settings"), Description("Set the Style of the button, if it is normal or not.")]
		public GroupPos GroupPosition
		{
			get { return m_Grouppos; }
			set { m_Grouppos = value; Invalidate(); }
		}

		[Category("Button Settings"), Description("Set the Radius of the Button.")]
		public int Radius
		{
			get {return m_Radius;}
			set 
			{ 
				// Values of 0 or below are ignored, but the control is still repainted.
				if(value > 0) 
					m_Radius = value;
				Invalidate();
			}
		}

		[Category("Button Settings"), Description("Set the Color of button borders when the focus is on it.")]
		public Color ColorOnStroke
		{
			get { return m_OnStroke; }
			set { m_OnStroke = value; }
		}

		[Category("Button Settings"), Description("Set the Color of the button when the focus is on it.")]
		public Color ColorOn
		{
			get { return m_ColorOn; }
			set
			{
				FadeButtonColor backgroundColor;

				m_ColorOn = value;
				backgroundColor = new FadeButtonColor(m_ColorOn);
				// Dark colours (brightness below 50) are lifted by 60 and lighter ones by 30 to
				// derive the border colour. The border alpha is 100, or 0 when the base stroke is
				// fully transparent, so borders stay hidden on a borderless button.
				if (backgroundColor.Brightness < 50)
				{
					backgroundColor.SetBrightness(60);
				}
				else
				{
					backgroundColor.SetBrightness(30);
				}

				if (m_BaseStroke.A > 0)
					m_OnStroke = Color.FromArgb(100, backgroundColor.GetColor());
				else
					m_OnStroke = Color.FromArgb(0, backgroundColor.GetColor());

				Invalidate();
			}
		}

		[Category("Button Settings"), Description("Set the color of the button borders when it is Pressed.")]
		public Color ColorPressStroke
		{
			get { return m_PressStroke; }
			set { m_PressStroke = value; }
		}

		[Category("Button Settings"), Description("Set the Color of the button when it is Pressed.")]
		public Color ColorPress
		{
			get { return m_PressColor; }
			set 
			{
				FadeButtonColor backgroundColor;

				m_PressColor = value;
				backgroundColor = new FadeButtonColor(m_PressColor);
				// Derives the press border the same way ColorOn derives its border, keyed on the
				// base stroke's alpha.
				if (backgroundColor.Brightness < 50)
				{
					backgroundColor.SetBrightness(60);
				}
				else
				{
					backgroundColor.SetBrightness(30);
				}

				if (m_BaseStroke.A > 0)
					m_PressStroke = Color.FromArgb(100, backgroundColor.GetColor());
				else
					m_PressStroke = Color.FromArgb(0, backgroundColor.GetColor());

				Invalidate();
			}
		}

		[Category("Button Settings"), Description("Set the Color of the button when it is Disabled.")]
		public Color ColorDisabled
		{
			get { return m_DisabledColor; }
			set 
			{
				FadeButtonColor backgroundColor;

				m_DisabledColor = value;
				backgroundColor = new FadeButtonColor(m_DisabledColor);
				// Derives the disabled border the same way, keyed on the base stroke's alpha.
				if (backgroundColor.Brightness < 50)
				{
					backgroundColor.SetBrightness(60);
				}
				else
				{
					backgroundColor.SetBrightness(30);
				}

				if (m_BaseStroke.A > 0)
					m_DisabledStroke = Color.FromArgb(100, backgroundColor.GetColor());
				else
					m_DisabledStroke = Color.FromArgb(0, backgroundColor.GetColor());

				Invalidate();
			}
		}

		[Category("Button Settings"), Description("Set the color of the button borders when it is Disabled.")]
		public Color ColorDisabledStroke
		{
			get { return m_DisabledStroke; }
			set { m_DisabledStroke = value; }
		}

		[Category("Button Settings"), Description("Set the Base color of the button.")]
		public Color ColorBase
		{
			get { return m_BaseColor; }
			set
			{
				FadeButtonColor backgroundColor;

				m_BaseColor = value;

				// Loading the working colour here makes the new base show on the next paint,
				// without fading toward it.
				R0 = m_BaseColor.R;
				B0 = m_BaseColor.B;
				G0 = m_BaseColor.G;
				A0 = m_BaseColor.A;

				backgroundColor = new FadeButtonColor(m_BaseColor);

				if (backgroundColor.Brightness < 50)
				{
					backgroundColor.SetBrightness(60);
				}
				else
				{
					backgroundColor.SetBrightness(30);
				}

				// Unlike the other colour setters, this one keys the stroke alpha on the new
				// colour's own alpha. A transparent ColorBase yields a base stroke with alpha 0,
				// which then gives ColorOn, ColorPress and ColorDisabled set afterwards invisible
				// borders as well.
				if (m_BaseColor.A > 0)
					m_BaseStroke = Color.FromArgb(100, backgroundColor.GetColor());
				else
					m_BaseStroke = Color.FromArgb(0, backgroundColor.GetColor());

				Invalidate();
			}
		}

		#endregion


		#region Event Handlers
		protected override void OnPaint(PaintEventArgs pevent)
		{
			Graphics gr = null;
			GraphicsPath pa = null;

			// Checked on every paint, so a disabled button paints as Disabled even if an event
			// handler chose another mode.
			if (!this.Enabled)
				m_ButtonStyleIndex = (int)ButtonMode.Disabled;

			gr = pevent.Graphics;
			gr.SmoothingMode = SmoothingMode.HighQuality;
			gr.InterpolationMode = InterpolationMode.High;

			pa = new GraphicsPath();

			DrawArc(new Rectangle(new Point(0, 0), new Size(this.Width - 1, this.Height - 1)), pa);

			switch (m_ButtonStyleIndex)
			{
				// UpdateLeave either snaps to ColorBase or restarts the timer so TimerTick fades
				// back to it.
				case (int)ButtonMode.Normal:
					if (!m_KeyPressed)
						UpdateLeave();
					break;
				// Only red, green and blue switch to the press colour; the alpha left by the
				// previous mode is kept.
				case (int)ButtonMode.Pressed:
					m_ColorStroke = ColorPressStroke;

					R0 = ColorPress.R;
					G0 = ColorPress.G;
					B0 = ColorPress.B;

					m_ShowBase = EShowBase.Yes;

					m_XMouse = this.PointToClient(System.Windows.Forms.Cursor.Position).X;
					m_YMouse = this.PointToClient(System.Windows.Forms.Cursor.Position).Y;
					m_Mouse = true;
					break;
				case (int)ButtonMode.Hovered:
					m_ColorStroke = ColorOnStroke;
					m_ShowBase = EShowBase.Yes;
					m_XMouse = this.PointToClient(System.Windows.Forms.Cursor.Position).X;
					m_Mouse = true;

					// Hovered is painted at a fixed alpha of 200 while the red, green and blue
					// channels fade toward ColorOn in TimerTick.
					A0 = 200;

					if (m_FadingSpeed == 0)
					{
						R0 = m_ColorOn.R;
						G0 = m_ColorOn.G;
						B0 = m_ColorOn.B;
					}

					m_Timer.Start();
					break;
				// Darkens the base by 50 per channel, clamped at 0. For example, base (A255, 186,
				// 209, 239) gives (A205, 136, 159, 189).
				case (int)ButtonMode.Focused:
					R0 = Math.Max(0, ColorBase.R - 50);
					G0 = Math.Max(0, ColorBase.G - 50);
					B0 = Math.Max(0, ColorBase.B - 50);
					A0 = Math.Max(0, ColorBase.A - 50);
					m_ColorStroke = ColorBaseStroke;

					m_ShowBase = EShowBase.Yes;
					break;
				case (int)ButtonMode.Disabled:
					R0 = ColorDisabled.R;
					G0 = ColorDisabled.G;
					B0 = ColorDisabled.B;
					// An alpha of 60 is below the 80 threshold in FillGradients, so the highlight
					// band and the light inner line are skipped.
					A0 = 60;
					m_ColorStroke = ColorDisabledStroke;

					m_ShowBase = EShowBase.Yes;
					break;
			}

			// The gradient is painted first, so the text is drawn on top of it.
			FillGradients(gr, pa);

			DrawString(gr);

		}

		protected override void OnCreateControl()
		{
			GraphicsPath gp = null;

			base.OnCreateControl();

			// A disabled button keeps its working colour here; OnPaint fills it from ColorDisabled
			// instead.
			if (m_ButtonStyleIndex != (int)ButtonMode.Disabled)
			{
				A0 = this.ColorBase.A;
				R0 = this.ColorBase.R;
				G0 = this.ColorBase.G;
				B0 = this.ColorBase.B;
				m_ColorStroke = m_BaseStroke;
			}

			Rectangle re = new Rectangle(new Point(-1, -1), new Size(this.Width + m_Radius, this.Height + m_Radius));

			// The Region is only built when both dimensions are positive, so a zero-size control
			// keeps its previous clip.
			if (this.Size.Width > 0 && this.Size.Height > 0)
			{
				gp = new GraphicsPath();
				DrawArc(re, gp);
				this.Region = new Region(gp);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			GraphicsPath gp = null;
			// Rebuilds the clip shape whenever the size changes, with the same rectangle as
			// OnCreateControl.
			Rectangle re = new Rectangle(new Point(-1, -1), new Size(this.Width + m_Radius, this.Height + m_Radius));

			if (this.Size.Width > 0 && this.Size.Height > 0)
			{
				gp = new GraphicsPath();
				DrawArc(re, gp);
				this.Region = new Region(gp);
			}

			base.OnResize(e);
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			base.OnMouseDown(mevent);
			m_ButtonStyleIndex = (int)ButtonMode.Pressed;
			m_ButtonPressed = true;
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			base.OnMouseUp(mevent);
			// Recording Focused as the return mode makes a later mouse leave show the focus look
			// rather than the normal one.
			m_ButtonStyleIndex = (int)ButtonMode.Focused;
			m_CurrentStyle = (int)ButtonMode.Focused;
			m_ButtonPressed = false;
			Invalidate();
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			m_ButtonStyleIndex = (int)ButtonMode.Focused;
			Invalidate();
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			m_ButtonStyleIndex = (int)ButtonMode.Normal;
			Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);

			if (m_Index == 0)
			{
				// Remembers whether the button had focus before the hover, so leaving restores the
				// same look.
				if (m_ButtonStyleIndex == (int)ButtonMode.Focused)
					m_CurrentStyle = (int)ButtonMode.Focused;
				else
					m_CurrentStyle = (int)ButtonMode.Normal;
			}

			m_Index += 1;
			m_ButtonStyleIndex = (int)ButtonMode.Hovered;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// Returns to the mode captured on entry and resets the counter, so the next enter
			// captures again.
			m_ButtonStyleIndex = m_CurrentStyle;
			m_Index = 0;
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs mevent)
		{
			base.OnMouseMove(mevent);

			if (!this.Enabled)
				return;

			// Dragging off while held drops the press look to Focused, and moving back in restores
			// Pressed.
			if (!ClientRectangle.Contains(mevent.X, mevent.Y) && m_ButtonPressed)
			{
				m_ButtonStyleIndex = (int)ButtonMode.Focused;
				m_CurrentStyle = (int)ButtonMode.Focused;
			}

			if (ClientRectangle.Contains(mevent.X, mevent.Y) && m_ButtonPressed)
				m_ButtonStyleIndex = (int)ButtonMode.Pressed;

			// Moving over the button without holding it keeps it in Hovered, even after a focus
			// change.
			if (ClientRectangle.Contains(mevent.X, mevent.Y) && !m_ButtonPressed)
				m_ButtonStyleIndex = (int)ButtonMode.Hovered;

			Invalidate();
		}

		protected override void OnKeyDown(KeyEventArgs kevent)
		{
			base.OnKeyDown(kevent);

			// Only Space gives the pressed look; other keys leave the mode unchanged.
			if (kevent.KeyCode != Keys.Space)
				return;

			m_ButtonStyleIndex = (int)ButtonMode.Pressed;
			m_ButtonPressed = true;
			Invalidate();
		}

		protected override void OnKeyUp(KeyEventArgs kevent)
		{
			base.OnKeyUp(kevent);
			// Any key release returns to Focused and clears the held state, including keys other
			// than Space.
			m_ButtonStyleIndex = (int)ButtonMode.Focused;
			m_ButtonPressed = false;
			Invalidate();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);

			if (!this.Enabled)
			{
				m_ButtonStyleIndex = (int)ButtonMode.Disabled;
				// Overwrites any ForeColor set by the user with grey when disabled and black when
				// enabled.
				this.ForeColor = Color.FromArgb(128, 128, 128);
			}
			else
			{
				m_ButtonStyleIndex = (int)ButtonMode.Normal;
				this.ForeColor = Color.FromArgb(0, 0, 0);
			}

			Invalidate();
		}
		#endregion

		#region Methods
		#region Drawing Methods

		/// <summary>
		/// Function to Fill the Surround Button
		/// </summary>
		private void FillGradients(Graphics gr, GraphicsPath pa)
		{
			LinearGradientBrush lgb = null;
			Rectangle re = new Rectangle();
			float[] interpolposi = null;
			Color[] interpolcolors = null;
			ColorBlend cb = null;

			// With ShowBase No, the button has no background at all, because every layer below
			// sits inside this branch.
			if (m_ShowBase == EShowBase.Yes)
			{
				re = new Rectangle(new Point(0, 0), new Size(this.Width - 1, this.Height - 1));
				pa = new GraphicsPath();

				DrawArc(re, pa);

				// The two transparent colours are placeholders; the ColorBlend set below replaces
				// them.
				lgb = new LinearGradientBrush(re, Color.Transparent, Color.Transparent, LinearGradientMode.Vertical);
				// The sharp change between 0.3 and 0.35 splits the fill into a light upper part
				// and the working colour below.
				interpolposi = new float[4];
				interpolposi[0] = 0;
				interpolposi[1] = 0.3F;
				interpolposi[2] = 0.35F;
				interpolposi[3] = 1;

				interpolcolors = new Color[4];

				if (m_ButtonStyleIndex == (int)ButtonMode.Normal)
				{
					// GetColor adds these offsets to the working colour. For base (A255, 186, 209,
					// 239), stop 0 becomes (255, 221, 233, 248).
					interpolcolors[0] = GetColor(0, 35, 24, 9);
					interpolcolors[1] = GetColor(0, 13, 8, 3);
					interpolcolors[2] = Color.FromArgb(A0, R0, G0, B0);
					interpolcolors[3] = GetColor(0, 28, 29, 14);
				}
				else
				{
					// Every other mode adds green and blue instead. Press orange (255, 127, 0)
					// gives stop 0 red 255, green 177 and blue 100.
					interpolcolors[0] = GetColor(0, 0, 50, 100);
					interpolcolors[1] = GetColor(0, 0, 0, 30);
					interpolcolors[2] = Color.FromArgb(A0, R0, G0, B0);
					interpolcolors[3] = GetColor(0, 0, 50, 100);
				}

				cb = new ColorBlend();
				cb.Colors = interpolcolors;
				cb.Positions = interpolposi;

				lgb.InterpolationColors = cb;

				gr.FillPath(lgb, pa);

				// A white band over the top third of the button, drawn only when the working alpha
				// is above 80.
				re = new Rectangle(new Point(0, 0), new Size(this.Width, this.Height / 3));

				pa = new GraphicsPath();

				// DrawArc reads m_Radius, so the highlight band is traced with a radius one
				// smaller, but at least 1, as an arc needs a positive size. The radius must be
				// restored right after, or every later path and the control Region would keep
				// shrinking.
				int radius = m_Radius;
				m_Radius = Math.Max(1, m_Radius - 1);

				DrawArc(re, pa);

				if (A0 > 80)
					gr.FillPath(new SolidBrush(Color.FromArgb(60, 255, 255, 255)), pa);

				m_Radius = radius;

				// Pressed gets a darker 2 px inner line, while the other modes get a light 3 px
				// line when the alpha is above 80.
				if (m_ButtonStyleIndex == (int)ButtonMode.Pressed)
				{
					re = new Rectangle(1, 1, this.Width - 2, this.Height);

					pa = new GraphicsPath();

					DrawShadow(re, pa);
					gr.DrawPath(new Pen(Color.FromArgb(50, 20, 20, 20), 2.0F), pa);
				}
				else
				{
					re = new Rectangle(1, 1, this.Width - 2, this.Height - 1);

					pa = new GraphicsPath();

					DrawShadow(re, pa);
					if (A0 > 80)
						gr.DrawPath(new Pen(Color.FromArgb(100, 250, 250, 250), 3.0F), pa);
				}

				re = new Rectangle(new Point(0, 0), new Size(this.Width - 1, this.Height - 1));

				pa = new GraphicsPath();

				DrawArc(re, pa);

				// The outer border is drawn last, in the stroke colour OnPaint chose for the mode.
				gr.DrawPath(new Pen(m_ColorStroke, 0.9f), pa);
			}
		}


		private void DrawString(Graphics gr)
		{
			// Null or empty text is skipped. Otherwise the text is centred using its measured size
			// within the client rectangle.
			if (!string.IsNullOrEmpty(this.Text))
			{

				float w = gr.MeasureString(this.Text, this.Font).Width;
				float h = gr.MeasureString(this.Text, this.Font).Height;

				Rectangle re = this.ClientRectangle;

				gr.DrawString(this.Text, this.Font, new SolidBrush(this.ForeColor), (re.Width - w) / 2.0F, (re.Height - h) / 2.0F);
			}
		}

		/// <summary>
		/// Traces the same corner shape as DrawArc for the inner line. It reads m_Radius and
		/// m_Grouppos when called.
		/// </summary>
		private void DrawShadow(Rectangle re, GraphicsPath pa)
		{
			int topLeft = m_Radius, topRight = m_Radius, bottomLeft = m_Radius, bottomRight = m_Radius;

			switch (m_Grouppos)
			{
				case GroupPos.Left:
					topRight = 1;
					bottomRight = 1;
					break;
				case GroupPos.Center:
					topLeft = 1;
					bottomLeft = 1;
					topRight = 1;
					bottomRight = 1;
					break;
				case GroupPos.Right:
					topLeft = 1;
					bottomLeft = 1;
					break;
				case GroupPos.Top:
					bottomLeft = 1;
					bottomRight = 1;
					break;
				case GroupPos.Bottom:
					topLeft = 1;
					topRight = 1;
					break;
			}

			pa.AddArc(re.X, re.Y, topLeft, topLeft, 180, 90);
			pa.AddArc(re.Width - topRight, re.Y, topRight, topRight, 270, 90);
			pa.AddArc(re.Width - bottomRight, re.Height - bottomRight, bottomRight, bottomRight, 0, 90);
			pa.AddArc(re.X, re.Height - bottomLeft, bottomLeft, bottomLeft, 90, 90);
			pa.CloseFigure();
		}

		private void DrawArc(Rectangle re, GraphicsPath pa)
		{
			// Each corner starts at m_Radius and is shrunk by the group position.
			int topLeft = m_Radius, topRight = m_Radius, bottomLeft = m_Radius, bottomRight = m_Radius;

			switch (m_Grouppos)
			{
				case GroupPos.Left:
					topRight = 1;
					bottomRight = 1;
					break;
				case GroupPos.Center:
					topLeft = 1;
					bottomLeft = 1;
					topRight = 1;
					bottomRight = 1;
					break;
				case GroupPos.Right:
					topLeft = 1;
					bottomLeft = 1;
					break;
				case GroupPos.Top:
					bottomLeft = 1;
					bottomRight = 1;
					break;
				case GroupPos.Bottom:
					topLeft = 1;
					topRight = 1;
					break;
			}

			// Four quarter arcs run clockwise from the top-left corner, and CloseFigure joins them
			// with straight edges. For Radius 6 and a rectangle 99 wide, the top-right arc starts
			// at x 93.
			pa.AddArc(re.X, re.Y, topLeft, topLeft, 180, 90);
			pa.AddArc(re.Width - topRight, re.Y, topRight, topRight, 270, 90);
			pa.AddArc(re.Width - bottomRight, re.Height - bottomRight, bottomRight, bottomRight, 0, 90);
			pa.AddArc(re.X, re.Height - bottomLeft, bottomLeft, bottomLeft, 90, 90);
			pa.CloseFigure();
		}

		/// <summary>
		/// Adds the given offsets to the working colour and clamps each channel at 255. For
		/// example, G0 239 plus 50 gives 255.
		/// </summary>
		private Color GetColor(int A, int R, int G, int B)
		{
			if (A + A0 > 255)
				A = 255;
			else
				A = A + A0;
			if (R + R0 > 255)
				R = 255;
			else
				R = R + R0;
			if (G + G0 > 255)
				G = 255;
			else
				G = G + G0;
			if (B + B0 > 255)
				B = 255;
			else
				B = B + B0;

			return Color.FromArgb(A, R, G, B);

		}

		private void UpdateLeave()
		{
			// When KeepPress and IsPressed are both true, the colours and mode are left as they
			// are.
			if (!m_KeepPress || !m_IsPressed)
			{
				m_ColorStroke = ColorBaseStroke;
				m_ShowBase = m_TempShowBase;
				m_ButtonStyleIndex = (int)ButtonMode.Normal;
				m_Mouse = false;

				if (m_FadingSpeed == 0)
				{
					R0 = m_BaseColor.R;
					G0 = m_BaseColor.G;
					B0 = m_BaseColor.B;
					A0 = m_BaseColor.A;
					Invalidate();
				}
				else
				{
					// Stopping before starting restarts the timer's countdown, so the fade back
					// begins from this call.
					m_Timer.Stop();
					m_Timer.Start();
				}
			}
		}

		private void TimerTick(object sender, EventArgs e)
		{
			if (m_ButtonStyleIndex == (int)ButtonMode.Hovered)
			{
				// The step is the full speed while the gap is larger than it, then 1. For example,
				// red 186 rising to 255 at speed 15 takes 4 full steps to 246, then 9 single
				// steps.
				if (Math.Abs(ColorOn.R - R0) > m_FadingSpeed)
					m_fR = m_FadingSpeed;
				else
					m_fR = 1;

				if (Math.Abs(ColorOn.G - G0) > m_FadingSpeed)
					m_fG = m_FadingSpeed;
				else
					m_fG = 1;

				if (Math.Abs(ColorOn.B - B0) > m_FadingSpeed)
					m_fB = m_FadingSpeed;
				else
					m_fB = 1;

				if (ColorOn.R < R0)
					R0 = R0 - m_fR;
				else if (ColorOn.R > R0)
					R0 = R0 + m_fR;

				if (ColorOn.G < G0)
					G0 = G0 - m_fG;
				else if (ColorOn.G > G0)
					G0 = G0 + m_fG;

				if (ColorOn.B < B0)
					B0 = B0 - m_fB;
				else if (ColorOn.B > B0)
					B0 = B0 + m_fB;

				// Only the red, green and blue channels fade here, so only they are compared.
				Color c = Color.FromArgb(R0, G0, B0);
				// Alpha stays at 200 from OnPaint and is not compared, so the fade ends once red,
				// green and blue match.
				if (Color.FromArgb(ColorOn.R, ColorOn.G, ColorOn.B) == c)
					m_Timer.Stop();
				else
					Invalidate();
			}

			if (m_ButtonStyleIndex == (int)ButtonMode.Normal)
			{
				// Here a gap equal to the speed still takes a full step. The alpha also fades:
				// from 200 back to 255 at speed 15, it goes 215, 230, 245, then 10 single steps.
				if (Math.Abs(ColorBase.R - R0) < m_FadingSpeed)
					m_fR = 1;
				else
					m_fR = m_FadingSpeed;
				if (Math.Abs(ColorBase.G - G0) < m_FadingSpeed)
					m_fG = 1;
				else
					m_fG = m_FadingSpeed;
				if (Math.Abs(ColorBase.B - B0) < m_FadingSpeed)
					m_fB = 1;
				else
					m_fB = m_FadingSpeed;

				if (Math.Abs(ColorBase.A - A0) < m_FadingSpeed)
					m_fA = 1;
				else
					m_fA = m_FadingSpeed;

				if (ColorBase.R < R0)
					R0 = R0 - m_fR;
				else if (ColorBase.R > R0)
					R0 = R0 + m_fR;

				if (ColorBase.G < G0)
					G0 = G0 - m_fG;
				else if (ColorBase.G > G0)
					G0 = G0 + m_fG;

				if (ColorBase.B < B0)
					B0 = B0 - m_fB;
				else if (ColorBase.B > B0)
					B0 = B0 + m_fB;

				if (ColorBase.A < A0)
					A0 = A0 - m_fA;
				else if (ColorBase.A > A0)
					A0 = A0 + m_fA;

				Color c = Color.FromArgb(A0, R0, G0, B0);
				if (ColorBase.ToArgb() == c.ToArgb())
					m_Timer.Stop();
				else
					Invalidate();

			}

			// This repaint also runs on the tick that stops the timer, so the final colour is
			// painted.
			Invalidate();
		}

		#endregion
		#endregion
	}
}
