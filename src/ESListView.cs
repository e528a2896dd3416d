/*
 * A list view that turns on double buffering when constructed, so its redraws go through an
 * off-screen buffer.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BELVOVEX.Controls
{
    [ToolboxBitmap(typeof(System.Windows.Forms.ListView))]
    public class ESListView : System.Windows.Forms.ListView
    {
        public ESListView()
        {
            try
            {
                DoubleBuffered = true;
            }
            catch
            {
                // Releases the half-built control before rethrowing.
                Dispose();
                throw;
            }
        }
    }
}
