using System.Windows.Forms;
using System.Drawing;

namespace BELVOVEX.Controls
{
	/// <summary>
	/// Summary description for ESToolTip.
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.ToolTip))]
	public class ESToolTip : ToolTip
	{
		#region " Default "
		/// <summary>
		/// Adds nothing yet; behaves exactly like ToolTip.
		/// </summary>
		public ESToolTip()
		{
		}
		#endregion
	}
}
