/*
 * Checks what a user sees on start: demo gets its sample folder and sharer and a list form once a
 * folder is focused, while an unknown name gets empty trees, no list and a hidden refresh item,
 * with no message box either way.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Xunit;

namespace NetDiskLib.Tests
{
    public class StartTests
    {
        [Fact]
        public void SampleUserSeesRootFoldersAndSharersAndAFolderOpensTheList()
        {
            using (Session s = new Session("demo"))
            {
                Assert.Equal(new[] { "我的资源" }, Session.Names(s.MyTree.Nodes));
                Assert.Equal(new[] { "来宾用户" }, Session.Names(s.ShareTree.Nodes));

                // Focusing the first root folder opens the single MDI child, a visible
                // ListViewForm listing that folder's content.
                s.MyTree.FocusedNode = s.MyTree.Nodes.FirstNode;
                Form listForm = s.Main.MdiChildren.Single();
                Assert.IsType<ListViewForm>(listForm);
                Assert.True(listForm.Visible);
                Assert.Equal(new[] { "文档" }, s.ListNames());
                Assert.Empty(s.Messages);
            }
        }

        [Fact]
        public void UnknownUserGetsEmptyTreesAndNoMenus()
        {
            using (Session s = new Session("nobody-" + System.Guid.NewGuid()))
            {
                Assert.Equal(0, s.MyTree.Nodes.Count);
                Assert.Equal(0, s.ShareTree.Nodes.Count);
                Assert.Null(s.List);
                Assert.Equal(BarItemVisibility.Never, Session.Get<BarItem>(s.Tree, "RefreshBtnIte").Visibility);
                Assert.Empty(s.Messages);
            }
        }
    }
}
