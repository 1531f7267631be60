// Stand-in for DevExpress.XtraEditors (XtraUserControl, XtraMessageBox) on plain WinForms; not DevExpress code.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
    }

    /// <summary>
    /// Shows a plain WinForms message box, not a skinned DevExpress dialog.
    /// </summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption)
        {
            return MessageBox.Show(text, caption);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(text, caption, buttons);
        }
    }
}
