/*
 * Extends the standard text box with several features: a hint text, drawn in its own colour and
 * font while the box is empty and unfocused; Ctrl+A select-all; optional select-on-enter; and a
 * URL pattern check. WndProc tracks focus from the raw WM_SETFOCUS and WM_KILLFOCUS messages in
 * m_DrawWaterText. After the base has painted, it calls DrawTextPrompt to draw the hint on top.
 * The hint property setters call Invalidate, so the next WM_PAINT redraws the hint with the new
 * values.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace BELVOVEX.Controls
{
	[ToolboxBitmap(typeof(System.Windows.Forms.TextBox))]
	public class ESTextBox : TextBox
	{
		#region " Attributes "
		/// <summary>
		/// Win32 message numbers that WndProc compares against.
		/// </summary>
		private const int WM_SETFOCUS = 7;
		private const int WM_KILLFOCUS = 8;
		private const int WM_ERASEBKGND = 14;
		private const int WM_PAINT = 15;

		private bool m_ActivateCtrlA;
		private bool m_FocusSelect;

		/// <summary>
		/// Cleared on WM_SETFOCUS and set on WM_KILLFOCUS in WndProc; the hint is drawn only while
		/// it is true.
		/// </summary>
		private bool m_DrawWaterText;
		private string m_WaterText;
		private Color m_WaterTextColor;
		private Font m_WatreTextFont;
		/// <summary>
		/// Needs http or https, at least one dotted host label and an optional path; IsMatch has no
		/// anchors, so a URL anywhere in the text matches.
		/// </summary>
		private Regex m_UrlRegex;
		#endregion

		#region " Default "
		public ESTextBox()
			: base()
		{
			//init all settings
			this.ActivateCtrlA = true;
			this.FocusSelect = false;
			this.m_DrawWaterText = true;
			this.m_WaterText = string.Empty;
			this.m_WaterTextColor = Color.Gray;
			this.m_WatreTextFont = null;
			//init reg ex : detect url
			this.m_UrlRegex = new Regex(@"http(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?");

			this.WatreTextFont = this.Font;
		}
		#endregion

		#region " MyProperty "

		public bool ValidateUrl()
		{
			return this.m_UrlRegex.IsMatch(this.Text);
		}
		/// <summary>
		/// Regex.IsMatch throws ArgumentNullException when url is null.
		/// </summary>
		public bool ValidateUrl(string url)
		{
			return m_UrlRegex.IsMatch(url);
		}
		/// <summary>
		/// <see cref="WatreTextFont"/>
		/// </summary>
		[CategoryAttribute("Water Text Setting")]
		[DescriptionAttribute("The Font to use when displaying the Water Text.")]
		public Font WatreTextFont
		{
			get
			{
				return m_WatreTextFont;
			}
			set
			{
				m_WatreTextFont = value;
				Invalidate();
			}
		}

		/// <summary>
		/// <see cref="WaterText"/>
		/// </summary>
		[CategoryAttribute("Water Text Setting")]
		[DescriptionAttribute("The water text to display when there is nothing in the Text property.")]
		public string WaterText
		{
			get
			{
				return this.m_WaterText;
			}
			set
			{
				// Trimmed before storing, so the StartsWith checks in OnEnter and OnLeave see no
				// leading spaces; a null value throws here because Trim is called on it.
				m_WaterText = value.Trim();
				Invalidate();
			}
		}

		/// <summary>
		/// <see cref="WaterTextForeColor"/>
		/// </summary>
		[CategoryAttribute("Water Text Setting")]
		[DescriptionAttribute("The ForeColor to use when displaying the Water Text.")]
		public Color WaterTextForeColor
		{
			get
			{
				return this.m_WaterTextColor;
			}
			set
			{
				this.m_WaterTextColor = value;
				Invalidate();
			}
		}

		/// <summary>
		/// <see cref="FocusSelect"/>
		/// </summary>
		[CategoryAttribute("Water Text Setting")]
		[DescriptionAttribute("Automatically select the text when control receives the focus.")]
		public bool FocusSelect
		{
			get
			{
				return this.m_FocusSelect;
			}
			set
			{
				this.m_FocusSelect = value;
			}
		}

		/// <summary>
		/// <see cref="ActivateCtrlA"/>
		/// </summary>
		[CategoryAttribute("Additional Setting")]
		[DescriptionAttribute("Select all text on pressing 'Ctrl+A'.")]
		public bool ActivateCtrlA
		{
			get
			{
				return this.m_ActivateCtrlA;
			}
			set
			{
				this.m_ActivateCtrlA = value;
			}
		}
		#endregion

		#region " Methodes "

		protected override void OnEnter(System.EventArgs e)
		{
			base.OnEnter(e);
			if (this.Text.Length > 0 && this.m_FocusSelect)
			{
				this.SelectAll();
			}
			if (this.WaterText.StartsWith("http://www.") && string.IsNullOrEmpty(this.Text))
			{
				this.Text = "http://www.";
				this.SelectionStart = this.Text.Length;
				this.Focus();
			}
		}

		protected override void OnLeave(System.EventArgs e)
		{
			base.OnLeave(e);
			if (this.WaterText.StartsWith("http://www.") && this.Text.StartsWith("http://www.") && this.Text.Length == 11)
			{
				this.Text = string.Empty;
			}
		}

		protected override void OnTextAlignChanged(System.EventArgs e)
		{
			base.OnTextAlignChanged(e);
			this.Invalidate();
		}

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			switch (m.Msg)
			{
				// Hide the hint.
				case WM_SETFOCUS:
					this.m_DrawWaterText = false;
					break;
				// Show the hint again.
				case WM_KILLFOCUS:
					this.m_DrawWaterText = true;
					break;
			}
			base.WndProc(ref m);
			// Draw the hint only when the box is empty.
			if (m.Msg == WM_PAINT && this.m_DrawWaterText)
			{
				if (this.Text.Length == 0)
				{
					DrawTextPrompt();
				}
			}
		}

		protected override void OnBackColorChanged(System.EventArgs e)
		{
			base.OnBackColorChanged(e);
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (this.m_ActivateCtrlA)
			{
				// Only the Control flag and the key are tested, so Ctrl+Shift+A also selects all.
				if (e.Control && e.KeyCode == Keys.A)
				{
					this.SelectAll();
				}
			}
		}

		protected override void OnEnabledChanged(System.EventArgs e)
		{
			base.OnEnabledChanged(e);
			if (this.Enabled)
			{
				// Any BackColor set earlier is replaced on each Enabled change.
				this.BackColor = Color.White;
			}
			else
			{
				this.BackColor = System.Drawing.SystemColors.Control;
			}
			// Draws the hint right away when the box is empty and unfocused, as WM_PAINT does.
			if (this.m_DrawWaterText && this.Text.Length == 0)
				DrawTextPrompt();
		}

		/// <summary>
		/// Draws on a Graphics from CreateGraphics, with the box's BackColor behind the text.
		/// TextAlign picks the flag, and the rectangle moves one pixel down (and one right for
		/// Left), so a 100x20 client area becomes (1,1,100,20). EndEllipsis shortens a hint wider
		/// than the box.
		/// </summary>
		protected void DrawTextPrompt()
		{
			TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding;
			Rectangle clientRectangle = this.ClientRectangle;
			switch (this.TextAlign)
			{
				case HorizontalAlignment.Left:
					flags |= TextFormatFlags.Left;
					clientRectangle.Offset(1, 1);
					break;

				case HorizontalAlignment.Center:
					flags |= TextFormatFlags.HorizontalCenter;
					clientRectangle.Offset(0, 1);
					break;

				case HorizontalAlignment.Right:
					flags |= TextFormatFlags.Right;
					clientRectangle.Offset(0, 1);
					break;
			}
			Graphics graphics = this.CreateGraphics();
			TextRenderer.DrawText(graphics, this.m_WaterText, this.m_WatreTextFont, clientRectangle, this.m_WaterTextColor, this.BackColor, flags);
			graphics.Dispose();
		}

		/// <summary>
		/// Places the caret after the last character with nothing selected; for "abc" this calls
		/// Select(3, 0).
		/// </summary>
		public void CallingSelect()
		{
			this.Select(this.Text.Length, 0);
		}
		#endregion
	}
}
