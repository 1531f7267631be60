/*
 * Exercises the data layer and the tree and list controls end to end. The first test checks the
 * Where strings NetDiskSQLFilter builds and runs their bodies through DataTable.Select, and the
 * second drives DynamicDataSetManager directly, including a share flag raised by a row written
 * straight into GXJL and what another user sees after UpMySource. The other tests act through a
 * Session: they queue answers for the dialogs a click will open, then read back tree nodes, list
 * items, the per-user NetDiskSource.xml, the YHPZ table and the recorded message boxes.
 */
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataCommunications;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Nodes;
using NetDiskBase;
using NetDiskBase.EntityBase;
using NetDiskBase.NetDiskEntityType;
using NetDiskDynDataSetManager;
using PublicVariable;
using Xunit;

namespace NetDiskLib.Tests
{
    public class DataTests
    {
        [Fact]
        public void FilterBuildsSelectExpressions()
        {
            // A filter with no conditions yields an empty string, with no "Where" at all.
            Assert.Equal("", new NetDiskSQLFilter().ToString());
            NetDiskSQLFilter filter = new NetDiskSQLFilter();
            // The expected text shows the rules: chained EqualTo calls join with AND, OrIsNull
            // joins with OR, a filter passed to And is wrapped in parentheses, and an empty one
            // adds nothing.
            filter.EqualTo("ML_ID", 1).EqualTo("XT_ID", 2).And(new NetDiskSQLFilter().EqualTo("SJJD_ID", 0).OrIsNull("SJJD_ID")).And(new NetDiskSQLFilter());
            Assert.Equal("Where ML_ID = 1 AND XT_ID = 2 AND (SJJD_ID = 0 OR SJJD_ID IS NULL)", filter.ToString());
            // With two filters in one And call each gets its own parentheses, and the quote in a'b
            // is doubled to 'a''b'.
            Assert.Equal("Where (JDBT = 'a''b') AND (WJ_ID IS NULL OR WJ_ID = 0)",
                new NetDiskSQLFilter().And(new NetDiskSQLFilter().EqualTo("JDBT", "a'b"), new NetDiskSQLFilter().IsNull("WJ_ID").OrEqualTo("WJ_ID", 0)).ToString());

            // Three rows check that the built text is also a valid DataTable.Select expression,
            // once the Where prefix is removed.
            DataTable table = new DataTable();
            table.Columns.Add("SJJD_ID", typeof(int));
            table.Columns.Add("JDBT", typeof(string));
            table.Rows.Add(0, "a'b");
            table.Rows.Add(null, "x");
            table.Rows.Add(5, "a'b");
            // Stripping "Where" and the ML_ID/XT_ID part leaves " (SJJD_ID = 0 OR SJJD_ID IS
            // NULL)", which matches the rows holding 0 and null but not 5, so 2.
            Assert.Equal(2, table.Select(filter.ToString().Replace("Where", "").Replace("ML_ID = 1 AND XT_ID = 2 AND", "")).Length);
            // Only the third row has both JDBT a'b and SJJD_ID 5, which also shows the doubled
            // quote matches the stored text.
            Assert.Single(table.Select(new NetDiskSQLFilter().EqualTo("JDBT", "a'b").EqualTo("SJJD_ID", 5).ToString().Replace("Where", "")));
        }

