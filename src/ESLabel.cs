using System.Drawing;
using System.Windows.Forms;

namespace BELVOVEX.Controls
{
	/// <summary>
	/// Summary description for ESLabel.
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.Label))]
	public class ESLabel : Label
	{
		#region " Default "
		/// <summary>
		/// Adds nothing yet; behaves exactly like Label.
		/// </summary>
		public ESLabel()
		{
		}
		#endregion

	}
}
