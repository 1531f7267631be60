/*
 * Tests uploading and downloading through a Session that drives the disk's UI, checking both the
 * files stored under the FTP directory and what the list view and folder tree show. Each test
 * makes a fresh user and opens a Session in a using block. It creates a root folder "R" and
 * focuses it before any upload. Every test ends by checking s.Messages, either for no messages or
 * for exactly the one expected message.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

namespace NetDiskLib.Tests
{
    public class TransferTests
    {
        /// <summary>
        /// Stored files are looked up under FtpDir/user, so this must point at the directory the
        /// server writes to.
        /// </summary>
        static readonly string FtpDir = Environment.GetEnvironmentVariable("NETDISK_FTP_DIR") ?? "/tmp/netdisk-ftp";

        [Fact]
        public void UploadedFileIsOnTheServerAndListed()
        {
            string user = Session.NewUser();
            using (Session s = new Session(user))
            {
                s.MyTree.FocusedNode = s.NewFolder(null, "R");
                s.Upload("tUpFileBtnItem", Session.LocalFile(Session.LocalFolder(), "a.txt", "hello"));

                // Single() fails the test unless the user's directory holds exactly one file after
                // one upload.
                string stored = Directory.GetFiles(Path.Combine(FtpDir, user)).Single();
                Assert.EndsWith("a.txt", stored);
                Assert.Equal("hello", File.ReadAllText(stored));
                ListViewItem item = s.Items.Items.Cast<ListViewItem>().Single();
                Assert.Equal("a.txt", item.Text);
                Assert.Equal(user, item.SubItems[2].Text);
                Assert.Contains(DateTime.Now.Year.ToString(), item.SubItems[3].Text);
                Assert.Empty(s.Messages);
            }
        }

        [Fact]
        public void UploadedFolderIsRecreatedUnderTheSelectedFolder()
        {
            string user = Session.NewUser();
            string local = Path.Combine(Session.LocalFolder(), "docs");
            Session.LocalFile(local, "a.txt", "A");
            Session.LocalFile(Path.Combine(local, "sub"), "b.txt", "B");
            // Two folders named "sub" at different depths check that same-named folders stay apart
            // in the tree.
            Session.LocalFile(Path.Combine(local, "other", "sub"), "c.txt", "C");
            using (Session s = new Session(user))
            {
                TreeListNode root = s.NewFolder(null, "R");
                s.MyTree.FocusedNode = root;
                s.Upload("pUpFolderBtnItem", local);

                Assert.Equal(new[] { "docs" }, s.ListNames());
                TreeListNode docs = root.Nodes.FirstNode;
                Assert.Equal(new[] { "docs" }, Session.Names(root.Nodes));
                Assert.Equal(new[] { "other", "sub" }, Session.Names(docs.Nodes).OrderBy(n => n));
                // Picks the child of docs whose tag JDBT is "other", then focuses that child's
                // first node (its "sub" folder), whose listing should hold only c.txt.
                s.MyTree.FocusedNode = docs.Nodes.Cast<TreeListNode>().Single(n => ((NetDiskBase.EntityBase.TagEntityBase)n.Tag).JDBT == "other").Nodes.FirstNode;
                Assert.Equal(new[] { "c.txt" }, s.ListNames());
                s.MyTree.FocusedNode = docs;
                Assert.Equal(new[] { "a.txt", "other", "sub" }, s.ListNames().OrderBy(n => n));
                // Directory.GetFiles is not recursive, so all three contents must sit directly in
                // the user's directory even though the uploaded folders were nested.
                Assert.Equal(new[] { "A", "B", "C" }, Directory.GetFiles(Path.Combine(FtpDir, user)).Select(File.ReadAllText).OrderBy(t => t));
                Assert.Empty(s.Messages);
            }
        }

        [Fact]
        public void DownloadWritesFilesAndFoldersIntoTheChosenFolder()
        {
            string local = Session.LocalFolder();
            Session.LocalFile(Path.Combine(local, "docs", "sub"), "b.txt", "B");
            using (Session s = new Session(Session.NewUser()))
            {
                s.MyTree.FocusedNode = s.NewFolder(null, "R");
                s.Upload("tUpFileBtnItem", Session.LocalFile(local, "a.txt", "A"));
                s.Upload("pUpFolderBtnItem", Path.Combine(local, "docs"));

                string target = Session.LocalFolder();
                // The folder answer is queued before the click that would ask for it.
                s.Answer(Session.Choose(target));
                // This first download runs before any item is selected.
                Session.Click(s.List, "tDownLoadBtnItem");
                s.Select("docs");
                s.Select("a.txt");
                s.Answer(Session.Choose(target));
                Session.Click(s.List, "pDownLoadBtnItem");

                Assert.Equal("A", File.ReadAllText(Path.Combine(target, "a.txt")));
                Assert.Equal("B", File.ReadAllText(Path.Combine(target, "docs", "sub", "b.txt")));
                // Exactly one message, after trimming, is expected across both downloads.
                Assert.Equal(new[] { "ECSC0430020E：没有选中要下载的对象" }, s.Messages.Select(m => m.Trim()));
            }
        }
    }
}
