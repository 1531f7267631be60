/*
 * Shows the children of a node picked in a linked NetDiskTreeList as list items, and runs folder
 * and file operations (create, rename, delete, share, upload, download) against a
 * DynamicDataSetManager instance picked by the tag's YHM and the current _UserName. The tree
 * drives the control: its CompletedOpration event sets SelectedNode and reloads the list through
 * AppendItem, and its SelectedDefultTree event sets isDefultTree, which decides which menu items
 * show and which writes are refused. Uploads and downloads go through FileTransferManager, whose
 * callbacks write file and tag rows and then reload the list. The folder-upload callbacks share
 * synTransferFolderEntity and synTransferFolderState, which live from UpFolder until
 * fileTransfer_filesTransferOver. The TreeList and the FTP settings must be set, usually through
 * SetPropertyValue, before tree events or transfers can work.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using NetDiskBase;
using NetDiskDynDataSetManager;
using NetDiskDynDataSetManager.AllForm;
using NetDiskBase.EntityBase;
using NetDiskBase.NetDiskEntityType;
using NetDiskFileTransfer;
using System.IO;
using MessageManager;
using Global;


namespace NetDiskLib
{
    /// <summary>
    /// 网络硬盘文件列表
    /// </summary>
    public partial class NetDiskListView : DevExpress.XtraEditors.XtraUserControl, ClassDefine.IComponent
    {
       /// <summary>
       /// Replaces the designer's captions with culture-specific text, looked up under the section
       /// "NetDiskLib.NetDiskListView" with a key of the form "&lt;control
       /// name&gt;.&lt;property&gt;". It runs from the constructor after InitializeComponent, so
       /// the designer captions are only defaults. tBackBtnItem gets no caption in the designer and
       /// is not looked up here, so it shows just its icon and hint; hints are not looked up at
       /// all.
       /// </summary>
       void ApplyGlobalUIResource()
		{
			  
			// The bar texts and every item caption use the same culture and section; only the key
			// changes.
			this.bar1.Text = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","bar1.Text");
			  
			this.tHomeBtnItem.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","tHomeBtnItem.Caption");
			  
			this.tForwordBtnItem.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","tForwordBtnItem.Caption");
			  
			this.tCreateBtnItem.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","tCreateBtnItem.Caption");
			  
			this.tDeleteBtnItem.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","tDeleteBtnItem.Caption");
			  
			this.tUpFileBtnItem.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","tUpFileBtnItem.Caption");
			  
			this.tDownLoadBtnItem.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","tDownLoadBtnItem.Caption");
			  
			this.tViewBtnItem.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","tViewBtnItem.Caption");
			  
			this.barButtonItem8.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","barButtonItem8.Caption");
			  
			this.barButtonItem9.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","barButtonItem9.Caption");
			  
			// bar3 is the status bar that the designer registers as barManager1.StatusBar.
			this.bar3.Text = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","bar3.Text");
			  
			// The p-prefixed items belong to popupMenu1; listView_MouseDown decides which of them
			// are visible before the menu opens.
			this.pCreateBtnItem.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","pCreateBtnItem.Caption");
			  
			this.pDeleteItem.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","pDeleteItem.Caption");
			  
			this.pRenameItem.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","pRenameItem.Caption");
			  
			this.pUpFileBtnItem.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","pUpFileBtnItem.Caption");
			  
			this.pUpFolderBtnItem.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","pUpFolderBtnItem.Caption");
			  
			this.pSetShareBtnItem.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","pSetShareBtnItem.Caption");
			  
			this.pDownLoadBtnItem.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","pDownLoadBtnItem.Caption");
			  
			this.pRefreshBtnItem.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","pRefreshBtnItem.Caption");
			  
			this.pPropertityBtnItem.Caption = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture,"NetDiskLib.NetDiskListView","pPropertityBtnItem.Caption");
		}
        #region 变量
        /// <summary>
        /// Backing fields for the host-set properties, with no checks; SetPropertyValue is the
        /// usual way the host fills them.
        /// </summary>
        private int _MLID;
        /// <summary>
        /// MLID
        /// </summary>
        public int MLID
        {
            get { return _MLID; }
            set { _MLID = value; }
        }

        private int _XTID;
        /// <summary>
        /// 系统ID
        /// </summary>
        public int XTID
        {
            get { return _XTID; }
            set { _XTID = value; }
        }

        /// <summary>
        /// Passed as the second argument to every DynamicDataSetManager.GetInstance call in this
        /// control. UpFile also uses it as the transfer user name and the remote FTP path.
        /// </summary>
        private string _UserName;
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null and is handed to SetShareForm when sharing a
        /// folder.
        /// </summary>
        private string _kjid="";
        /// <summary>
        /// 空间ID
        /// </summary>
        public string KJID
        {
            get { return _kjid; }
            set { _kjid = value; }
        }
        private string _FTPServer;
        /// <summary>
        /// FTP服务器地址
        /// </summary>
        public string FTPServer
        {
            get { return _FTPServer; }
            set { _FTPServer = value; }
        }
        private string _FTPUserName;
        /// <summary>
        /// FTP账户名
        /// </summary>
        public string FTPUserName
        {
            get { return _FTPUserName; }
            set { _FTPUserName = value; }
        }

        /// <summary>
        /// Copied into each FileTransferManager as FTPPassword; nothing else in this control reads
        /// it.
        /// </summary>
        private string _FTPPassWord;
        /// <summary>
        /// FTP账户口令
        /// </summary>
        public string FTPPassWord
        {
            get { return _FTPPassWord; }
            set { _FTPPassWord = value; }
        }
        /// <summary>
        /// Defaults to 21, the standard FTP control port, unless SetPropertyValue("ftpport", ...)
        /// replaces it.
        /// </summary>
        private int _port = 21;
        /// <summary>
        /// 端口号
        /// </summary>
        public int FTPPort
        {
            get { return _port; }
            set { _port = value; }
        }
        /// <summary>
        /// 决定右键菜单的项目
        /// </summary>
        private bool isDefultTree = true;

        /// <summary>
        /// The tree that drives this list; its three events feed _treeList_SelectedDefultTree,
        /// _treeList_CompletedOpration and _treeList_NeedRefreshList.
        /// </summary>
        private NetDiskTreeList _treeList;
        /// <summary>
        /// 目录控件
        /// </summary>
        public NetDiskTreeList TreeList
        {
            get { return _treeList; }
            // Each assignment adds the three handlers again and never removes the earlier ones, so
            // a tree assigned twice delivers each event twice.
            set {
                _treeList = value;
                // Assigning null only drops the reference; nothing is subscribed.
                if (_treeList != null)
                {
                    _treeList.SelectedDefultTree += new NetDiskTreeList.SetDefultTree(_treeList_SelectedDefultTree);
                    _treeList.CompletedOpration += new NetDiskTreeList.UpdataListView(_treeList_CompletedOpration);
                    _treeList.NeedRefreshList += new NetDiskTreeList.RefreshListView(_treeList_NeedRefreshList);
                }
            }
        }

        /// <summary>
        /// The tree node whose children the list is showing; its Tag, a TagEntityBase, is the
        /// parent for new folders and uploaded files. _treeList_CompletedOpration sets it, and the
        /// back and forward buttons move it.
        /// </summary>
        private DevExpress.XtraTreeList.Nodes.TreeListNode _selectedNode;
        /// <summary>
        /// 选中的结点
        /// </summary>
        public DevExpress.XtraTreeList.Nodes.TreeListNode SelectedNode
        {
            get { return _selectedNode; }
            set { _selectedNode = value; }
        }
        /// <summary>
        /// Maps a folder name to the tag row created for it during a folder upload, so later
        /// NeedCreatFolder and NodeAddData callbacks can find their parent by name. Keys are plain
        /// names, so two uploaded folders with the same name share one entry and the later one
        /// wins. fileTransfer_filesTransferOver clears it.
        /// </summary>
        Dictionary<string, TagEntityBase> synTransferFolderEntity = new Dictionary<string, TagEntityBase>();
        /// <summary>
        /// True from the start of UpFolder until fileTransfer_filesTransferOver. While it is false,
        /// fileTransfer_NeedCreatFolder always puts new folders under SelectedNode.
        /// </summary>
        bool synTransferFolderState = false;
        #endregion

        #region 事件
        /// <summary>
        /// Raised after delete, create and a finished folder upload, with SelectedNode as the
        /// argument. DeleteItem and CreateFolder pass it without a null check.
        /// </summary>
        public delegate void UpdataTreeList(DevExpress.XtraTreeList.Nodes.TreeListNode focucedNode);
        private event UpdataTreeList completedOpration;
        /// <summary>
        /// 当当前节点项目下项目增加时触发的事件
        /// </summary>
        public event UpdataTreeList CompletedOpration
        {
            add { this.completedOpration += value; }
            remove { this.completedOpration -= value; }
        }

        /// <summary>
        /// Raised by listView_MouseDoubleClick after the list has been filled with the opened
        /// folder's children, with that folder's tag as the argument.
        /// </summary>
        public delegate void OpenFolder(TagEntityBase tag);
        private event OpenFolder openedFolder;
        /// <summary>
        /// 打开一个文件夹时触发
        /// </summary>
        public event OpenFolder OpenedFolder
        {
            add { this.openedFolder += value; }
            remove { this.openedFolder -= value; }
        } 
        #endregion
        /// <summary>
        /// 网络硬盘文件列表构造函数
        /// </summary>
        public NetDiskListView()
        {
            // InitializeComponent creates the controls and the three sample items; the resource
            // lookup must come after it because it writes into those controls.
            InitializeComponent();

            ApplyGlobalUIResource();
            // Removes the designer's three sample items so the list starts empty until the tree
            // selects a node.
            listView.Items.Clear();
        }

        /// <summary>
        /// 获取一个将被返回的事件
        /// </summary>
        /// <returns>一个字符串</returns>
        public String GetEventParameter()
        {
            // The host-facing IComponent methods that follow return constants or do nothing; the
            // control's real size and placement come from SetContainer.
            return null;
        }

        /// <summary>
        /// 获取本地窗口的句柄
        /// </summary>
        /// <returns>一个表示本地窗口句柄的整数</returns>
        public int GetHandle()
        {
            // Returns the constant 1 rather than the control's window handle. GetHeight, GetLeft,
            // GetTop and GetWidth below also return 1 and don't read the control's bounds.
            return 1;
        }

        /// <summary>
        /// 获取组件的高度
        /// </summary>
        /// <returns>一个表示对象高度的整数</returns>
        public int GetHeight()
        {
            return 1;
        }

        /// <summary>
        /// 获取一个表示对象标识符的字符串
        /// </summary>
        /// <returns>字符串</returns>
        public String GetIdentifier()
        {
            return null;
        }

        /// <summary>
        /// 获取对象的左坐标
        /// </summary>
        /// <returns>整数</returns>
        public int GetLeft()
        {
            return 1;
        }

        /// <summary>
        /// 获取对象的上坐标
        /// </summary>
        /// <returns>整数</returns>
        public int GetTop()
        {
            return 1;
        }

        /// <summary>
        /// 获取组件的可视状态
        /// </summary>
        /// <returns>返回true表示可视，反之亦然</returns>
        public bool GetVisible()
        {
            return true;
        }

        /// <summary>
        /// 获取组件的宽度
        /// </summary>
        /// <returns>整数</returns>
        public int GetWidth()
        {
            return 1;
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        /// <param name="Parameter">初始化参数，用来预先对组件赋值</param>
        /// <returns>一个字符串</returns>
        public String Initialize(String Parameter)
        {
            // Parameter is ignored; configuration arrives through SetPropertyValue instead.
            return null;
        }

        /// <summary>
        /// 组件的事件分发器
        /// </summary>
        /// <param name="MethodName">事件名，用来在本组件找到对应的事件</param>
        /// <param name="Parameter">被传递的参数</param>
        /// <returns>一个字符串</returns>
        public String Invoke(String MethodName, String Parameter)
        {
            // The switch has no cases, so every MethodName falls through to return null.
            switch (MethodName)
            {
            }
            return null;
        }

        /// <summary>
        /// 对本地窗口移动
        /// </summary>
        /// <param name="Left">preRender指令。表明水平绝对坐标。</param>
        /// <param name="Top">preRender指令。表明垂直绝对坐标。</param>
        public void Position(int Left, int Top)
        {
        }

        /// <summary>
        /// 重画调用
        /// </summary>
        public void Redraw()
        {
        }

        /// <summary>
        /// 对本地窗口重新定义大小
        /// </summary>
        /// <param name="Width">组件的宽度</param>
        /// <param name="Height">组件的高度</param>
        public void Resize(int Width, int Height)
        {
        }

        /// <summary>
        /// 设置容器
        /// </summary>
        /// <param name="Container">组件gui控件容器</param>
        public void SetContainer(System.Windows.Forms.Control Container)
        {

            // Moves the control into the host container; docking to Fill lets the container's
            // layout set its size and position.
            this.Parent = Container;
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// 设置本地窗口的句柄
        /// </summary>
        /// <param name="Handle">本地窗口的句柄</param>
        public void SetHandle(int Handle)
        {
        }

        /// <summary>
        /// 设置组件的属性
        /// </summary>
        /// <param name="PropertyName">属性名</param>
        /// <param name="PropertyValue">属性值</param>
        /// <returns>返回字符串</returns>
        public string SetPropertyValue(string PropertyName, object PropertyValue)
        {
            // Names are compared after ToLower, so "FTPPort" and "ftpport" both match. Each test
            // is separate, and unknown names are ignored without error. Example: ("FTPPort",
            // "2121") lowers to "ftpport", and Convert.ToInt32 stores 2121.
            try
            {
                // A null PropertyValue fails at ToString here, and a null PropertyName fails at
                // ToLower; the catch below reports both.
                if (PropertyName.ToLower() == "kjid")
                    KJID = PropertyValue.ToString();//空间ID                        
                if (PropertyName.ToLower() == "mlid")
                    MLID =Convert.ToInt32(PropertyValue); //目录ID            
                if (PropertyName.ToLower() == "xtid")
                    XTID = Convert.ToInt32(PropertyValue);//系统ID
                if (PropertyName.ToLower() == "username")
                    UserName = PropertyValue.ToString();//用户名
                if (PropertyName.ToLower() == "ftpserver")
                    FTPServer = PropertyValue.ToString();//FTP服务器地址    
                if (PropertyName.ToLower() == "ftpusername")
                    FTPUserName =PropertyValue.ToString();//用户名    
                if (PropertyName.ToLower() == "ftppassword")
                    FTPPassWord = PropertyValue.ToString();//密码    
                if (PropertyName.ToLower() == "ftpport")
                    FTPPort = Convert.ToInt32(PropertyValue);//端口号
                // The cast throws InvalidCastException unless the value is a NetDiskTreeList. A
                // successful cast runs the TreeList setter, which subscribes to the tree's events.
                if (PropertyName.ToLower() == "treelist")
                    TreeList = (NetDiskTreeList)PropertyValue;//目录控件      

            }
            catch (Exception err)
            {
                // Every failure becomes a plain Exception with a prefixed message; only the inner
                // message text is kept, not the original exception.
                throw new Exception("加载网络硬盘文件列表组件属性失败," + err.Message);
            }

            return null;
        }

        /// <summary>
        /// 对象的可视状态
        /// </summary>
        /// <param name="Visible">设为true可视，设为false不可视</param>
        public void SetVisible(bool Visible)
        {
        }
        #region 方法
        /// <summary>
        /// 追加一个新项目
        /// </summary>
        /// <param name="tag">项目的具体信息</param>
        private void AppendItem(TagEntityBase tag)
        {
            // Adds one list item for a tag row. WJ_ID 0 marks a folder and any other value a file,
            // as the comment below says. Each item gets four texts (name, type, uploader, upload
            // date) in the order of the Details-view columns built in toolItem_ItemClick. Failures
            // are shown through ErrorManagerBox and no item is added, so callers that loop over
            // many tags go on with the next one.
            try
            {
                //tag中的WJ_ID等于0表示文件夹，否则表示文件
                ListViewItem lvItem = null;
                if (tag.WJ_ID == 0)//文件夹
                {
                    // Folders fill the three detail columns with empty strings so the Details view
                    // stays aligned.
                    lvItem = new ListViewItem(new String[] { tag.JDBT, "", "", "" });
                    lvItem.Tag = tag;
                    if (tag.IsSharedNode)
                    {
                        // imageList1 index 1 is the "Sharing.JPG" image and index 0 is
                        // "OpenedFolder.JPG"; IsSharedNode picks between them.
                        lvItem.ImageIndex = 1;//文件夹图片
                    }
                    else
                    {
                       lvItem.ImageIndex = 0;//图片
                    }
                }
                else if (tag.WJ_ID != 0)//文件
                {
                    //查询具体文件信息
                    NetDiskSQLFilter _filter = new NetDiskSQLFilter().EqualTo("WJ_ID", tag.WJ_ID);
                    // GetEntity takes the condition without its leading keyword, so a filter text
                    // that starts with "Where" has the word removed. Replace drops every
                    // occurrence of "Where", not only the first; every query in this control uses
                    // the same pattern.
                    System.Collections.ArrayList objs = NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(tag.YHM,_UserName).GetEntity(_filter.ToString().StartsWith("Where") ? _filter.ToString().Replace("Where", "") : _filter.ToString(), new FileEntity());
                    // Only the first matching file row is used. Example: a tag with WJ_ID 57 and
                    // no file row falls to the else branch and is shown with the folder image and
                    // empty details.
                    if (objs!=null&& objs.Count>0)
                    {
                        FileEntityBase fileTag = objs[0] as FileEntityBase;
                        // Type comes from WJLX, uploader from SCZ and date from SCRQ, converted
                        // with Convert.ToString, which uses the current culture's format.
                        lvItem = new ListViewItem(new String[] { tag.JDBT, fileTag.WJLX.ToString(), fileTag.SCZ, Convert.ToString(fileTag.SCRQ) });
                        lvItem.Tag = tag;
                        // Index 2 in imageList1 is the "files.JPG" image.
                        lvItem.ImageIndex = 2;//图片
                    }
                    else
                    {
                        lvItem = new ListViewItem(new String[] { tag.JDBT, "", "", "" });
                        lvItem.Tag = tag;
                        lvItem.ImageIndex = 0;
                    }
                  
                   
                }
                if (lvItem != null)
                    listView.Items.Add(lvItem);
            }
            catch (Exception err)
            {
               ErrorManagerBox.Show("ECSC0430012E",err);
            }
        }

        /// <summary>
        /// 删除项目
        /// </summary>
        private void DeleteItem()
        {
            try
            {
                // Deleting is refused while a shared tree is shown; the throw lands in the catch
                // and is shown as an error.
                if (isDefultTree == false)
                    throw new Exception("没有权限");
                ListView.SelectedListViewItemCollection items = listView.SelectedItems;

                if (items.Count > 0)
                {
                    // One confirmation covers every selected item.
                    if (DevExpress.XtraEditors.XtraMessageBox.Show("确定要删除吗?", "提示", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        foreach (ListViewItem item in items)
                        {
                            // For each item, the matching file row, found by WJ_ID, is deleted
                            // first, then the item's tag row, then the list item.
                            TagEntityBase _Tag = (TagEntityBase)item.Tag;//结点信息

                            //查询文件表里要删除的文件
                            NetDiskSQLFilter filter = new NetDiskSQLFilter().EqualTo("WJ_ID", _Tag.WJ_ID);
                            System.Collections.ArrayList entitys = NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM,_UserName).GetEntity(filter.ToString().StartsWith("Where") ? filter.ToString().Replace("Where", "") : filter.ToString(), new FileEntity());
                            //删除文件
                            if (entitys.Count > 0 && entitys != null)
                                NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM, _UserName).DeleteEntity(new FileEntity(), entitys[0]);

                            //删除目录                                  
                            NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM, _UserName).DeleteEntity(new TagEntity(), item.Tag);
                            listView.Items.Remove(item);
                        }
                    }
                }
                else
                {
                    // Without a selection this throw skips the completedOpration call below.
                    throw new Exception("没有选中删除的对象");
                }
                // Reached after the confirmation whether the user pressed OK or Cancel, so the
                // tree is told to refresh either way.
                if (completedOpration != null)
                    completedOpration(SelectedNode);

            }
            catch (Exception err)
            {
                ErrorManagerBox.Show("ECSC0430013E",err);
            }
        }

        /// <summary>
        /// 重命名文件夹
        /// </summary>
        private void RenameFolder()
        {
            try
            {
                // Works on the focused item, not the whole selection. The check below uses
                // IsOtherSharedNode rather than isDefultTree.
                ListViewItem item = listView.FocusedItem;
                if (item != null)
                {
                    TagEntityBase _Tag = (TagEntityBase)item.Tag;
                    if (_Tag.IsOtherSharedNode == true)
                        throw new Exception("没有权限");

                    // A null result counts as a cancel and is reported as the "empty name" error
                    // through the catch.
                    string newName = NetDiskBase.AllForm.InputBoxWindow.InputBox("重命名", "请输入新文件夹名", _Tag.JDBT);
                    if (newName != null)
                    {
                        // The tag is changed in memory before ModifyEntity; if ModifyEntity
                        // throws, the tag keeps the new name while the item text keeps the old
                        // one.
                        _Tag.JDBT = newName;
                        NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM, _UserName).ModifyEntity(new TagEntity(), _Tag);
                        item.Text = newName;

                    }
                    else
                        throw new Exception("文件名不能为空");

                }
            }
            catch (Exception err)
            {
               ErrorManagerBox.Show("ECSC0430014E",err);
            }

        }

        /// <summary>
        /// 新建文件夹
        /// </summary>
        private void CreateFolder()
        {
            // Needs a selected node; without one nothing happens except the completedOpration call
            // at the end.
            String _StrNewFolderName;

            try
            {
                if (_selectedNode != null) 
                {
                    if (isDefultTree == false)
                        throw new Exception("没有权限");
                    // A null answer from the input box ends the method without creating anything.
                    _StrNewFolderName = NetDiskBase.AllForm.InputBoxWindow.InputBox("新建文件夹", "请输入文件夹名", "新建目录");
                    if (_StrNewFolderName != null)
                    {

                        ListViewItem lvItem = new ListViewItem(_StrNewFolderName);
                        TagEntityBase _Tag = (TagEntityBase)_selectedNode.Tag;

                        //已经复制的结点可能没存数据库里，所以要创建新的Tag
                        TagEntityBase tag = new TagEntityBase();
                        // PropertyCopy gives the new tag every field of the parent's tag (ML_ID,
                        // XT_ID, YHM, WJ_ID and the rest). Only the node id, the parent link and
                        // the name are replaced below. Example: parent JD_ID 12 gives a child with
                        // SJJD_ID 12 and a fresh JD_ID.
                        PropertyCopyManager.PropertyCopy(_Tag, ref tag);
                        tag.JD_ID = NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM, _UserName).GetNewNodeId(new TagEntity());
                        tag.SJJD_ID = _Tag.JD_ID;
                        tag.JDBT = _StrNewFolderName;

                        lvItem.Tag = tag;
                        //添加到数据库
                        NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM, _UserName).AddEntity(new TagEntity(), tag);

                        lvItem.ImageIndex = 0;
                        listView.Items.Add(lvItem);

                    }
                }
            }
            catch (Exception err)
            {
                ErrorManagerBox.Show("ECSC0430015E",err);
            }
            // Outside the try, so the tree is notified even after a cancel or an error.
            if (completedOpration != null)
                completedOpration(SelectedNode);

        }

        /// <summary>
        /// 设置共享，做本措施的都假设为本人
        /// </summary>
        private void SetSharing()
        {

            // Only a focused folder item (WJ_ID 0) in the user's own tree can be shared. The form
            // is opened without waiting and gets the list item, KJID and the current user.
            ListViewItem item = listView.FocusedItem;
            try
            {
                if (item != null)
                {
                    if (item.Tag is TagEntityBase)//标记选中项目
                    {
                        if (isDefultTree == false)
                            throw new Exception("没有权限");
                        TagEntityBase _Tag = (TagEntityBase)item.Tag;
                        if (_Tag.WJ_ID == 0)
                        {
                            SetShareForm form = new SetShareForm(item, KJID, _UserName);
                            form.Show();
                        }
                        else
                        {
                            throw new Exception("只能共享文件夹");
                        }
                    }
                }
            }

            catch (Exception err)
            {
               ErrorManagerBox.Show("ECSC0430016E",err);
            }

        }

        /// <summary>
        /// 上传文件
        /// </summary>
        private void UpFile()
        {
            // Uploads one local file into the selected node. When the transfer reports completion,
            // fileTransfer_TransferComplated writes the file and tag rows.
            try
            {
                if (SelectedNode != null)
                {
                    if (SelectedNode.Tag != null && SelectedNode.Tag is TagEntityBase)
                    {
                        TagEntityBase _Tag = (TagEntityBase)SelectedNode.Tag;

                        OpenFileDialog dia = new OpenFileDialog();
                        if (dia.ShowDialog() == DialogResult.OK)
                        {
                            string localFile = dia.FileName;//本地文件
                            // The server name is a new GUID followed directly by the original
                            // name. Example: "C:\docs\a.txt" gives "a.txt" and a server file of
                            // "<36-character guid>a.txt", so uploads of the same name don't
                            // collide.
                            string GUIDName = Guid.NewGuid().ToString();//文件GUID
                            string shortName = System.IO.Path.GetFileName(localFile);//文件名
                            string serverFile = GUIDName + shortName;//给服务器使用的文件名

                            //上传文件
                            FileTransferManager _fileTransfer = new FileTransferManager();
                            _fileTransfer.FTPServerIP = _FTPServer;
                            _fileTransfer.FTPUserID = _FTPUserName;
                            _fileTransfer.FTPPassword = _FTPPassWord;
                            _fileTransfer.UserName = UserName;
                            _fileTransfer.FTPPort = _port;
                            // The remote path is the current UserName. The SOURCEURL written on
                            // completion uses the node owner's YHM instead.
                            _fileTransfer.FTPRemotePath = UserName;
                            _fileTransfer.TransferComplated += new FileTransferManager.TransferComplate(fileTransfer_TransferComplated);
                            _fileTransfer.UpFile(localFile, serverFile);
                        }
                    }
                }
            }
            catch (Exception err)
            {
               ErrorManagerBox.Show("ECSC0430017E",err);
            }
        }

        /// <summary>
        /// 上传文件夹
        /// </summary>
        private void UpFolder()
        {
            // Uploads a whole local folder tree. The transfer manager asks for each folder through
            // NeedCreatFolder, reports each file through NodeAddData, and signals the end through
            // filesTransferOver.
            try
            {
                if (SelectedNode != null)
                {
                    if (SelectedNode.Tag != null)
                    {
                        if (SelectedNode.Tag is TagEntityBase)
                        {
                            TagEntityBase _Tag = (TagEntityBase)SelectedNode.Tag;

                            FolderBrowserDialog dia = new FolderBrowserDialog();
                            if (dia.ShowDialog() == DialogResult.OK)
                            {
                                string localFolder = dia.SelectedPath;//本地文件
                                
                                // Set before the transfer starts so NeedCreatFolder nests
                                // subfolders under folders created earlier in this upload instead
                                // of under SelectedNode.
                                synTransferFolderState = true;
                                //上传文件夹
                                FileTransferManager _fileTransfer = new FileTransferManager();
                                _fileTransfer.FTPServerIP = _FTPServer;
                                _fileTransfer.FTPUserID = _FTPUserName;
                                _fileTransfer.FTPPassword = _FTPPassWord;
                                // Here the transfer user name is the node owner's YHM, whereas
                                // UpFile uses the current UserName.
                                _fileTransfer.UserName = _Tag.YHM;
                                _fileTransfer.FTPPort = _port;
                                _fileTransfer.FTPRemotePath = UserName;
                                _fileTransfer.NeedCreatFolder += new FileTransferManager.NodeCreateFolder(fileTransfer_NeedCreatFolder);
                                _fileTransfer.NodeAddData += new FileTransferManager.NodeAddFileData(fileTransfer_NodeAddData);
                                _fileTransfer.filesTransferOver += new FileTransferManager.AllFilesTransferOver(fileTransfer_filesTransferOver);

                                _fileTransfer.UpFolder(localFolder);

                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
               ErrorManagerBox.Show("ECSC0430018E",err);
            }
        }

        /// <summary>
        /// 刷新视图
        /// </summary>
        private void RefreshView()
        {
            // Reloads the children of SelectedNode, read from the node's tag by ML_ID, XT_ID and
            // parent id. Example: a tag with ML_ID 3, XT_ID 5 and JD_ID 12 lists the rows in that
            // ML/XT whose SJJD_ID is 12.
            try
            {
                if (SelectedNode != null&&SelectedNode.Tag!=null)
                {
                    // The list is cleared before the type check, so a node whose Tag is not a
                    // TagEntityBase leaves it empty.
                    listView.Items.Clear();
                    if (SelectedNode.Tag is TagEntityBase)
                    {
                        TagEntityBase _Tag = (TagEntityBase)SelectedNode.Tag;
                        NetDiskSQLFilter filter = new NetDiskSQLFilter().EqualTo("ML_ID", _Tag.ML_ID).EqualTo("XT_ID", _Tag.XT_ID).EqualTo("SJJD_ID", _Tag.JD_ID);
                        // Always uses the share-info query, whichever tree is shown, and doesn't
                        // copy the parent's YHM onto the children the way
                        // _treeList_CompletedOpration does.
                        System.Collections.ArrayList tags = NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM,_UserName).GetTagEntityWithShareInfo(filter.ToString().StartsWith("Where") ? filter.ToString().Replace("Where", "") : filter.ToString(), new TagEntity());
                        for (int i = 0; i < tags.Count; i++)
                        {
                            AppendItem((TagEntityBase)tags[i]);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                ErrorManagerBox.Show("ECSC0430019E",err);
            }
        }

        /// <summary>
        /// The tree's NeedRefreshList event lands here; it reloads from the current SelectedNode
        /// only.
        /// </summary>
        private void _treeList_NeedRefreshList()
        {
            RefreshView();
        }


        /// <summary>
        /// 显示文件夹的属性
        /// </summary>
        private void ShowPropertity()
        {
            // Opens the properties form for the focused item without waiting. There is no
            // try/catch here, and none in popupItem_ItemClick either, so an exception from the
            // form escapes the menu click.
            ListViewItem item = listView.FocusedItem;
            if (item != null && item.Tag is TagEntityBase)
            {
                TagEntityBase tag = item.Tag as TagEntityBase;

                FilePropertityForm form = new FilePropertityForm(tag, _UserName,item);
                form.Show();
            }
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        private void DownLoadFiles()
        {
            // Builds one flat list of DownloadFileEntityBase entries, with files added directly
            // and folders expanded through QuarySubFileUnderFolder. It checks every target path
            // against the chosen folder and then hands the whole list to one FileTransferManager.
            try
            {
                ArrayList temp = new ArrayList();

                ListView.SelectedListViewItemCollection items = listView.SelectedItems;

                FolderBrowserDialog dia = new FolderBrowserDialog();
                // Ends up as the YHM of the last tagged item in the selection, and that single
                // value is used for the whole transfer.
                string _username = "";
                // The target folder is asked for before the selection is checked, so with nothing
                // selected the user picks a folder and then gets the "nothing selected" error.
                if (dia.ShowDialog() == DialogResult.OK)
                {
                    string localDir = dia.SelectedPath;

                    if (items != null && items.Count > 0)
                    {
                        foreach (ListViewItem item in items)
                        {
                            if (item.Tag != null && item.Tag is TagEntityBase)
                            {

                                TagEntityBase _tag = item.Tag as TagEntityBase;
                                _username = _tag.YHM;

                                #region 查询待下载的文件
                                if (_tag.WJ_ID != 0)//文件
                                {
                                    //查询文件表里要下载的文件
                                    NetDiskSQLFilter filter = new NetDiskSQLFilter().EqualTo("WJ_ID", _tag.WJ_ID);
                                    System.Collections.ArrayList entitys = NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_tag.YHM, _UserName).GetEntity(filter.ToString().StartsWith("Where") ? filter.ToString().Replace("Where", "") : filter.ToString(), new FileEntity());
                                    if (entitys != null && entitys.Count > 0)
                                    {
                                        FileEntityBase fileTag = entitys[0] as FileEntityBase;
                                        DownloadFileEntityBase entity = new DownloadFileEntityBase();
                                        // EntityName is the stored server name (WJMC, the
                                        // GUID-prefixed name). LocalFileName is the displayed name
                                        // (JDBT), so files come back under their readable names.
                                        entity.EntityName = fileTag.WJMC;
                                        entity.EntityType = NetDiskDownloadEntityType.IsFile;
                                        entity.LocalDir = localDir;
                                        entity.LocalFileName = _tag.JDBT;
                                        entity.UrlPath = fileTag.SOURCEURL;
                                        temp.Add(entity);
                                    }
                                }
                                else
                                {
                                    //文件夹
                                    if (_tag.WJ_ID == 0)
                                    {
                                        QuarySubFileUnderFolder(temp, _tag, localDir);
                                    }
                                }
                                #endregion


                            }

                        }
                        //下载文件
                        FileTransferManager _fileTransfer = new FileTransferManager();
                        _fileTransfer.FTPServerIP = _FTPServer;
                        _fileTransfer.FTPUserID = _FTPUserName;
                        _fileTransfer.FTPPassword = _FTPPassWord;
                        _fileTransfer.UserName = _username;
                        _fileTransfer.FTPPort = _port;

                        //下载的文件须在所选目录内
                        foreach (DownloadFileEntityBase entity in temp)
                            if (!Path.GetFullPath(Path.Combine(entity.LocalDir, entity.LocalFileName)).StartsWith(Path.GetFullPath(localDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar))
                                throw new Exception("下载路径超出所选目录：" + entity.LocalFileName);
                        _fileTransfer.DownloadFiles(temp);
                    }
                    else
                    {
                        throw new Exception("没有选中要下载的对象");
                    }
                }

            }
            catch (Exception err)
            {
                ErrorManagerBox.Show("ECSC0430020E",err);
            }
        }
        /// <summary>
        /// 遍历文件夹，找出子文件夹下所有文件
        /// </summary>
        private void QuarySubFileUnderFolder(ArrayList resultList, TagEntityBase entityBase, string localDirBase)
        {
            // Walks a folder's subtree depth-first and adds one download entry per file to
            // resultList, putting each under a local folder path that mirrors the tree.
            string localDir = "";
            try
            {
                // Example: base "D:\dl" and folder "docs" give "D:\dl\docs"; a subfolder "img"
                // inside it gives "D:\dl\docs\img". Names containing ".." are caught later by the
                // path check in DownLoadFiles.
                localDir = localDirBase + "\\" + entityBase.JDBT;//目录
                //查询子树上所有节点
                NetDiskSQLFilter filter = new NetDiskSQLFilter().EqualTo("ML_ID", entityBase.ML_ID).EqualTo("XT_ID", entityBase.XT_ID).EqualTo("SJJD_ID", entityBase.JD_ID);
                // Uses plain GetEntity, not the share-info query, since only the node rows and
                // their WJ_ID values are needed.
                System.Collections.ArrayList tags = NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(entityBase.YHM, _UserName).GetEntity(filter.ToString().StartsWith("Where") ? filter.ToString().Replace("Where", "") : filter.ToString(), new TagEntity());
                if (tags != null && tags.Count > 0)
                {
                    for (int i = 0; i < tags.Count; i++)
                    {
                        TagEntityBase tag = tags[i] as TagEntityBase;
                        // The owner is copied onto each child because the recursive call below
                        // selects its data-set instance from tag.YHM.
                        tag.YHM = entityBase.YHM;
                        if (tag.WJ_ID != 0)//文件
                        {
                            //查询文件表里要下载的文件
                            NetDiskSQLFilter fileFilter = new NetDiskSQLFilter().EqualTo("WJ_ID", tag.WJ_ID);
                            System.Collections.ArrayList entitys = NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(entityBase.YHM, _UserName).GetEntity(fileFilter.ToString().StartsWith("Where") ? fileFilter.ToString().Replace("Where", "") : fileFilter.ToString(), new FileEntity());
                            if (entitys != null && entitys.Count > 0)
                            {
                                FileEntityBase fileTag = entitys[0] as FileEntityBase;
                                DownloadFileEntityBase entity = new DownloadFileEntityBase();
                                entity.EntityName = fileTag.WJMC;
                                entity.EntityType = NetDiskDownloadEntityType.IsFile;
                                entity.LocalDir = localDir;
                                entity.LocalFileName = tag.JDBT;
                                entity.UrlPath = fileTag.SOURCEURL;
                                resultList.Add(entity);
                            }
                        }
                        else
                        {
                            //文件夹
                            if (tag.WJ_ID == 0)
                            {
                                QuarySubFileUnderFolder(resultList, tag, localDir);
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Errors are shown for this folder only; the caller keeps whatever entries were
                // collected before the failure.
                ErrorManagerBox.Show("ECSC0430033E",err);
            }
        }

        /// <summary>
        /// 下载完成
        /// </summary>
        void fileTrans_DownloadComplated()
        {
            // Notifies the tree only when there is a node to pass.
            if (completedOpration != null && SelectedNode != null)
            {
                completedOpration(this.SelectedNode);
            }
        }
        #endregion
        #region 事件处理

        /// <summary>
        /// FileList的鼠标响应
        /// </summary>
        void listView_MouseDown(object sender, MouseEventArgs e)
        {
            // Rebuilds the context menu for each right click, but only while SelectedNode carries
            // a TagEntityBase. In the user's own tree the visible items depend on the selection
            // count: none selected shows create, both uploads and refresh; one folder shows
            // delete, rename, share, download and refresh; one file shows download and refresh;
            // several show delete, download and refresh. pPropertityBtnItem is never hidden.
            if ((SelectedNode != null && SelectedNode.Tag != null))
            {
                if (e.Button == MouseButtons.Right)
                {

                    if (SelectedNode.Tag is TagEntityBase)//根据结点状态初始化菜单
                    {
                        
                        if (isDefultTree == true)//用户自己的目录
                        {
                            if (listView.SelectedItems.Count == 0)//响应鼠标右键列表视图的情况
                            {
                                pCreateBtnItem.Visibility = BarItemVisibility.Always;
                                pDeleteItem.Visibility = BarItemVisibility.Never;
                                pRenameItem.Visibility = BarItemVisibility.Never;
                                pUpFileBtnItem.Visibility = BarItemVisibility.Always;
                                pUpFolderBtnItem.Visibility = BarItemVisibility.Always;
                                pSetShareBtnItem.Visibility = BarItemVisibility.Never;
                                pDownLoadBtnItem.Visibility = BarItemVisibility.Never;
                                pRefreshBtnItem.Visibility = BarItemVisibility.Always;

                            }
                            if (listView.SelectedItems.Count == 1)//选中一个文件，根据类型情况单独考虑
                            {
                                // With exactly one selected item the focused item is taken as that
                                // item.
                                ListViewItem item = listView.FocusedItem;
                                if (item.Tag != null)
                                {
                                    TagEntityBase tagEntity = (TagEntityBase)item.Tag;
                                    if (tagEntity.WJ_ID == 0)//文件夹
                                    {
                                        pCreateBtnItem.Visibility = BarItemVisibility.Never;
                                        pDeleteItem.Visibility = BarItemVisibility.Always;
                                        pRenameItem.Visibility = BarItemVisibility.Always;
                                        pUpFileBtnItem.Visibility = BarItemVisibility.Never;
                                        pUpFolderBtnItem.Visibility = BarItemVisibility.Never;
                                        pSetShareBtnItem.Visibility = BarItemVisibility.Always;
                                        pDownLoadBtnItem.Visibility = BarItemVisibility.Always;
                                        pRefreshBtnItem.Visibility = BarItemVisibility.Always;
                                    }
                                    if (tagEntity.WJ_ID != 0)//文件
                                    {
                                        pCreateBtnItem.Visibility = BarItemVisibility.Never;
                                        pDeleteItem.Visibility = BarItemVisibility.Never;
                                        pRenameItem.Visibility = BarItemVisibility.Never;
                                        pUpFileBtnItem.Visibility = BarItemVisibility.Never;
                                        pUpFolderBtnItem.Visibility = BarItemVisibility.Never;
                                        pSetShareBtnItem.Visibility = BarItemVisibility.Never;
                                        pDownLoadBtnItem.Visibility = BarItemVisibility.Always;
                                        pRefreshBtnItem.Visibility = BarItemVisibility.Always;
                                    }
                                }
                            }
                            if (listView.SelectedItems.Count > 1)//选中多个文件/文件夹
                            {
                                pCreateBtnItem.Visibility = BarItemVisibility.Never;
                                pDeleteItem.Visibility = BarItemVisibility.Always;
                                pRenameItem.Visibility = BarItemVisibility.Never;
                                pUpFileBtnItem.Visibility = BarItemVisibility.Never;
                                pUpFolderBtnItem.Visibility = BarItemVisibility.Never;
                                pSetShareBtnItem.Visibility = BarItemVisibility.Never;
                                pDownLoadBtnItem.Visibility = BarItemVisibility.Always;
                                pRefreshBtnItem.Visibility = BarItemVisibility.Always;
                            }
                        }
                        // A shared tree overrides the above and leaves only download and the
                        // properties item.
                        if (isDefultTree == false)//共享文件
                        {
                            pCreateBtnItem.Visibility = BarItemVisibility.Never;
                            pDeleteItem.Visibility = BarItemVisibility.Never;
                            pRenameItem.Visibility = BarItemVisibility.Never;
                            pUpFileBtnItem.Visibility = BarItemVisibility.Never;
                            pUpFolderBtnItem.Visibility = BarItemVisibility.Never;
                            pSetShareBtnItem.Visibility = BarItemVisibility.Never;
                            pDownLoadBtnItem.Visibility = BarItemVisibility.Always;
                            pRefreshBtnItem.Visibility = BarItemVisibility.Never;
                        }

                        // MousePosition is in screen coordinates, which ShowPopup takes as given.
                        popupMenu1.ShowPopup(System.Windows.Forms.Control.MousePosition);
                    }

                }
            }
        }
        /// <summary>
        /// 用户文件列表区右键菜单点击
        /// </summary>
        private void popupItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            #region 右键菜单项
            // Dispatches on the clicked item's Name, so these strings must match the Name values
            // set in the designer. The handlers called here, except ShowPropertity, catch and show
            // their own errors.
            if (e.Item.Name.Equals("pCreateBtnItem"))
            {
                CreateFolder();
            }
            if (e.Item.Name.Equals("pDeleteItem"))
            {
                DeleteItem();
            }
            if (e.Item.Name.Equals("pRenameItem"))
            {
                RenameFolder();
            }
            if (e.Item.Name.Equals("pUpFileBtnItem"))
            {
                UpFile();
            }
            if (e.Item.Name.Equals("pUpFolderBtnItem"))
            {
                UpFolder();
            }
            if (e.Item.Name.Equals("pSetShareBtnItem"))
            {
                SetSharing();
            }
            if (e.Item.Name.Equals("pDownLoadBtnItem"))
            {
                DownLoadFiles();
            }
            if (e.Item.Name.Equals("pRefreshBtnItem"))
            {
                RefreshView();
            }
            if (e.Item.Name.Equals("pPropertityBtnItem"))
            {
                ShowPropertity();
            }
            #endregion
        }
        /// <summary>
        /// 右侧主区的工具栏相应
        /// </summary>
        private void toolItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // One handler for every toolbar item, including the view submenu and its two entries;
            // it matches by Name. tViewBtnItem matches no test, so clicking it does nothing here
            // beyond opening its submenu.
            try
            {
                #region 工具栏菜单项
                if (e.Item.Name.Equals("tHomeBtnItem"))
                {
                    if (SelectedNode != null)
                    {
                        if (isDefultTree == true)//自己的文件
                        {
                            // If the tag is not a TagEntityBase, _Tag is null and the next line
                            // throws; the outer catch reports it.
                            TagEntityBase _Tag = SelectedNode.Tag as TagEntityBase;
                            // Lists the top level of the selected node's ML/XT: (ML_ID and XT_ID
                            // match) and (SJJD_ID is 0 or null). SelectedNode is left unchanged,
                            // so create and upload still target the node chosen before.
                            NetDiskSQLFilter _filter = new NetDiskSQLFilter().And(new NetDiskSQLFilter().EqualTo("ML_ID", _Tag.ML_ID).EqualTo("XT_ID", _Tag.XT_ID), new NetDiskSQLFilter().EqualTo("SJJD_ID", 0).OrIsNull("SJJD_ID"));
                            ArrayList tags = NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM,_UserName).GetTagEntityWithShareInfo(_filter.ToString().StartsWith("Where") ? _filter.ToString().Replace("Where", "") : _filter.ToString(), new TagEntity());
                            listView.Items.Clear();
                            for (int i = 0; i < tags.Count; i++)
                            {
                                TagEntityBase temp = (TagEntityBase)tags[i];
                                AppendItem(temp);
                            }

                        }

                    }
                }
                if (e.Item.Name.Equals("tBackBtnItem"))
                {
                    if (isDefultTree == false)
                        throw new Exception("不是用户自己的文件，后退操作无效");

                    if (isDefultTree == true)
                    {
                        // RootNode is the node's top-level ancestor, so a top-level node equals
                        // its own RootNode and gets the "already at root" message.
                        if (_selectedNode != null && _selectedNode != _selectedNode.RootNode)
                        {
                            if (_selectedNode.ParentNode != null)
                            {
                                // The list is cleared and not refilled here; the new items come
                                // from whatever the tree does after SetFoucedNode.
                                listView.Items.Clear();
                                _selectedNode = _selectedNode.ParentNode;
                                _treeList.SetFoucedNode(_selectedNode);
                            }
                        }
                        else
                        {
                            DevExpress.XtraEditors.XtraMessageBox.Show("已到根节点", "提示");

                        }
                    }
                }
                if (e.Item.Name.Equals("tForwordBtnItem"))
                {
                    if (isDefultTree == true)
                    {
                        if (_selectedNode != null)
                        {
                            if (_selectedNode.HasChildren)
                            {
                                // Moves to the first child node. If that child has no tag or holds
                                // a file, _selectedNode has already moved while the list and the
                                // tree focus stay as they were.
                                _selectedNode = _selectedNode.Nodes.FirstNode;
                                //需要判断是不是虚结点
                                if (_selectedNode != null && _selectedNode.Tag != null)
                                {
                                    if (_selectedNode.Tag is TagEntityBase)
                                    {
                                        TagEntityBase temp = (TagEntityBase)_selectedNode.Tag;
                                        if (temp.WJ_ID.Equals(0))
                                        {
                                            listView.Items.Clear();
                                            _treeList.SetFoucedNode(_selectedNode);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                DevExpress.XtraEditors.XtraMessageBox.Show("无子节点", "提示");
                            }
                        }
                    }
                }
                if (e.Item.Name.Equals("tCreateBtnItem"))
                {
                    // CreateFolder also checks for a selected node; returning here skips its
                    // trailing completedOpration call.
                    if (SelectedNode == null) return;
                    CreateFolder();

                }
                if (e.Item.Name.Equals("tUpFileBtnItem"))
                {
                    UpFile();
                }
                if (e.Item.Name.Equals("tDownLoadBtnItem"))
                {
                    DownLoadFiles();
                }
                if (e.Item.Name.Equals("tDeleteBtnItem"))
                {
                    DeleteItem();
                }

                if (e.Item.Name.Equals("barButtonItem8"))
                {
                    listView.View = View.LargeIcon;
                }
                if (e.Item.Name.Equals("barButtonItem9"))
                {
                    // The columns are cleared and rebuilt on every click. Their order matches the
                    // four texts AppendItem puts on each item.
                    listView.View = View.Details;
                    listView.Columns.Clear();
                    listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            new ColumnHeader {Text="文件名称",TextAlign=HorizontalAlignment.Left,Width=150},
            new ColumnHeader {Text="文件类型",TextAlign=HorizontalAlignment.Left,Width=68},
            new ColumnHeader {Text="上传者",TextAlign=HorizontalAlignment.Left,Width=100},
            new ColumnHeader {Text="上传日期",TextAlign=HorizontalAlignment.Left,Width=150}
            });
               }
                #endregion
            }
            catch (Exception err)
            {
               ErrorManagerBox.Show("ECSC0430021E",err);
            }
        }



        /// <summary>
        /// 树控件更新ListView
        /// </summary>
        /// <param name="fNode">选中的树结点</param>
        void _treeList_CompletedOpration(DevExpress.XtraTreeList.Nodes.TreeListNode fNode)
        {
            // The node is stored before loading, so even a failed load leaves SelectedNode
            // pointing at the node the tree reported.
            SelectedNode = fNode;

            // Cleared outside the try, so the list is empty if the query below fails.
            listView.Items.Clear();
            try
            {
                if (SelectedNode != null && SelectedNode.Tag != null)
                {
                    if (SelectedNode.Tag is TagEntityBase)
                    {
                        TagEntityBase _Tag = SelectedNode.Tag as TagEntityBase;
                        NetDiskSQLFilter _filter = new NetDiskSQLFilter().EqualTo("ML_ID", _Tag.ML_ID).EqualTo("XT_ID", _Tag.XT_ID).EqualTo("SJJD_ID", _Tag.JD_ID);
                        System.Collections.ArrayList tags = null;
                        // The user's own tree uses the share-info query so AppendItem can pick the
                        // shared-folder image; a shared tree uses the plain query.
                        if (isDefultTree == true)
                        {
                            tags = NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM,_UserName).GetTagEntityWithShareInfo(_filter.ToString().StartsWith("Where") ? _filter.ToString().Replace("Where", "") : _filter.ToString(), new TagEntity());
                        }
                        if (isDefultTree == false)
                        {
                            tags = NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM, _UserName).GetEntity(_filter.ToString().StartsWith("Where") ? _filter.ToString().Replace("Where", "") : _filter.ToString(), new TagEntity());
                        }
                        if (tags != null)
                        {
                            for (int i = 0; i < tags.Count; i++)
                            {
                                TagEntityBase temp = (TagEntityBase)tags[i];
                                // The parent's owner is copied onto each child because AppendItem
                                // and the later operations select their data-set instance from the
                                // tag's YHM.
                                temp.YHM = _Tag.YHM;
                                AppendItem(temp);
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
               ErrorManagerBox.Show("ECSC0430022E",err);
            }

        }

        /// <summary>
        /// ListView双击响应
        /// </summary>
        void listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            //查找双击的树状结点
            ListViewItem li = listView.FocusedItem;
            // Only folders (WJ_ID 0) react. The list is refilled directly from the folder's
            // children, then openedFolder is raised. SelectedNode is not changed here, and the
            // children don't get the parent's YHM copied onto them.
            try
            {
                if (li != null && li.Tag != null)
                {
                    if (li.Tag is TagEntityBase)
                    {
                        TagEntityBase tag = (TagEntityBase)li.Tag;
                        if (tag.WJ_ID.Equals(0))
                        {
                            listView.Items.Clear();
                            NetDiskSQLFilter _filter = new NetDiskSQLFilter().EqualTo("ML_ID", tag.ML_ID).EqualTo("XT_ID", tag.XT_ID).EqualTo("SJJD_ID", tag.JD_ID);
                            System.Collections.ArrayList tags = NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(tag.YHM,_UserName).GetTagEntityWithShareInfo(_filter.ToString().StartsWith("Where") ? _filter.ToString().Replace("Where", "") : _filter.ToString(), new TagEntity());
                            for (int i = 0; i < tags.Count; i++)
                            {
                                AppendItem((TagEntityBase)tags[i]);
                            }

                            if (openedFolder != null)
                                openedFolder(tag);
                        }
                    }
                }
            }
            catch (Exception err)
            {
               ErrorManagerBox.Show("ECSC0430023E",err);
            }

        }

        //是否我自己的树
        void _treeList_SelectedDefultTree(bool v)
        {
            // The toolbar is visible only in the user's own tree. The flag also gates the context
            // menu, DeleteItem, CreateFolder, SetSharing and the back and forward buttons.
            isDefultTree = v;
            if (isDefultTree)//是自己的树
                this.bar1.Visible = true;
            if (!isDefultTree)
                this.bar1.Visible = false;
        }
        /// <summary>
        /// 文件上传完成，新建文件记录
        /// </summary>
        /// <param name="localfile">本地文件</param>
        /// <param name="ftpfile">服务器文件名</param>
        void fileTransfer_TransferComplated(string localfile, string ftpfile)
        {
            // Runs when a single-file upload finishes. It writes a file row, then a tag row under
            // the node selected at that moment, then reloads the list. A user who moved to another
            // node during the transfer gets the file there.
            try
            {
                //表格中添加记录
                if (SelectedNode != null && SelectedNode.Tag != null)
                {
                    if (SelectedNode.Tag is TagEntityBase)
                    {
                        TagEntityBase _Tag = SelectedNode.Tag as TagEntityBase;
                        FileEntityBase fileEntity = new FileEntityBase();
                        FileInfo fileInfo = new FileInfo(localfile);

                        // A fresh file id is taken first because the tag row below links to it
                        // through WJ_ID, which makes the new node a file.
                        fileEntity.WJ_ID = NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM,_UserName).GetNewNodeId(new FileEntity());
                        fileEntity.VERSION = "";
                        fileEntity.WJLX = 0;
                        // WJMC keeps the GUID-prefixed server name, which DownLoadFiles later uses
                        // as EntityName. The readable name goes into the tag's JDBT.
                        fileEntity.WJMC = ftpfile;
                        fileEntity.SCRQ = DateTime.Now;
                        fileEntity.SCZ = _Tag.YHM;
                        fileEntity.SOURCEURL = "ftp://" + FTPServer + "/" + _Tag.YHM;
                        // The local file's length in bytes, stored as text; FileInfo reads it from
                        // the local copy after the transfer.
                        fileEntity.WJDX = Convert.ToString(fileInfo.Length);
                        //增加文件记录
                        NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM, _UserName).AddEntity(new FileEntity(), fileEntity);

                        //增加结点
                        TagEntityBase tag = new TagEntityBase();
                        tag.JD_ID = NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM, _UserName).GetNewNodeId(new TagEntity());
                        tag.SJJD_ID = _Tag.JD_ID;
                        tag.JDBT = System.IO.Path.GetFileName(localfile);
                        tag.GNSM = "";
                        // The new tag's fields are set one by one here rather than copied from the
                        // parent, unlike CreateFolder.
                        tag.SFXS = "是";
                        tag.JDXSSX = 0;
                        tag.ML_ID = _Tag.ML_ID;
                        tag.XT_ID = _Tag.XT_ID;
                        tag.ZYID = "";
                        tag.WJ_ID = fileEntity.WJ_ID;
                        NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM, _UserName).AddEntity(new TagEntity(), tag);
                    }

                    // Reloads even when the tag was not a TagEntityBase and nothing was written.
                    RefreshView();
                }
            }
            catch (Exception err)
            {
               ErrorManagerBox.Show("ECSC0430024E",err);
            }
        }



        /// <summary>
        /// 上传文件夹时需要创建的文件夹
        /// </summary>
        /// <param name="folderName">文件夹名</param>
        /// <param name="pFolderName">上级文件夹名</param>
        void fileTransfer_NeedCreatFolder(string folderName, string pFolderName)
        {
            // Creates the tag row for one folder met during a folder upload. If its parent name is
            // already in synTransferFolderEntity, the folder goes under that entry; otherwise it
            // goes under SelectedNode. Example: uploading "Photos" that holds "Trips": first
            // ("Photos", a parent not in the map) goes under SelectedNode and is stored as
            // map["Photos"]. Then ("Trips", "Photos") goes under map["Photos"].
            try
            {
                if (SelectedNode != null)
                {
                    if (synTransferFolderState&&folderName!=null&& pFolderName!=null&& synTransferFolderEntity.ContainsKey(pFolderName))
                    {
                        TagEntityBase _Tag = synTransferFolderEntity[pFolderName];
                        TagEntityBase tag = new TagEntityBase();
                        PropertyCopyManager.PropertyCopy(_Tag, ref tag);
                        tag.JD_ID = NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM, _UserName).GetNewNodeId(new TagEntity());
                        tag.JDBT = folderName;
                        tag.SJJD_ID = _Tag.JD_ID;
                        NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM, _UserName).AddEntity(new TagEntity(), tag);
                        // Recorded by name so the folder's own subfolders and files can find it as
                        // their parent.
                        synTransferFolderEntity[folderName] = tag;
                    }
                    else if (SelectedNode.Tag is TagEntityBase)//目录中的根
                    {
                        TagEntityBase _Tag = SelectedNode.Tag as TagEntityBase;

                        TagEntityBase tag = new TagEntityBase();
                        PropertyCopyManager.PropertyCopy(_Tag, ref tag);
                        tag.JD_ID = NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM, _UserName).GetNewNodeId(new TagEntity());
                        tag.JDBT = folderName;
                        tag.SJJD_ID = _Tag.JD_ID;
                        NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM, _UserName).AddEntity(new TagEntity(), tag);
                        synTransferFolderEntity[folderName] = tag;
                    }
                }
            }
            catch (Exception err)
            {
                ErrorManagerBox.Show("ECSC0430025E",err);
            }
        }
        /// <summary>
        /// 上传文件夹中的文件后添加文件记录
        /// </summary>
        /// <param name="fileName">本地文件</param>
        /// <param name="guidName">服务器文件名</param>
        /// <param name="url">文件地址</param>
        /// <param name="pFolderName">上级文件夹名</param>
        void fileTransfer_NodeAddData(string fileName, string guidName, string url, string pFolderName)
        {
            // Writes the file row and tag row for one file from a folder upload. The parent is the
            // map entry for pFolderName when present, else SelectedNode's tag; with neither,
            // nothing is written and no error is shown.
            try
            {
                //表格中添加记录
                TagEntityBase _Tag = null;
                if (SelectedNode != null && SelectedNode.Tag != null)
                {
                    if (pFolderName != null && synTransferFolderEntity.ContainsKey(pFolderName))
                    {
                        _Tag = synTransferFolderEntity[pFolderName];
                    }
                    else if (SelectedNode.Tag is TagEntityBase)
                    {
                        _Tag = SelectedNode.Tag as TagEntityBase;
                    }
                }
                if (_Tag != null)
                {
                    FileEntityBase fileEntity = new FileEntityBase();
                    FileInfo fileInfo = new FileInfo(fileName);

                    fileEntity.WJ_ID = NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM, _UserName).GetNewNodeId(new FileEntity());
                    fileEntity.VERSION = "";
                    fileEntity.WJLX = 0;
                    fileEntity.WJMC = guidName;
                    fileEntity.SCRQ = DateTime.Now;
                    fileEntity.SCZ = _Tag.YHM;
                    // The URL comes straight from the transfer manager, whereas a single-file
                    // upload builds SOURCEURL itself.
                    fileEntity.SOURCEURL = url;
                    fileEntity.WJDX = fileInfo.Length.ToString();
                    //增加文件记录
                    NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM, _UserName).AddEntity(new FileEntity(), fileEntity);

                    //增加结点
                    TagEntityBase tag = new TagEntityBase();
                    tag.JD_ID = NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM, _UserName).GetNewNodeId(new TagEntity());
                    tag.SJJD_ID = _Tag.JD_ID;
                    tag.JDBT = System.IO.Path.GetFileName(fileName);
                    tag.GNSM = "";
                    tag.SFXS = "是";
                    tag.JDXSSX = 0;
                    tag.ML_ID = _Tag.ML_ID;
                    tag.XT_ID =_Tag.XT_ID;
                    tag.ZYID = "";
                    tag.WJ_ID = fileEntity.WJ_ID;
                    NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(_Tag.YHM, _UserName).AddEntity(new TagEntity(), tag);
                }
            }
            catch (Exception err)
            {
              ErrorManagerBox.Show("ECSC0430026E",err);
            }
        }


        /// <summary>
        /// 文件夹上传完毕
        /// </summary>
        void fileTransfer_filesTransferOver()
        {
            // Resets the upload state and map so the next folder upload starts without stale
            // parents, then reloads the list and notifies the tree.
            synTransferFolderState = false;
            synTransferFolderEntity.Clear();
            RefreshView();
            if (completedOpration != null && SelectedNode != null)
                completedOpration(SelectedNode);
        } 
        #endregion

        /// <summary>
        /// components holds the image lists, bar manager and popup menu created with it in
        /// InitializeComponent; base.Dispose then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


    }
}
