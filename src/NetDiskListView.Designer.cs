namespace NetDiskLib
{
    partial class NetDiskListView
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("AAA", 0);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("BBB", 0);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("CCC", 0);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetDiskListView));
            this.listView = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.tHomeBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.tBackBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.tForwordBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.tCreateBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.tDeleteBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.tUpFileBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.tDownLoadBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.tViewBtnItem = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem8 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem9 = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.pCreateBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.pDeleteItem = new DevExpress.XtraBars.BarButtonItem();
            this.pRenameItem = new DevExpress.XtraBars.BarButtonItem();
            this.pUpFileBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.pUpFolderBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.pSetShareBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.pDownLoadBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.pRefreshBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.pPropertityBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3});
            this.listView.LargeImageList = this.imageList1;
            this.listView.Location = new System.Drawing.Point(0, 26);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(610, 366);
            this.listView.SmallImageList = this.imageList1;
            this.listView.StateImageList = this.imageList1;
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDoubleClick);
            this.listView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "OpenedFolder.JPG");
            this.imageList1.Images.SetKeyName(1, "Sharing.JPG");
            this.imageList1.Images.SetKeyName(2, "files.JPG");
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageList2;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.tHomeBtnItem,
            this.tBackBtnItem,
            this.tForwordBtnItem,
            this.tCreateBtnItem,
            this.tDeleteBtnItem,
            this.tUpFileBtnItem,
            this.tDownLoadBtnItem,
            this.tViewBtnItem,
            this.barButtonItem8,
            this.barButtonItem9,
            this.pCreateBtnItem,
            this.pDeleteItem,
            this.pRenameItem,
            this.pUpFileBtnItem,
            this.pUpFolderBtnItem,
            this.pSetShareBtnItem,
            this.pDownLoadBtnItem,
            this.pRefreshBtnItem,
            this.pPropertityBtnItem});
            this.barManager1.MaxItemId = 19;
            this.barManager1.StatusBar = this.bar3;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.tHomeBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.tBackBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.tForwordBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.tCreateBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.tDeleteBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.tUpFileBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.tDownLoadBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.tViewBtnItem)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.RotateWhenVertical = false;
            this.bar1.Text = "Tools";
            // 
            // tHomeBtnItem
            // 
            this.tHomeBtnItem.Caption = "根目录";
            this.tHomeBtnItem.Hint = "根目录";
            this.tHomeBtnItem.Id = 0;
            this.tHomeBtnItem.ImageIndex = 0;
            this.tHomeBtnItem.Name = "tHomeBtnItem";
            this.tHomeBtnItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.tHomeBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.toolItem_ItemClick);
            // 
            // tBackBtnItem
            // 
            this.tBackBtnItem.Hint = "上一级";
            this.tBackBtnItem.Id = 1;
            this.tBackBtnItem.ImageIndex = 1;
            this.tBackBtnItem.Name = "tBackBtnItem";
            this.tBackBtnItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.tBackBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.toolItem_ItemClick);
            // 
            // tForwordBtnItem
            // 
            this.tForwordBtnItem.Caption = "前进";
            this.tForwordBtnItem.Hint = "前进";
            this.tForwordBtnItem.Id = 2;
            this.tForwordBtnItem.ImageIndex = 2;
            this.tForwordBtnItem.Name = "tForwordBtnItem";
            this.tForwordBtnItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.tForwordBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.toolItem_ItemClick);
            // 
            // tCreateBtnItem
            // 
            this.tCreateBtnItem.Caption = "新建目录";
            this.tCreateBtnItem.Hint = "新建目录";
            this.tCreateBtnItem.Id = 3;
            this.tCreateBtnItem.ImageIndex = 3;
            this.tCreateBtnItem.Name = "tCreateBtnItem";
            this.tCreateBtnItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.tCreateBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.toolItem_ItemClick);
            // 
            // tDeleteBtnItem
            // 
            this.tDeleteBtnItem.Caption = "删除目录";
            this.tDeleteBtnItem.Hint = "删除目录";
            this.tDeleteBtnItem.Id = 4;
            this.tDeleteBtnItem.ImageIndex = 4;
            this.tDeleteBtnItem.Name = "tDeleteBtnItem";
            this.tDeleteBtnItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.tDeleteBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.toolItem_ItemClick);
            // 
            // tUpFileBtnItem
            // 
            this.tUpFileBtnItem.Caption = "上传";
            this.tUpFileBtnItem.Hint = "上传";
            this.tUpFileBtnItem.Id = 5;
            this.tUpFileBtnItem.ImageIndex = 5;
            this.tUpFileBtnItem.Name = "tUpFileBtnItem";
            this.tUpFileBtnItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.tUpFileBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.toolItem_ItemClick);
            // 
            // tDownLoadBtnItem
            // 
            this.tDownLoadBtnItem.Caption = "下载";
            this.tDownLoadBtnItem.Hint = "下载";
            this.tDownLoadBtnItem.Id = 6;
            this.tDownLoadBtnItem.ImageIndex = 6;
            this.tDownLoadBtnItem.Name = "tDownLoadBtnItem";
            this.tDownLoadBtnItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.tDownLoadBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.toolItem_ItemClick);
            // 
            // tViewBtnItem
            // 
            this.tViewBtnItem.Caption = "视图";
            this.tViewBtnItem.Hint = "视图";
            this.tViewBtnItem.Id = 7;
            this.tViewBtnItem.ImageIndex = 7;
            this.tViewBtnItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem8),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem9)});
            this.tViewBtnItem.Name = "tViewBtnItem";
            this.tViewBtnItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.tViewBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.toolItem_ItemClick);
            // 
            // barButtonItem8
            // 
            this.barButtonItem8.Caption = "平铺视图";
            this.barButtonItem8.Id = 8;
            this.barButtonItem8.Name = "barButtonItem8";
            this.barButtonItem8.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.toolItem_ItemClick);
            // 
            // barButtonItem9
            // 
            this.barButtonItem9.Caption = "详细视图";
            this.barButtonItem9.Id = 9;
            this.barButtonItem9.Name = "barButtonItem9";
            this.barButtonItem9.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.toolItem_ItemClick);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "55555.gif");
            this.imageList2.Images.SetKeyName(1, "1111.gif");
            this.imageList2.Images.SetKeyName(2, "forword.JPG");
            this.imageList2.Images.SetKeyName(3, "33333.gif");
            this.imageList2.Images.SetKeyName(4, "2222.gif");
            this.imageList2.Images.SetKeyName(5, "66666.gif");
            this.imageList2.Images.SetKeyName(6, "Download.ico");
            this.imageList2.Images.SetKeyName(7, "44444.gif");
            // 
            // pCreateBtnItem
            // 
            this.pCreateBtnItem.Caption = "新建目录";
            this.pCreateBtnItem.Id = 10;
            this.pCreateBtnItem.Name = "pCreateBtnItem";
            this.pCreateBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupItem_ItemClick);
            // 
            // pDeleteItem
            // 
            this.pDeleteItem.Caption = "删除目录";
            this.pDeleteItem.Id = 11;
            this.pDeleteItem.Name = "pDeleteItem";
            this.pDeleteItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupItem_ItemClick);
            // 
            // pRenameItem
            // 
            this.pRenameItem.Caption = "重命名";
            this.pRenameItem.Id = 12;
            this.pRenameItem.Name = "pRenameItem";
            this.pRenameItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupItem_ItemClick);
            // 
            // pUpFileBtnItem
            // 
            this.pUpFileBtnItem.Caption = "上传文件";
            this.pUpFileBtnItem.Id = 13;
            this.pUpFileBtnItem.Name = "pUpFileBtnItem";
            this.pUpFileBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupItem_ItemClick);
            // 
            // pUpFolderBtnItem
            // 
            this.pUpFolderBtnItem.Caption = "上传文件夹";
            this.pUpFolderBtnItem.Id = 14;
            this.pUpFolderBtnItem.Name = "pUpFolderBtnItem";
            this.pUpFolderBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupItem_ItemClick);
            // 
            // pSetShareBtnItem
            // 
            this.pSetShareBtnItem.Caption = "设置共享";
            this.pSetShareBtnItem.Id = 15;
            this.pSetShareBtnItem.Name = "pSetShareBtnItem";
            this.pSetShareBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupItem_ItemClick);
            // 
            // pDownLoadBtnItem
            // 
            this.pDownLoadBtnItem.Caption = "下载";
            this.pDownLoadBtnItem.Id = 16;
            this.pDownLoadBtnItem.Name = "pDownLoadBtnItem";
            this.pDownLoadBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupItem_ItemClick);
            // 
            // pRefreshBtnItem
            // 
            this.pRefreshBtnItem.Caption = "刷新";
            this.pRefreshBtnItem.Id = 17;
            this.pRefreshBtnItem.Name = "pRefreshBtnItem";
            this.pRefreshBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupItem_ItemClick);
            // 
            // pPropertityBtnItem
            // 
            this.pPropertityBtnItem.Caption = "属性";
            this.pPropertityBtnItem.Id = 18;
            this.pPropertityBtnItem.Name = "pPropertityBtnItem";
            this.pPropertityBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupItem_ItemClick);
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.pCreateBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.pDeleteItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.pRenameItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.pUpFileBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.pUpFolderBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.pSetShareBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.pDownLoadBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.pRefreshBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.pPropertityBtnItem)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // NetDiskListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "NetDiskListView";
            this.Size = new System.Drawing.Size(610, 414);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ListView listView;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem tHomeBtnItem;
        private DevExpress.XtraBars.BarButtonItem tBackBtnItem;
        private DevExpress.XtraBars.BarButtonItem tForwordBtnItem;
        private DevExpress.XtraBars.BarButtonItem tCreateBtnItem;
        private DevExpress.XtraBars.BarButtonItem tDeleteBtnItem;
        private DevExpress.XtraBars.BarButtonItem tUpFileBtnItem;
        private DevExpress.XtraBars.BarButtonItem tDownLoadBtnItem;
        private DevExpress.XtraBars.BarSubItem tViewBtnItem;
        private DevExpress.XtraBars.BarButtonItem barButtonItem8;
        private DevExpress.XtraBars.BarButtonItem barButtonItem9;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private DevExpress.XtraBars.BarButtonItem pCreateBtnItem;
        private DevExpress.XtraBars.BarButtonItem pDeleteItem;
        private DevExpress.XtraBars.BarButtonItem pRenameItem;
        private DevExpress.XtraBars.BarButtonItem pUpFileBtnItem;
        private DevExpress.XtraBars.BarButtonItem pUpFolderBtnItem;
        private DevExpress.XtraBars.BarButtonItem pSetShareBtnItem;
        private DevExpress.XtraBars.BarButtonItem pDownLoadBtnItem;
        private DevExpress.XtraBars.BarButtonItem pRefreshBtnItem;
        private DevExpress.XtraBars.BarButtonItem pPropertityBtnItem;
    }
}
