using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace BELVOVEX.Controls.Tests
{
	public class ESTextBoxTests
	{
		/// <summary>
		/// Counts the pixels of the box on the screen that are drawn in the water text's red.
		/// </summary>
		private static int RedPixels(Control box)
		{
			// CopyFromScreen reads what is really on the screen, so the box must be shown and
			// uncovered.
			using (Bitmap screen = new Bitmap(box.Width, box.Height))
			{
				using (Graphics graphics = Graphics.FromImage(screen))
					graphics.CopyFromScreen(box.PointToScreen(Point.Empty), Point.Empty, screen.Size);
				int red = 0;
				for (int x = 0; x < screen.Width; x++)
					for (int y = 0; y < screen.Height; y++)
					{
						Color pixel = screen.GetPixel(x, y);
						// The loose thresholds still count anti-aliased edges of the red water
						// text.
						if (pixel.R > 200 && pixel.G < 100)
							red++;
					}
				return red;
			}
		}

		[Fact]
		public void WaterTextUrlPrefixSelectionAndKeyDownWorkOnAForm()
		{
			ESTextBox other = new ESTextBox();
			other.SetBounds(10, 10, 150, 20);
			ESTextBox box = new ESTextBox();
			box.SetBounds(10, 40, 150, 20);
			box.WaterText = "http://www.example.org";
			box.WaterTextForeColor = Color.Red;
			int keyDowns = 0;
			box.KeyDown += delegate { keyDowns++; };

			using (Form form = Ui.Show(other, box))
			{
				Assert.True(RedPixels(box) > 0);

				box.Focus();
				Application.DoEvents();
				Assert.Equal("http://www.", box.Text);
				Assert.Equal(11, box.SelectionStart);
				Assert.Equal(0, RedPixels(box));

				// With FocusSelect set, focusing selects the whole text: 5 characters for "typed".
				// Leaving a box that holds only the prefix empties it.
				other.Text = "typed";
				other.FocusSelect = true;
				other.Focus();
				Application.DoEvents();
				Assert.Equal(string.Empty, box.Text);
				Assert.Equal(5, other.SelectionLength);

				box.Text = "http://www.example.org";
				// Ctrl+A selects all the text, and the KeyDown event is still raised once.
				Ui.Call(box, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.A));
				Assert.Equal(box.Text.Length, box.SelectionLength);
				Assert.Equal(1, keyDowns);
				box.ActivateCtrlA = false;
				// With ActivateCtrlA off, the caret stays at the end and Ctrl+A selects nothing.
				box.CallingSelect();
				Ui.Call(box, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.A));
				Assert.Equal(0, box.SelectionLength);
				Assert.Equal(box.Text.Length, box.SelectionStart);

				// Without an argument, ValidateUrl checks the box's own text.
				Assert.True(box.ValidateUrl());
				Assert.True(box.ValidateUrl("https://example.org/a?b=1"));
				Assert.False(box.ValidateUrl("example.org"));

				// Re-enabling sets the colour to white, not to the colour the box had before.
				box.Enabled = false;
				Assert.Equal(SystemColors.Control, box.BackColor);
				box.Enabled = true;
				Assert.Equal(Color.White, box.BackColor);
			}
		}
	}
}
