/*
 * Grid helpers: a property-by-property comparison of two cell styles, and a capture of a grid's
 * client area into a bitmap file, copied from the screen with the GDI BitBlt function.
 */
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ControlLibrary2015.Extensions.DataGridView
{
    public static class DataGridViewExtensions
    {
        /// <summary>
        /// Passed to BitBlt as its raster-operation argument.
        /// </summary>
        internal const int SRC = 13369376;
        [DllImport("gdi32.dll", SetLastError = true, EntryPoint = "BitBlt", CharSet = CharSet.Auto, ExactSpelling = true)]
        internal static extern bool BitBlt(System.IntPtr pHdc, int iX, int iY, int iWidth, int iHeight, System.IntPtr pHdcSource, int iXSource, int iYSource, int dw);

        internal static bool Equals(this DataGridViewCellStyle cellStyle1, DataGridViewCellStyle cellStyle2)
        {
            //Mandatory param check 
            if (cellStyle1 == cellStyle2)
                return true;
            if (cellStyle1 == null || cellStyle2 == null)
                return false;
            // Each flag is true when its values match, so the result is true only if every listed
            // property and all four colours are equal. Font is compared with object.Equals; the
            // other properties are compared with ==.
            bool differentStyles
                    = cellStyle1.Alignment == cellStyle2.Alignment
                    && cellStyle1.DataSourceNullValue == cellStyle2.DataSourceNullValue
                    && object.Equals(cellStyle1.Font, cellStyle2.Font)
                    && cellStyle1.Format == cellStyle2.Format
                    && cellStyle1.FormatProvider == cellStyle2.FormatProvider
                    && cellStyle1.NullValue == cellStyle2.NullValue
                    && cellStyle1.Padding == cellStyle2.Padding
                    && cellStyle1.Tag == cellStyle2.Tag
                    && cellStyle1.WrapMode == cellStyle2.WrapMode;

            bool differentColors = cellStyle1.BackColor == cellStyle2.BackColor && cellStyle1.ForeColor == cellStyle2.ForeColor
                && cellStyle1.SelectionBackColor == cellStyle2.SelectionBackColor && cellStyle1.SelectionForeColor == cellStyle2.SelectionForeColor;

            return differentStyles && differentColors;
        }

        public static void DataGridViewToBitmap(this System.Windows.Forms.DataGridView dg, string sFilePath)
        {
            // Refreshing and selecting first makes the grid paint its current state, since the
            // copy takes whatever pixels are in its window.
            dg.Refresh();
            dg.Select();
            System.Drawing.Graphics gThis = dg.CreateGraphics();
            System.Drawing.Bitmap bmpThis = new System.Drawing.Bitmap(dg.ClientSize.Width, dg.ClientSize.Height, gThis);
            System.Drawing.Graphics gBmp = System.Drawing.Graphics.FromImage(bmpThis);
            System.IntPtr hdcsource = gBmp.GetHdc();
            System.IntPtr hdcdest = gThis.GetHdc();
            // The first handle given to BitBlt is the destination, so the client area is copied
            // from the grid's window device context (hdcdest) into the bitmap's (hdcsource).
            BitBlt(hdcsource, 0, 0, dg.ClientSize.Width, dg.ClientSize.Height, hdcdest, 0, 0, SRC);
            gThis.ReleaseHdc(hdcdest);
            gBmp.ReleaseHdc(hdcsource);
            // With an empty path the copy is made but nothing is saved.
            if (sFilePath == "")
                return;
            bmpThis.Save(sFilePath, ImageFormat.Bmp);
        }
    }
}
