using System.Windows.Forms;
using System.Drawing;

namespace BELVOVEX.Controls
{
	/// <summary>
	/// Summary description for ESComboBox.
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.ComboBox))]
	public class ESComboBox : ComboBox
	{
		#region " Attributes "
		public Panel m_cotrolToSroll;
		#endregion

		#region " Default "
		public ESComboBox() : base()
		{
			// Wheel events are handled here so they scroll the assigned panel.
			this.MouseWheel += new MouseEventHandler(this.OnMouseWheel);
		}
		#endregion

		#region " Property "
		/// <summary>
		/// Gets or sets the control to scroll when a combobox is in a scrolling scrollable container (Mouse wheel)
		/// </summary>
		public Panel ControlToScroll
		{
			get
			{
				return m_cotrolToSroll;
			}
			set
			{
				m_cotrolToSroll = value;
			}
		}
		#endregion

		#region " Methodes "

		/// <summary>
		/// Scrolls the control in a scrollablecontainer and prevents mouse wheeling
		/// </summary>
		private void OnMouseWheel(object sender, MouseEventArgs e)
		{
			// With no panel assigned, the wheel falls through to the normal combo box behaviour.
			if (this.m_cotrolToSroll != null)
			{
				// Skip scrolling up when the offset is already 0, and scrolling down once the
				// offset reaches the panel height.
				if (this.m_cotrolToSroll.AutoScrollOffset.Y != 0 ||
					e.Delta <= 0)
					if (this.m_cotrolToSroll.AutoScrollOffset.Y < this.m_cotrolToSroll.Height ||
						e.Delta >= 0)
					{
						// Delta is positive for wheel up, so subtracting it moves the offset up;
						// one notch of 120 moves it 120 pixels.
						// AutoScrollPosition reads negative and is set positive, so X is negated to keep it.
						this.m_cotrolToSroll.AutoScrollPosition = new Point(-this.m_cotrolToSroll.AutoScrollPosition.X,
						this.m_cotrolToSroll.AutoScrollOffset.Y - e.Delta);
						// AutoScrollOffset serves as the tracked position, so it is moved by the
						// same delta.
						this.m_cotrolToSroll.AutoScrollOffset = new Point(this.m_cotrolToSroll.AutoScrollOffset.X,
						this.m_cotrolToSroll.AutoScrollOffset.Y - e.Delta);
						this.m_cotrolToSroll.Update();
					}
				// Marks the wheel as handled, so the combo box does not also change its selection.
				HandledMouseEventArgs handled = e as HandledMouseEventArgs;
				if (handled != null)
					handled.Handled = true;

			}
		}
		#endregion
	}
}
