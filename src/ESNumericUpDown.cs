/*
 * An unchanged numeric up-down box that borrows the standard control's toolbox icon.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BELVOVEX.Controls
{
	[ToolboxBitmap(typeof(System.Windows.Forms.NumericUpDown))]
	public class ESNumericUpDown : System.Windows.Forms.NumericUpDown
	{
		public ESNumericUpDown()
		{
		}
	}
}
