using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace BELVOVEX.Controls
{
    [ToolboxBitmap(typeof(System.Windows.Forms.ListView))]
    public partial class ListViewSortable : System.Windows.Forms.ListView
    {
        /// <summary>
        /// Win32 list view message that highlights a column by index.
        /// </summary>
        private const uint LVM_SETSELECTEDCOLUMN = 0x108C;

        /// <summary>
        /// Win32 messages and flags that read and write the sort arrow of a header item.
        /// </summary>
        private const uint LVM_GETHEADER = 0x101F;
        private const uint HDM_GETITEM = 0x120B;
        private const uint HDM_SETITEM = 0x120C;
        private const uint HDI_FORMAT = 0x0004;
        private const int HDF_SORTDOWN = 0x0200;
        private const int HDF_SORTUP = 0x0400;

        /// <summary>
        /// Win32 header item; only mask and fmt are used here.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct HDITEM
        {
            public uint mask;
            public int cxy;
            public IntPtr pszText;
            public IntPtr hbm;
            public int cchTextMax;
            public int fmt;
            public IntPtr lParam;
            public int iImage;
            public int iOrder;
            public uint type;
            public IntPtr pvFilter;
            public uint state;
        }

        [DllImport("user32.dll")]
        private static extern int SendMessage(int hWnd, uint msg, uint wParam, int lParam);

        [DllImport("user32.dll")]
        private static extern int SendMessage(int hWnd, uint msg, uint wParam, ref HDITEM lParam);

        /// <summary>
        /// Control hidden whenever the list is scrolled with the mouse wheel; may be null.
        /// </summary>
        private UserControl m_Control;

        protected int m_SelectedColumn;
        protected bool m_SortAscending;

        public ListViewSortable()
        {
            try
            {
                // Override the doublebuffer flag to get smooth flicker-free drawing.
                this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

                // -1 means no column is selected yet, so the first click on any column counts as a
                // new column.
                m_SelectedColumn = -1;
                m_SortAscending = true;

                // Intercept various UI changes that need special handling
                this.MouseWheel += new MouseEventHandler(this.OnMouseWheel);
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public int SelectedColumn
        {
            get { return m_SelectedColumn; }
            set
            {
                // Highlight the newly selected column. Reading Handle creates the window if it
                // does not exist yet. Passing -1 becomes 0xFFFFFFFF as uint.
                SendMessage((int)this.Handle, LVM_SETSELECTEDCOLUMN, (uint)value, 0);

                m_SelectedColumn = value;
                // The arrow is redrawn with the current direction, so set SortAscending first when
                // both change.
                this.SetSortArrow(value, m_SortAscending);
            }
        }

        public bool SortAscending
        {
            get { return m_SortAscending; }
            set
            {
                m_SortAscending = value;
                // Redraws the arrow on the current column, which may still be -1.
                this.SetSortArrow(m_SelectedColumn, value);
            }
        }

        public UserControl Control
        {
            get { return m_Control; }
            set { m_Control = value; }
        }

        // Override the OnColumnClick handler to toggle the sortascending flag
        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            // Clicking the same column again flips the direction; clicking another column starts
            // ascending.
            if (e.Column == m_SelectedColumn)
            {
                // Inverts the current direction.
                this.SortAscending = !m_SortAscending;
            }
            else
            {
                // Set the default for a anew column as ascending
                m_SortAscending = true;
                // Sets the highlight and arrow using the ascending flag assigned just above.
                this.SelectedColumn = e.Column;
            }

            // The column header and sort order will have been set
            // by this point, so we don't need to do anything special
            // beyond let the base class fire the ColumnClick event.
            base.OnColumnClick(e);
        }

        /// <summary>
        /// Shows the sort arrow on the header of the given column, up when ascending, and clears
        /// it on every other column; a column of -1 clears every arrow.
        /// </summary>
        private void SetSortArrow(int column, bool ascending)
        {
            int hHeader = SendMessage((int)this.Handle, LVM_GETHEADER, 0, 0);

            for (int i = 0; i < this.Columns.Count; i++)
            {
                HDITEM item = new HDITEM();
                item.mask = HDI_FORMAT;
                SendMessage(hHeader, HDM_GETITEM, (uint)i, ref item);

                item.fmt &= ~(HDF_SORTUP | HDF_SORTDOWN);
                if (i == column)
                    item.fmt |= ascending ? HDF_SORTUP : HDF_SORTDOWN;

                SendMessage(hHeader, HDM_SETITEM, (uint)i, ref item);
            }
        }

        /// <summary>
        /// Hide the attached control when the list is scrolled with the mouse wheel.
        /// </summary>
        private void OnMouseWheel(Object sender, MouseEventArgs e)
        {
            if (m_Control != null) m_Control.Visible = false;
        }
    } // End ListViewSortable
}
