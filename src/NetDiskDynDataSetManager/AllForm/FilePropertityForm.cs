/*
 * Read-only properties window for a tag: it shows the name and, for a file, also size, uploader
 * and upload date read from the owner's NetDiskSource.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using NetDiskBase.EntityBase;
using NetDiskBase.NetDiskEntityType;

namespace NetDiskDynDataSetManager.AllForm
{
    /// <summary>
    /// 文件夹或文件的属性（只读）
    /// </summary>
    public class FilePropertityForm : Form
    {
        public FilePropertityForm(TagEntityBase tag, string loginUser, ListViewItem item)
        {
            Text = "属性 - " + tag.JDBT;
            ClientSize = new Size(300, 120);
            StartPosition = FormStartPosition.CenterParent;
            string text = "名称：" + tag.JDBT;
            // tag.YHM selects the data of the node's owner, so a file shared by another user shows
            // that user's file record.
            ArrayList files = DynamicDataSetManager.GetInstance(tag.YHM, loginUser).GetEntity("WJ_ID = " + tag.WJ_ID, new FileEntity());
            if (tag.WJ_ID != 0 && files.Count > 0)
            {
                FileEntityBase file = (FileEntityBase)files[0];
                text += "\n大小：" + file.WJDX + " 字节\n上传者：" + file.SCZ + "\n上传日期：" + file.SCRQ;
            }
            Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, Padding = new Padding(12) });
        }
    }
}
