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
            this.DoubleBuffered = true;
        }
        #endregion

        #region " Methodes "
        /// <summary>
        /// Empty override: the base method is not called, so AfterCollapse is never raised.
        /// </summary>
        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// Empty override: the base method is not called, so BeforeCollapse handlers never run.
        /// </summary>
        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
        }
        #endregion
    }
}
