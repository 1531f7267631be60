/*
 * Lets the owner choose which users of the same space share one folder: the constructor reads
 * current recipients and candidates from the server, and Save, run by the OK button, rewrites the
 * share records and updates the node's image through a callback.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DataCommunications;
using DevExpress.XtraTreeList.Nodes;
using NetDiskBase.EntityBase;

namespace NetDiskDynDataSetManager.AllForm
{
    /// <summary>
    /// 设置共享：同一空间（KJID）的其他用户，勾选的用户共享该文件夹
    /// </summary>
    public class SetShareForm : Form
    {
        private readonly CheckedListBox users = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, DisplayMember = "YHMQC" };
        private readonly TagEntityBase tag;
        private readonly string kjid;
        private readonly string loginUser;
        /// <summary>
        /// Sets image 1 on the tree node or list item when shared and 0 when not; the public
        /// constructors decide which of the two.
        /// </summary>
        private readonly Action<int> setImage;

        public SetShareForm(TreeListNode node, string kjid, string loginUser)
            : this((TagEntityBase)node.Tag, kjid, loginUser, delegate(int index) { node.StateImageIndex = index; })
        {
        }

        public SetShareForm(ListViewItem item, string kjid, string loginUser)
            : this((TagEntityBase)item.Tag, kjid, loginUser, delegate(int index) { item.ImageIndex = index; })
        {
        }

        private SetShareForm(TagEntityBase tag, string kjid, string loginUser, Action<int> setImage)
        {
            this.tag = tag;
            this.kjid = kjid;
            this.loginUser = loginUser;
            this.setImage = setImage;
            Text = "设置共享 - " + tag.JDBT;
            ClientSize = new Size(260, 240);
            StartPosition = FormStartPosition.CenterParent;
            Button ok = new Button { Text = "确定", Dock = DockStyle.Bottom };
            // Only the OK button saves; closing the window any other way leaves the share records
            // as they were.
            ok.Click += delegate { Save(); DialogResult = DialogResult.OK; Close(); };
            Controls.Add(users);
            Controls.Add(ok);
            AcceptButton = ok;

            DataCommunication data = DataCommunication.GetInstance();
            List<string> shared = new List<string>();
            // Recipients already recorded for this folder with loginUser as sharer; each is
            // checked in the list below.
            foreach (DataRow row in data.Query("SELECT GXYHM FROM GXJL WHERE YHM = @p0 AND JD_ID = @p1", loginUser, tag.JD_ID).Rows)
                shared.Add((string)row[0]);
            // Candidates are the users whose KJID equals kjid, less the login user, e.g. with kjid
            // "3" every other user of space 3.
            foreach (DataRow row in data.Query("SELECT YHM, YHMQC FROM YHXX WHERE KJID = @p0 AND YHM <> @p1 ORDER BY YHM", kjid, loginUser).Rows)
            {
                UserEntityBase user = new UserEntityBase { YHM = (string)row[0], YHMQC = (string)row[1] };
                users.Items.Add(user, shared.Contains(user.YHM));
            }
        }

        /// <summary>
        /// 保存共享记录，并设置节点的共享状态和图标
        /// </summary>
        private void Save()
        {
            DataCommunication data = DataCommunication.GetInstance();
            // Deleting first makes the checked set replace the old one, e.g. recipients A and B
            // with only B and C checked end as B and C.
            data.Execute("DELETE FROM GXJL WHERE YHM = @p0 AND JD_ID = @p1", loginUser, tag.JD_ID);
            foreach (UserEntityBase user in users.CheckedItems)
                data.Execute("INSERT INTO GXJL (YHM, ML_ID, XT_ID, JD_ID, GXYHM, KJID) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                    loginUser, tag.ML_ID, tag.XT_ID, tag.JD_ID, user.YHM, kjid);
            // Set from the checked count, so unchecking everyone clears both the flag and the
            // image.
            tag.IsSharedNode = users.CheckedItems.Count > 0;
            setImage(tag.IsSharedNode ? 1 : 0);
        }
    }
}
