using System.Drawing;
using System.Windows.Forms;

namespace BELVOVEX.Controls
{
	/// <summary>
	/// Custom Button with flat appearence.
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.Button))]
	public class ESButton : Button
	{
		/// <summary>
		/// Only stored here; nothing in this class reads it when painting.
		/// </summary>
		private bool m_Chaked;
		private bool m_MouseEntred;

		#region " Default "
		public ESButton()
		{
			//needed for performance
			this.DoubleBuffered = true;
			this.m_Chaked = false;

			// Paints everything in WM_PAINT into an off-screen buffer, so the flat button does not
			// flicker.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}
		#endregion

		#region " Property "

		/// <summary>
		/// Whether the button is cheaked or not.
		/// </summary>
		public bool Chaked
		{
			get
			{
				return m_Chaked;
			}
			set
			{
				m_Chaked = value;
			}
		}

		public bool MouseEntred
		{
			get { return m_MouseEntred; }
			set { m_MouseEntred = value; }
		}
		#endregion
	}
}