        [Fact]
        public void DataSetManagerSelectsAddsModifiesDeletesAndFlagsShares()
        {
            // Fresh users, so rows left by other tests or runs cannot match.
            string owner = Session.NewUser(), other = Session.NewUser();
            DynamicDataSetManager data = DynamicDataSetManager.GetInstance(owner, owner);
            // Ids come from GetNewNodeId before the entities are added; the folder keeps its
            // default SJJD_ID, and the file points at the folder and has WJ_ID 7.
            TagEntityBase folder = new TagEntityBase { JD_ID = data.GetNewNodeId(new TagEntity()), JDBT = "甲", ML_ID = 1, XT_ID = 1 };
            TagEntityBase file = new TagEntityBase { JD_ID = data.GetNewNodeId(new TagEntity()), SJJD_ID = folder.JD_ID, JDBT = "f", ML_ID = 1, XT_ID = 1, WJ_ID = 7 };
            Assert.NotEqual(folder.JD_ID, file.JD_ID);
            data.AddEntity(new TagEntity(), folder);
            data.AddEntity(new TagEntity(), file);

            // The condition picks the top-level folder only: the file fails both SJJD_ID = 0 and
            // the WJ_ID test.
            TagEntityBase found = (TagEntityBase)data.GetEntity("SJJD_ID = 0 AND (WJ_ID IS NULL OR WJ_ID = 0)", new TagEntity()).Cast<TagEntityBase>().Single();
            // YHM was never set on the folder, so the owner's name is filled in by the manager;
            // one's own node is not flagged as another user's share.
            Assert.Equal(new object[] { folder.JD_ID, "甲", owner, false }, new object[] { found.JD_ID, found.JDBT, found.YHM, found.IsOtherSharedNode });

            found.JDBT = "乙";
            data.ModifyEntity(new TagEntity(), found);
            data.DeleteEntity(new TagEntity(), file);
            // An empty condition reads everything, and after the rename and the delete only the
            // renamed folder is left.
            Assert.Equal(new[] { "乙" }, data.GetEntity("", new TagEntity()).Cast<TagEntityBase>().Select(t => t.JDBT));
            // The change is also written to NetDiskSource.xml in the owner's folder under
            // SystemConst.vUserResourceDir.
            Assert.Contains("乙", File.ReadAllText(Path.Combine(SystemConst.vUserResourceDir, owner, "NetDiskSource.xml")));

            // With no GXJL row yet, the folder is not marked as shared.
            Assert.False(((TagEntityBase)data.GetTagEntityWithShareInfo("", new TagEntity())[0]).IsSharedNode);
            // A GXJL row naming the owner, the folder's JD_ID and the other user is enough for
            // GetTagEntityWithShareInfo to flag the folder.
            DataCommunication.GetInstance().Execute("INSERT INTO GXJL VALUES (@p0, 1, 1, @p1, @p2, 'k')", owner, folder.JD_ID, other);
            Assert.True(((TagEntityBase)data.GetTagEntityWithShareInfo("", new TagEntity())[0]).IsSharedNode);

            // After UpMySource, a manager obtained with the owner and the other user returns the
            // renamed folder, still owned by the owner and flagged as another user's shared node.
            data.UpMySource();
            TagEntityBase seen = (TagEntityBase)DynamicDataSetManager.GetInstance(owner, other).GetEntity("", new TagEntity())[0];
            Assert.Equal(new object[] { "乙", owner, true }, new object[] { seen.JDBT, seen.YHM, seen.IsOtherSharedNode });
        }

