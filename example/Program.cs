// Plays the desktop shell's part, and no more: an MDI main form registered as "IMainForm",
// and the NetDiskTreeList component loaded into a panel at its left for the user named on the command line.
using System;
using System.Windows.Forms;
using NetDiskLib;
using PublicVariable;

namespace NetDiskExample
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.Run(CreateMainForm(args.Length > 0 ? args[0] : "demo"));
        }

        public static Form CreateMainForm(string userName)
        {
            Form mainForm = new Form { Text = "NetDisk - " + userName, IsMdiContainer = true, Width = 1000, Height = 700 };
            GlobalProperty.GetInstance().SetPropertyValue("IMainForm", mainForm);
            Panel left = new Panel { Dock = DockStyle.Left, Width = 240 };
            mainForm.Controls.Add(left);

            NetDiskTreeList treeList = new NetDiskTreeList();
            treeList.SetPropertyValue("username", userName);
            treeList.Initialize(null);
            treeList.SetContainer(left);
            return mainForm;
        }
    }
}
