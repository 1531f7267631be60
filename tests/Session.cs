/*
 * Runs the program's main form inside tests and answers the modal dialogs it opens. A test queues
 * answers with Answer before a click; a 50 ms WinForms timer, which keeps firing inside a modal
 * dialog's nested loop, hands each new modal form the next answer, or Cancel when none is left,
 * and records message-box text. Private fields and handlers of the controls are reached by
 * reflection through Get, Call and Click. The assembly attribute runs tests one at a time, since
 * sessions share Application.OpenForms and the global property store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataCommunications;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using NetDiskExample;
using NetDiskLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NetDiskLib.Tests
{
    /// <summary>
    /// The program as a user starts it (the example's main form), with the modal dialogs it opens
    /// answered in turn from a timer, and every message box it shows recorded.
    /// </summary>
    public sealed class Session : IDisposable
    {
        /// <summary>
        /// Caption and text of each message box, plus an "answer failed" entry for each answer that
        /// threw.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        /// <summary>
        /// Forms already answered, so a dialog still closing when the timer ticks again gets no
        /// second answer.
        /// </summary>
        readonly HashSet<Form> handled = new HashSet<Form>();
        readonly Timer timer = new Timer { Interval = 50 };
        public readonly Form Main;
        public readonly NetDiskTreeList Tree;

        public Session(string userName)
        {
            timer.Tick += delegate { AnswerDialog(); };
            timer.Start();
            // The timer is started first, so dialogs opened while the main form and tree are built
            // are answered too.
            Main = Program.CreateMainForm(userName);
            Main.Show();
            Application.DoEvents();
            // The tree list is the first control of the one panel CreateMainForm adds.
            Tree = (NetDiskTreeList)Main.Controls.OfType<Panel>().Single().Controls[0];
        }

        public NetDiskListView List { get { return Tree.ListView; } }
        public TreeList MyTree { get { return Get<TreeList>(Tree, "mySourceTree"); } }
        public TreeList ShareTree { get { return Get<TreeList>(Tree, "shareTree"); } }
        public ListView Items { get { return Get<ListView>(List, "listView"); } }

        /// <summary>A user the database did not know, in a space of its own unless one is given.</summary>
        public static string NewUser(string kjid = null)
        {
            // "t" plus 10 hex digits of a new GUID, 11 characters in all.
            string name = "t" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // The full name is the name plus 全称; with no kjid the name itself is used, so the user
            // is alone in its space.
            DataCommunication.GetInstance().Execute("INSERT INTO YHXX VALUES (@p0, @p1, 1, 1, @p2)", name, name + "全称", kjid ?? name);
            return name;
        }

        public static T Get<T>(object target, string field)
        {
            // GetType().GetField with NonPublic finds private fields declared on the runtime type
            // only, not those private to a base class.
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>Clicks a bar or popup item of a control, as its menu does.</summary>
        public static void Click(object control, string item)
        {
            Get<BarItem>(control, item).PerformClick();
            // DoEvents lets messages posted during the click be handled before the test goes on.
            Application.DoEvents();
        }

        public static void RightClick(object control, string handler)
        {
            // Calls the handler directly with a null sender and a right-button event at (5, 5).
            Call(control, handler, null, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
        }

        public void Answer(params Action<Form>[] steps)
        {
            foreach (Action<Form> step in steps)
                answers.Enqueue(step);
        }

        public static Action<Form> Input(string text)
        {
            return form =>
            {
                form.Controls.OfType<TextBox>().Single().Text = text;
                ((Button)form.AcceptButton).PerformClick();
            };
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it with that result.
        /// </summary>
        public static readonly Action<Form> Ok = form => form.DialogResult = DialogResult.OK;
        public static readonly Action<Form> Cancel = form => form.DialogResult = DialogResult.Cancel;

        /// <summary>Chooses a file or folder in an open or folder dialog.</summary>
        public static Action<Form> Choose(string path)
        {
            return form =>
            {
                // The dialog form keeps the FileDialog or folder dialog in a private field named
                // owner; the path is written into that object's private fields, so it is returned
                // once the form closes with OK.
                object dialog = Get<object>(form, "owner");
                if (dialog is FileDialog)
                {
                    typeof(FileDialog).GetField("fileNames", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, new[] { path });
                    typeof(FileDialog).GetField("disable_form_closed_event", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, true);
                }
                else
                    dialog.GetType().GetField("selectedPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, path);
                form.DialogResult = DialogResult.OK;
            };
        }

        public static string[] Names(TreeListNodes nodes)
        {
            // A tag of neither type fails the cast.
            return nodes.Cast<TreeListNode>().Select(n => n.Tag is NetDiskBase.EntityBase.TagEntityBase
                ? ((NetDiskBase.EntityBase.TagEntityBase)n.Tag).JDBT : ((NetDiskBase.EntityBase.UserEntityBase)n.Tag).YHMQC).ToArray();
        }

        /// <summary>Makes a folder with 新建目录 of the tree: under the parent, or the root of an empty tree.</summary>
        public TreeListNode NewFolder(TreeListNode parent, string name)
        {
            // With no parent the focus is left as it is.
            if (parent != null)
                MyTree.FocusedNode = parent;
            Answer(Input(name));
            Click(Tree, "NewFolderBtnItem");
            // The last child is taken, which expects the new folder to be appended at the end.
            return (parent == null ? MyTree.Nodes : parent.Nodes).Cast<TreeListNode>().Last();
        }

        /// <summary>Uploads a local file or folder into the focused folder with a list view item (上传, 上传文件夹).</summary>
        public void Upload(string item, string path)
        {
            Answer(Choose(path));
            Click(List, item);
        }

        public static string LocalFolder()
        {
            return System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        }

        public static string LocalFile(string folder, string name, string text)
        {
            System.IO.Directory.CreateDirectory(folder);
            string path = System.IO.Path.Combine(folder, name);
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        public ListViewItem Select(string name)
        {
            ListViewItem item = Items.Items.Cast<ListViewItem>().Single(i => i.Text == name);
            item.Selected = true;
            item.Focused = true;
            return item;
        }

        public string[] ListNames()
        {
            return Items.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        void AnswerDialog()
        {
            // One dialog per tick: the first open form that is modal, visible and not yet handled.
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && !handled.Contains(f));
            if (dialog == null)
                return;
            handled.Add(dialog);
            // Only forms with a private msgbox_text field are recorded, as caption, "：" and text.
            FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (text != null)
                Messages.Add(dialog.Text + "：" + text.GetValue(dialog));
            // An answer that throws is recorded and the dialog cancelled, so the modal loop ends
            // and the test can go on.
            try
            {
                (answers.Count > 0 ? answers.Dequeue() : Cancel)(dialog);
            }
            catch (Exception e)
            {
                Messages.Add("answer failed: " + e.Message);
                dialog.DialogResult = DialogResult.Cancel;
            }
        }

        public void Dispose()
        {
            // Stopped first, so no answer fires while the forms are disposed.
            timer.Stop();
            foreach (Form child in Main.MdiChildren)
                child.Dispose();
            Main.Dispose();
            // Every queued answer must have been used; a leftover means an expected dialog never
            // opened.
            Assert.Empty(answers);
        }
    }
}
