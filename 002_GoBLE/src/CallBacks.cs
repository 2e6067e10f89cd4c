using System.Windows.Forms;
using LibBLE;

namespace GoBLE
{
    /// <summary>
    /// Delegates FrmMain invokes to reach the UI thread from another thread.
    /// </summary>
    public delegate void UpdateGrid_CallBack(DataGridView mGrid, BLEInfo mBLEInfo);

    public delegate void ClearGrid_CallBack(DataGridView mGrid);

    public delegate void UpdateText_CallBack(Control Obj, string mData);
}
