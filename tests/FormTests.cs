/*
 * Drives two forms behind list and tree actions: sharing a folder from the list's SetShareForm and
 * removing the share from the tree's dialog, counted through GXJL rows, plus the
 * FilePropertityForm shown for an uploaded file.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DataCommunications;
using DevExpress.XtraTreeList.Nodes;
using NetDiskDynDataSetManager.AllForm;
using Xunit;

namespace NetDiskLib.Tests
{
    public class FormTests
    {
        static long Shares(string owner)
        {
            // COUNT(*) comes back as a long, hence the cast.
            return (long)DataCommunication.GetInstance().Query("SELECT COUNT(*) FROM GXJL WHERE YHM = @p0", owner).Rows[0][0];
        }

        [Fact]
        public void ShareThroughListAndUnshareThroughTreeButNeverAFile()
        {
            string space = Guid.NewGuid().ToString("N");
            string owner = Session.NewUser(space), other = Session.NewUser(space);
            using (Session s = new Session(owner))
            {
                TreeListNode root = s.NewFolder(null, "R");
                TreeListNode folder = s.NewFolder(root, "F");
                s.MyTree.FocusedNode = root;
                // The upload's file dialog is answered with a new temp file holding "A".
                s.Upload("tUpFileBtnItem", Session.LocalFile(Session.LocalFolder(), "a.txt", "A"));

                ListViewItem item = s.Select("F");
                Session.Click(s.List, "pSetShareBtnItem");
                // The share form is still open after Click returns, so it is found in
                // Application.OpenForms and driven directly, not through a queued answer.
                SetShareForm form = Application.OpenForms.OfType<SetShareForm>().Single();
                CheckedListBox users = form.Controls.OfType<CheckedListBox>().Single();
                // Only the other user of the shared space is offered, not the owner, and nothing
                // is ticked yet.
                Assert.Equal(new[] { other + "全称" }, users.Items.Cast<NetDiskBase.EntityBase.UserEntityBase>().Select(u => u.YHMQC));
                Assert.Empty(users.CheckedItems);
                users.SetItemChecked(0, true);
                ((Button)form.AcceptButton).PerformClick();
                Assert.Equal(1, item.ImageIndex);
                Assert.Equal(1, Shares(owner));

                s.MyTree.FocusedNode = folder;
                // The tree's share dialog is answered from the queue; it opens with the earlier
                // share ticked, and unticking it removes the share.
                s.Answer(dialog =>
                {
                    CheckedListBox list = dialog.Controls.OfType<CheckedListBox>().Single();
                    Assert.True(list.GetItemChecked(0));
                    list.SetItemChecked(0, false);
                    ((Button)dialog.AcceptButton).PerformClick();
                });
                Session.Click(s.Tree, "SetShareBtnItem");
                Assert.Equal(0, folder.StateImageIndex);
                Assert.Equal(0, Shares(owner));

                s.MyTree.FocusedNode = root;
                s.Select("a.txt");
                Session.Click(s.List, "pSetShareBtnItem");
                // Sharing a file is refused with an error box; Trim drops any line ending its text
                // carries.
                Assert.Equal(new[] { "ECSC0430016E：只能共享文件夹" }, s.Messages.Select(m => m.Trim()));
            }
        }

        [Fact]
        public void PropertiesOfAFileShowNameSizeUploaderAndDate()
        {
            string user = Session.NewUser();
            using (Session s = new Session(user))
            {
                s.MyTree.FocusedNode = s.NewFolder(null, "R");
                s.Upload("tUpFileBtnItem", Session.LocalFile(Session.LocalFolder(), "a.txt", "hello"));
                s.Select("a.txt");
                Session.Click(s.List, "pPropertityBtnItem");

                FilePropertityForm form = Application.OpenForms.OfType<FilePropertityForm>().Single();
                string text = form.Controls.OfType<Label>().Single().Text;
                // Disposed before the asserts, so a failing check does not leave it among the open
                // forms that later tests search.
                form.Dispose();
                // "hello" is 5 bytes. "上传日期：" is five characters, so the first 13 characters of
                // the date line are compared with the first 8 of DateTime.Now.ToString().
                Assert.Equal(new[] { "名称：a.txt", "大小：5 字节", "上传者：" + user, "上传日期：" + DateTime.Now.ToString().Substring(0, 8) },
                    text.Split('\n').Select(l => l.StartsWith("上传日期") ? l.Substring(0, 13) : l));
            }
        }
    }
}
