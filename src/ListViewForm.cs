/*
 * A 620 by 420 form that a user close only hides; closes for other reasons, such as application
 * exit, go ahead.
 */
using System.Windows.Forms;

namespace NetDiskLib
{
    /// <summary>
    /// 显示网络硬盘文件列表的窗体，关闭时只隐藏，以便再次打开
    /// </summary>
    public class ListViewForm : Form
    {
        public ListViewForm()
        {
            Text = "网络硬盘";
            Size = new System.Drawing.Size(620, 420);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling keeps the form and its controls from being disposed.
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
