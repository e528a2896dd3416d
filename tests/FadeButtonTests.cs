using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace BELVOVEX.Controls.Tests
{
	public class FadeButtonTests
	{
		[Fact]
		public void ColoursDeriveTheirStrokesAndPaintTheFace()
		{
			FadeButton button = new FadeButton();
			button.SetBounds(0, 0, 100, 30);

			button.ColorBase = button.ColorBase;
			button.ColorOn = button.ColorOn;
			button.ColorDisabled = button.ColorDisabled;
			Assert.Equal(Color.FromArgb(100, 59, 66, 76), button.ColorBaseStroke);
			Assert.Equal(Color.FromArgb(100, 76, 63, 26), button.ColorOnStroke);
			Assert.Equal(Color.FromArgb(100, 76, 76, 76), button.ColorDisabledStroke);

			// A dark colour (brightness under 50) gets a stroke of brightness 60 instead of 30.
			button.ColorPress = Color.FromArgb(0, 0, 100);
			Assert.Equal(Color.FromArgb(100, 0, 0, 153), button.ColorPressStroke);

			button.ColorPress = Color.FromArgb(255, 127, 0);
			using (Form form = Ui.Show(button))
			{
				Color face = Ui.Paint(button).GetPixel(50, 14);
				Assert.True(face.B > face.R);

				Ui.Call(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 50, 15, 0));
				face = Ui.Paint(button).GetPixel(50, 14);
				Assert.True(face.R > face.B);

				// A radius of 1 still paints, and keeps its value.
				button.Radius = 1;
				Ui.Paint(button);
				Assert.Equal(1, button.Radius);

				// ShowBase No survives a hover that paints twice and the leave after it.
				button.ShowBase = FadeButton.EShowBase.No;
				Ui.Call(button, "OnMouseEnter", EventArgs.Empty);
				Ui.Paint(button);
				Ui.Paint(button);
				Ui.Call(button, "OnMouseLeave", EventArgs.Empty);
				Ui.Paint(button);
				Assert.Equal(FadeButton.EShowBase.No, button.ShowBase);
			}

			button.ColorBase = Color.FromArgb(0, 186, 209, 239);
			Assert.Equal(0, button.ColorBaseStroke.A);
			button.ColorOn = Color.FromArgb(255, 213, 89);
			Assert.Equal(Color.FromArgb(0, 76, 63, 26), button.ColorOnStroke);
		}

		[Fact]
		public void FadeStepsAndRefusedSettings()
		{
			FadeButton button = new FadeButton();
			button.FadingSpeed = -1;
			button.Radius = 0;
			Assert.Equal(15, button.FadingSpeed);
			Assert.Equal(6, button.Radius);

			using (Form form = Ui.Show(new TextBox(), button))
			{
				// Hovered: 186 towards ColorOn's 255 by 15 while the gap is wider, then by 1.
				Ui.Call(button, "OnMouseEnter", EventArgs.Empty);
				List<int> steps = new List<int>();
				for (int i = 0; i < 14; i++)
				{
					Ui.Call(button, "TimerTick", button, EventArgs.Empty);
					steps.Add(Ui.Get<int>(button, "R0"));
				}
				Assert.Equal(new[] { 201, 216, 231, 246, 247, 248, 249, 250, 251, 252, 253, 254, 255, 255 }, steps);

				// Normal again on leave: back towards ColorBase's 186 in the same steps.
				Ui.Call(button, "OnMouseLeave", EventArgs.Empty);
				steps.Clear();
				for (int i = 0; i < 6; i++)
				{
					Ui.Call(button, "TimerTick", button, EventArgs.Empty);
					steps.Add(Ui.Get<int>(button, "R0"));
				}
				Assert.Equal(new[] { 240, 225, 210, 195, 194, 193 }, steps);
			}
		}
	}
}
