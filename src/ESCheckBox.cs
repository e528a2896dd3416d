using System.Drawing;
using System.Windows.Forms;

namespace BELVOVEX.Controls
{
	/// <summary>
	/// Summary description for ESCheckBox.
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.CheckBox))]
	public class ESCheckBox : CheckBox
	{
		#region " Default "
		/// <summary>
		/// Adds nothing yet; behaves exactly like CheckBox.
		/// </summary>
		public ESCheckBox()
		{
		}
		#endregion
	}
}
