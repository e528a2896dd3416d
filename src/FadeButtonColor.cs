using System;
using System.Drawing;

namespace BELVOVEX.Controls
{
	/// <summary>
	/// A colour taken apart into hue, saturation and brightness (HSB), so that FadeButton can
	/// derive a border colour of another brightness from a fill colour.
	/// </summary>
	public class FadeButtonColor
	{
		#region " Attributes "
		/// <summary>
		/// Hue in degrees, 0 to 360.
		/// </summary>
		private double m_Hue;
		/// <summary>
		/// Saturation, 0 to 1.
		/// </summary>
		private double m_Saturation;
		/// <summary>
		/// Brightness, 0 to 1.
		/// </summary>
		private double m_Brightness;
		#endregion

		#region " Default "
		public FadeButtonColor(Color color)
		{
			int max = Math.Max(color.R, Math.Max(color.G, color.B));
			int min = Math.Min(color.R, Math.Min(color.G, color.B));
			double range = max - min;

			this.m_Brightness = max / 255.0;
			this.m_Saturation = (max == 0) ? 0 : range / max;

			if (range == 0)
				this.m_Hue = 0;
			else if (max == color.R)
				this.m_Hue = 60 * ((color.G - color.B) / range);
			else if (max == color.G)
				this.m_Hue = 60 * ((color.B - color.R) / range) + 120;
			else
				this.m_Hue = 60 * ((color.R - color.G) / range) + 240;

			if (this.m_Hue < 0)
				this.m_Hue += 360;
		}
		#endregion

		#region " Property "
		/// <summary>
		/// The brightness, 0 to 100.
		/// </summary>
		public int Brightness
		{
			get { return (int)(this.m_Brightness * 100); }
		}
		#endregion

		#region " Methodes "
		/// <summary>
		/// Sets the brightness, 0 to 100, keeping hue and saturation.
		/// </summary>
		public void SetBrightness(int brightness)
		{
			this.m_Brightness = brightness / 100.0;
		}

		/// <summary>
		/// The opaque colour made again from hue, saturation and brightness; the channels are
		/// truncated to whole numbers.
		/// </summary>
		public Color GetColor()
		{
			double v = this.m_Brightness * 255;
			double sector = (this.m_Hue / 60) % 6;
			double f = sector - Math.Floor(sector);
			double p = v * (1 - this.m_Saturation);
			double q = v * (1 - this.m_Saturation * f);
			double t = v * (1 - this.m_Saturation * (1 - f));

			switch ((int)sector)
			{
				case 0:
					return Color.FromArgb((int)v, (int)t, (int)p);
				case 1:
					return Color.FromArgb((int)q, (int)v, (int)p);
				case 2:
					return Color.FromArgb((int)p, (int)v, (int)t);
				case 3:
					return Color.FromArgb((int)p, (int)q, (int)v);
				case 4:
					return Color.FromArgb((int)t, (int)p, (int)v);
				default:
					return Color.FromArgb((int)v, (int)p, (int)q);
			}
		}
		#endregion
	}
}
