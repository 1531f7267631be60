// Stand-in for DevExpress.XtraBars.Docking (DockManager, DockPanel) on plain WinForms panels; not DevExpress code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    /// <summary>
    /// Docking types built on WinForms panels, each DockPanel showing its Text in a caption label.
    /// </summary>
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }

    public class DockPanelOptions
    {
        public bool ShowCloseButton { get; set; }
    }

    public class ControlContainer : Panel
    {
    }

    /// <summary>A panel docked on one side of its form, its container under a caption showing its Text.</summary>
    public class DockPanel : Panel
    {
        readonly Label caption = new Label { Dock = DockStyle.Top, Height = 20 };

        public DockPanel() { Controls.Add(caption); }

        public Guid ID { get; set; }
        public DockPanelOptions Options { get; } = new DockPanelOptions();
        public override string Text { get { return caption.Text; } set { caption.Text = value; } }

        public new DockingStyle Dock
        {
            // Float here only undocks the panel in place, whereas DevExpress moves a floating
            // panel into its own window.
            set { base.Dock = value == DockingStyle.Float ? DockStyle.None : (DockStyle)Enum.Parse(typeof(DockStyle), value.ToString()); }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is ControlContainer)
            {
                e.Control.Dock = DockStyle.Fill;
                e.Control.BringToFront();
            }
        }
    }

    public class DockManager : Component, ISupportInitialize
    {
        public DockManager(IContainer container) { container.Add(this); }

        public Control Form { get; set; }
        public List<DockPanel> RootPanels { get; } = new List<DockPanel>();
        public List<string> TopZIndexControls { get; } = new List<string>();

        public void BeginInit() { }
        public void EndInit() { }
    }
}
