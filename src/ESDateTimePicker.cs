/*
 * Derives from the standard date-time picker and adds no behaviour; its constructor is empty.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BELVOVEX.Controls
{
	/// <summary>
	/// Summary description for ESDateTimePicker.
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.DateTimePicker))]
	public class ESDateTimePicker : DateTimePicker
	{
		#region " Default "
		public ESDateTimePicker()
		{
		}
		#endregion
	}
}
