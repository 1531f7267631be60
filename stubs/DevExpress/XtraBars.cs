// Stand-in for DevExpress.XtraBars (bars, items, popup menus) on plain WinForms tool strips; not DevExpress code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Mimics XtraBars with WinForms tool strips. Each time an item is linked into a bar, a submenu
    /// or a popup menu, it gets its own ToolStripMenuItem, which is kept in step with the item's
    /// caption, hint and visibility, and a click on any of these raises the item's ItemClick.
    /// BarManager.EndInit docks the dock controls and fills the bars, whereas DevExpress draws its
    /// bars itself.
    /// </summary>
    public enum BarItemVisibility { Always, Never }
    public enum BarItemPaintStyle { Standard, CaptionInMenu }
    public enum BarDockStyle { None, Left, Top, Right, Bottom }
    public enum BarCanDockStyle { All, Bottom }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }

    /// <summary>An item shown as one tool strip item in each bar or popup menu that links it.</summary>
    public class BarItem
    {
        readonly List<ToolStripMenuItem> views = new List<ToolStripMenuItem>();
        string caption, hint;
        BarItemVisibility visibility;

        public string Caption { get { return caption; } set { caption = value; UpdateViews(); } }
        public string Hint { get { return hint; } set { hint = value; UpdateViews(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; UpdateViews(); } }
        public int Id { get; set; }
        /// <summary>
        /// The image index is only stored and never passed to a view, so items show no image,
        /// unlike DevExpress, which draws it from the manager's Images.
        /// </summary>
        public int ImageIndex { get; set; }
        public string Name { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public event ItemClickEventHandler ItemClick;

        public void PerformClick()
        {
            if (ItemClick != null)
                ItemClick(this, new ItemClickEventArgs(this));
        }

        internal virtual ToolStripMenuItem CreateView()
        {
            ToolStripMenuItem view = new ToolStripMenuItem();
            view.Click += delegate { PerformClick(); };
            views.Add(view);
            UpdateViews();
            return view;
        }

        void UpdateViews()
        {
            foreach (ToolStripMenuItem view in views)
            {
                view.Text = string.IsNullOrEmpty(caption) ? hint : caption;
                view.ToolTipText = hint;
                view.Available = visibility != BarItemVisibility.Never;
            }
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarSubItem : BarItem
    {
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();

        internal override ToolStripMenuItem CreateView()
        {
            ToolStripMenuItem view = base.CreateView();
            foreach (LinkPersistInfo link in LinksPersistInfo)
                view.DropDownItems.Add(link.Item.CreateView());
            return view;
        }
    }

    /// <summary>
    /// These options are only stored and nothing in this stub reads them, whereas DevExpress
    /// applies them to the bar.
    /// </summary>
    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool RotateWhenVertical { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        internal readonly ToolStrip View = new ToolStrip { Dock = System.Windows.Forms.DockStyle.None, GripStyle = ToolStripGripStyle.Hidden };

        public string BarName { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public BarOptions OptionsBar { get; } = new BarOptions();
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        public string Text { get { return View.Text; } set { View.Text = value; } }
        public bool Visible { get { return View.Visible; } set { View.Visible = value; } }
    }

    /// <summary>The strip along one side of the form that holds the bars docked there.</summary>
    public class BarDockControl : Panel
    {
        public BarDockControl()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }
    }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container) { container.Add(this); }

        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public List<BarItem> Items { get; } = new List<BarItem>();
        public Docking.DockManager DockManager { get; set; }
        public Control Form { get; set; }
        public ImageList Images { get; set; }
        public int MaxItemId { get; set; }
        public Bar StatusBar { get; set; }

        public void BeginInit() { }

        /// <summary>Docks the dock controls (top, bottom, left, right) and puts each bar's tool strip in its own.</summary>
        public void EndInit()
        {
            DockStyle[] sides = { DockStyle.Top, DockStyle.Bottom, DockStyle.Left, DockStyle.Right };
            for (int i = 0; i < DockControls.Count && i < sides.Length; i++)
                DockControls[i].Dock = sides[i];
            foreach (Bar bar in Bars)
            {
                foreach (LinkPersistInfo link in bar.LinksPersistInfo)
                    bar.View.Items.Add(link.Item.CreateView());
                DockControls[Array.IndexOf(sides, (DockStyle)Enum.Parse(typeof(DockStyle), bar.DockStyle.ToString()))].Controls.Add(bar.View);
            }
        }
    }

    public class PopupMenu : Component, ISupportInitialize
    {
        ContextMenuStrip menu;

        public PopupMenu(IContainer container) { container.Add(this); }

        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        public BarManager Manager { get; set; }
        public string Name { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Shows the visible items as a context menu at the screen point; nothing when none is visible.</summary>
        public void ShowPopup(Point point)
        {
            if (menu == null)
            {
                menu = new ContextMenuStrip();
                foreach (LinkPersistInfo link in LinksPersistInfo)
                    menu.Items.Add(link.Item.CreateView());
            }
            if (LinksPersistInfo.Exists(link => link.Item.Visibility != BarItemVisibility.Never))
                menu.Show(point);
        }
    }
}