        [Fact]
        public void TreeCreatesRenamesRefreshesDeletesAndSendsFolders()
        {
            string user = Session.NewUser();
            using (Session s = new Session(user))
            {
                // A null parent makes the first root folder of the empty tree.
                TreeListNode root = s.NewFolder(null, "根");
                TreeListNode child = s.NewFolder(root, "子");
                s.MyTree.FocusedNode = child;
                // The answer is queued before the click, because the rename dialog is modal and
                // the timer answers it while PerformClick is still running.
                s.Answer(Session.Input("改名"));
                Session.Click(s.Tree, "ReNameBtnItem");
                s.MyTree.FocusedNode = root;
                // Refreshing with the root focused reloads its children, so the new name must have
                // been saved and not only shown.
                Session.Click(s.Tree, "RefreshBtnItem");
                Assert.Equal(new[] { "改名" }, Session.Names(root.Nodes));
                Assert.Contains("改名", File.ReadAllText(Path.Combine(SystemConst.vUserResourceDir, user, "NetDiskSource.xml")));

                // upMySourceBtnItem stores the user's XML in the YHPZ row for this user.
                Session.Click(s.Tree, "upMySourceBtnItem");
                Assert.Contains("改名", (string)DataCommunication.GetInstance().Query("SELECT XML FROM YHPZ WHERE YHM = @p0", user).Rows[0][0]);

                s.MyTree.FocusedNode = root.Nodes.FirstNode;
                // Ok answers the delete confirmation, which is the only message recorded.
                s.Answer(Session.Ok);
                Session.Click(s.Tree, "DeleteBtnItem");
                Assert.Equal(0, root.Nodes.Count);
                // After the focused child is deleted, focus is back on its parent and no row under
                // the root's JD_ID remains.
                Assert.Same(root, s.MyTree.FocusedNode);
                Assert.Empty(DynamicDataSetManager.GetInstance(user, user).GetEntity("SJJD_ID = " + ((TagEntityBase)root.Tag).JD_ID, new TagEntity()));
                // Each message is caption and text joined by "：", so 提示 is the box's caption.
                Assert.Equal(new[] { "提示：确定要删除吗?" }, s.Messages);
            }
        }

        [Fact]
        public void ListMovesThroughTheTree()
        {
            using (Session s = new Session(Session.NewUser()))
            {
                TreeListNode root = s.NewFolder(null, "R");
                TreeListNode a = s.NewFolder(root, "A");
                s.NewFolder(a, "B");
                s.MyTree.FocusedNode = root;
                // The list shows only direct children of the focused node: A, not its child B.
                Assert.Equal(new[] { "A" }, s.ListNames());

                // barButtonItem9 switches the list to Details view with four columns.
                Session.Click(s.List, "barButtonItem9");
                Assert.Equal(View.Details, s.Items.View);
                Assert.Equal(4, s.Items.Columns.Count);

                s.Select("A");
                // Double-clicking the selected folder opens it: the list shows its child and the
                // tree's focus follows.
                Session.Call(s.List, "listView_MouseDoubleClick", null, null);
                Assert.Equal(new[] { "B" }, s.ListNames());
                Assert.Same(a, s.MyTree.FocusedNode);

                // Back restores the previous place in both the tree and the list.
                Session.Click(s.List, "tBackBtnItem");
                Assert.Same(root, s.MyTree.FocusedNode);
                Assert.Equal(new[] { "A" }, s.ListNames());
                // Ok is queued for the one message box this sequence opens, the root notice found
                // in Messages at the end; Forward still returns to A afterwards.
                s.Answer(Session.Ok);
                Session.Click(s.List, "tBackBtnItem");
                Session.Click(s.List, "tForwordBtnItem");
                Assert.Same(a, s.MyTree.FocusedNode);
                // Home lists the top-level folders, here only R.
                Session.Click(s.List, "tHomeBtnItem");
                Assert.Equal(new[] { "R" }, s.ListNames());
                Assert.Equal(new[] { "提示：已到根节点" }, s.Messages);
            }
        }

