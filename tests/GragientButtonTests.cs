using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace BELVOVEX.Controls.Tests
{
	public class GragientButtonTests
	{
		/// <summary>
		/// Whether every channel of the colour lies between those of the two ends of a gradient.
		/// </summary>
		private static bool Between(Color color, Color from, Color to)
		{
			// Accepts a channel within half the span around the midpoint, plus 2. For example, R
			// from 244 to 217 gives midpoint 230 and half span 13, so 215 to 245 passes.
			return Math.Abs(color.R - (from.R + to.R) / 2) <= Math.Abs(from.R - to.R) / 2 + 2
				&& Math.Abs(color.G - (from.G + to.G) / 2) <= Math.Abs(from.G - to.G) / 2 + 2
				&& Math.Abs(color.B - (from.B + to.B) / 2) <= Math.Abs(from.B - to.B) / 2 + 2;
		}

		/// <summary>
		/// Paints the button and checks its upper face, lower face and top border.
		/// </summary>
		private static void AssertFace(GragientButton button, Color upFrom, Color upTo, Color downFrom, Color downTo, Color border)
		{
			Bitmap face = Ui.Paint(button);
			// On a 30-high button, y 6 lies in the upper half and y 24 in the lower half. x 20
			// keeps clear of the side borders.
			Assert.True(Between(face.GetPixel(20, 6), upFrom, upTo), "upper " + face.GetPixel(20, 6));
			Assert.True(Between(face.GetPixel(20, 24), downFrom, downTo), "lower " + face.GetPixel(20, 24));
			// ToArgb compares only the values. Color equality would also compare names, so
			// Color.Equals cannot be used here.
			Assert.Equal(border.ToArgb(), face.GetPixel(50, 0).ToArgb());
		}

		[Fact]
		public void PaintsTheFaceOfEachState()
		{
			GragientButton button = new GragientButton();
			button.SetBounds(0, 0, 100, 30);
			Color blue = Color.FromArgb(171, 204, 251);

			// With the TextBox ahead of the button, the first face checked is the unfocused normal
			// one.
			using (Form form = Ui.Show(new TextBox(), button))
			{
				AssertFace(button, Color.FromArgb(244, 248, 254), Color.FromArgb(217, 232, 253), Color.FromArgb(190, 215, 252), Color.FromArgb(210, 228, 253), blue);
				// Mouse down gives the pressed face. A following mouse enter replaces it with the
				// hovered face.
				Ui.Call(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 50, 15, 0));
				AssertFace(button, Color.FromArgb(248, 230, 157), Color.FromArgb(255, 151, 43), Color.FromArgb(255, 141, 22), Color.FromArgb(255, 164, 64), blue);
				Ui.Call(button, "OnMouseEnter", EventArgs.Empty);
				AssertFace(button, Color.FromArgb(251, 221, 141), Color.FromArgb(252, 206, 80), Color.FromArgb(248, 182, 2), Color.FromArgb(250, 211, 105), blue);
				// Disabling also greys the border. Enabling again brings back the normal face and
				// the blue border.
				button.Enabled = false;
				AssertFace(button, Color.FromArgb(246, 246, 246), Color.FromArgb(230, 230, 230), Color.FromArgb(209, 209, 209), Color.FromArgb(223, 223, 223), Color.FromArgb(142, 142, 142));
				button.Enabled = true;
				AssertFace(button, Color.FromArgb(244, 248, 254), Color.FromArgb(217, 232, 253), Color.FromArgb(190, 215, 252), Color.FromArgb(210, 228, 253), blue);
			}
		}

		[Fact]
		public void MouseAndKeysSetAndRestoreTheStyle()
		{
			GragientButton button = new GragientButton();
			int enters = 0;
			int hovers = 0;
			int focusEnters = 0;
			int focusLeaves = 0;
			button.MouseEnter += delegate { enters++; };
			button.MouseHover += delegate { hovers++; };
			button.Enter += delegate { focusEnters++; };
			button.Leave += delegate { focusLeaves++; };
			TextBox textBox = new TextBox();

			using (Form form = Ui.Show(textBox, button))
			{
				// Taking focus sets Focused, and losing it sets Normal. Each raises Enter or Leave
				// exactly once.
				button.Focus();
				Application.DoEvents();
				Assert.Equal((int)GragientButton.ButtonStyles.Focused, Ui.Get<int>(button, "m_ButtonStyleIndex"));
				textBox.Focus();
				Application.DoEvents();
				Assert.Equal((int)GragientButton.ButtonStyles.Normal, Ui.Get<int>(button, "m_ButtonStyleIndex"));
				Assert.Equal(1, focusEnters);
				Assert.Equal(1, focusLeaves);

				Ui.Call(button, "OnMouseEnter", EventArgs.Empty);
				Assert.Equal((int)GragientButton.ButtonStyles.Hovered, Ui.Get<int>(button, "m_ButtonStyleIndex"));
				Ui.Call(button, "OnMouseLeave", EventArgs.Empty);
				Assert.Equal((int)GragientButton.ButtonStyles.Normal, Ui.Get<int>(button, "m_ButtonStyleIndex"));
				Assert.Equal(1, enters);
				// Calling OnMouseEnter directly raises MouseEnter but never MouseHover.
				Assert.Equal(0, hovers);

				// Only Space presses the button. Any key up then returns it to Focused, even a key
				// other than Space.
				Ui.Call(button, "OnKeyDown", new KeyEventArgs(Keys.A));
				Assert.Equal((int)GragientButton.ButtonStyles.Normal, Ui.Get<int>(button, "m_ButtonStyleIndex"));
				Ui.Call(button, "OnKeyDown", new KeyEventArgs(Keys.Space));
				Assert.Equal((int)GragientButton.ButtonStyles.Pressed, Ui.Get<int>(button, "m_ButtonStyleIndex"));
				Ui.Call(button, "OnKeyUp", new KeyEventArgs(Keys.A));
				Assert.Equal((int)GragientButton.ButtonStyles.Focused, Ui.Get<int>(button, "m_ButtonStyleIndex"));

				// After a click the style to restore on leave is Focused.
				Ui.Call(button, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
				Ui.Call(button, "OnMouseEnter", EventArgs.Empty);
				Ui.Call(button, "OnMouseLeave", EventArgs.Empty);
				Assert.Equal((int)GragientButton.ButtonStyles.Focused, Ui.Get<int>(button, "m_ButtonStyleIndex"));
			}
		}
	}
}
