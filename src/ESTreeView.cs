/*
 * Derives from the standard tree view and turns on double buffering; both collapse overrides only
 * call the base method, so collapse events fire unchanged.
 */
using System.Windows.Forms;
using System.Drawing;

namespace BELVOVEX.Controls
{
    [System.Drawing.ToolboxBitmap(typeof(TreeView))]
    public class ESTreeView : TreeView
    {
        #region " Default "
        public ESTreeView()
            : base()
        {
            // Painting goes through an off-screen buffer first.
            this.DoubleBuffered = true;
        }
        #endregion

        #region " Methodes "
        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
        }

        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCollapse(e);
        }
        #endregion
    }
}