        [Fact]
        public void ListCreatesRenamesDeletesAndRefreshes()
        {
            using (Session s = new Session(Session.NewUser()))
            {
                TreeListNode root = s.NewFolder(null, "R");
                s.MyTree.FocusedNode = root;
                s.Answer(Session.Input("L1"));
                // pCreateBtnItem asks for a name and adds the folder both to the list and under
                // the focused tree node.
                Session.Click(s.List, "pCreateBtnItem");
                Assert.Equal(new[] { "L1" }, s.ListNames());
                Assert.Equal(new[] { "L1" }, Session.Names(root.Nodes));

                s.Select("L1");
                // Cancelling the rename input leads to the empty-name error box, which has no
                // queued answer and so gets Cancel; only the second rename, answered with L2,
                // changes the name.
                s.Answer(Session.Cancel);
                Session.Click(s.List, "pRenameItem");
                s.Answer(Session.Input("L2"));
                Session.Click(s.List, "pRenameItem");
                Session.Click(s.List, "pRefreshBtnItem");
                Assert.Equal(new[] { "L2" }, s.ListNames());

                // With no item selected at this point, delete only shows the no-selection error.
                Session.Click(s.List, "pDeleteItem");
                s.Select("L2");
                s.Answer(Session.Ok);
                Session.Click(s.List, "pDeleteItem");
                Session.Click(s.List, "pRefreshBtnItem");
                Assert.Empty(s.ListNames());
                // The Replace pair turns both "\n" and "\r\n" into "\r\n" ("\r\n" becomes
                // "\r\r\n", then "\r\n"), so the check holds whichever line ending the messages
                // use.
                Assert.Equal(new[] { "ECSC0430014E：文件名不能为空\r\n", "ECSC0430013E：没有选中删除的对象\r\n", "提示：确定要删除吗?" },
                    s.Messages.Select(m => m.Replace("\n", "\r\n").Replace("\r\r", "\r")));
            }
        }

        [Fact]
        public void SharedFoldersAppearReadOnlyInTheOtherUsersShareTree()
        {
            // Both users get the same kjid, which puts them in one space.
            string space = System.Guid.NewGuid().ToString("N");
            string owner = Session.NewUser(space), other = Session.NewUser(space);
            using (Session s = new Session(owner))
            {
                TreeListNode root = s.NewFolder(null, "共享夹");
                s.NewFolder(root, "子夹");
                s.MyTree.FocusedNode = root;
                // The share dialog's answer ticks the first user listed and presses the accept
                // button.
                s.Answer(form => { form.Controls.OfType<CheckedListBox>().Single().SetItemChecked(0, true); ((Button)form.AcceptButton).PerformClick(); });
                Session.Click(s.Tree, "SetShareBtnItem");
                // StateImageIndex 1 is the shared-folder icon.
                Assert.Equal(1, root.StateImageIndex);
                // The share is published with upMySourceBtnItem before the other user's session
                // starts.
                Session.Click(s.Tree, "upMySourceBtnItem");
            }
            using (Session s = new Session(other))
            {
                // The other user's share tree has a top node per sharing user, shown by full name,
                // the name plus 全称 as NewUser stores it.
                Assert.Equal(new[] { owner + "全称" }, Session.Names(s.ShareTree.Nodes));
                TreeListNode user = s.ShareTree.Nodes.FirstNode;
                // Expanding the user node loads the shared folder and, below it, its subfolder.
                user.Expanded = true;
                Assert.Equal(new[] { "共享夹" }, Session.Names(user.Nodes));
                Assert.Equal(new[] { "子夹" }, Session.Names(user.Nodes.FirstNode.Nodes));

                s.ShareTree.FocusedNode = user.Nodes.FirstNode;
                Assert.Equal(new[] { "子夹" }, s.ListNames());
                // In a shared folder bar1 is hidden, and after a right click download is the only
                // one of these popup items left visible.
                Assert.False(Session.Get<Bar>(s.List, "bar1").Visible);
                Session.RightClick(s.List, "listView_MouseDown");
                string[] items = { "pCreateBtnItem", "pDeleteItem", "pRenameItem", "pUpFileBtnItem", "pUpFolderBtnItem", "pSetShareBtnItem", "pDownLoadBtnItem", "pRefreshBtnItem" };
                Assert.Equal(new[] { "pDownLoadBtnItem" }, items.Where(i => Session.Get<BarItem>(s.List, i).Visibility == BarItemVisibility.Always));

                // Refreshing keeps the same single sharer and opens no message box.
                Session.Click(s.Tree, "RefreshBtnIte");
                Assert.Equal(new[] { owner + "全称" }, Session.Names(s.ShareTree.Nodes));
                Assert.Empty(s.Messages);
            }
        }
    }
}
