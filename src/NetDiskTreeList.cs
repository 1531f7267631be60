/*
 * Shows the current user's resource folders in an eagerly loaded tree and, in a docked panel, the
 * folders other users share with them, loaded level by level on expand. The host must set at least
 * UserName and then call Initialize, which reads system and FTP settings, builds the companion
 * NetDiskListView, loads both trees and hosts the list view in listViewForm. Folder rows come from
 * DynamicDataSetManager: each node keeps its TagEntityBase in Tag, and its children are the rows
 * whose SJJD_ID equals its JD_ID. Focus changes in either tree raise SelectedDefultTree and then
 * CompletedOpration so the list view can show the focused folder. The list view reports back
 * through its own events, which refocus and reload nodes here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Global;
using ClassDefine;
using DataCommunications;
using NetDiskBase;
using NetDiskBase.AllForm;
using NetDiskBase.EntityBase;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using NetDiskBase.NetDiskEntityType;
using NetDiskDynDataSetManager;
using NetDiskDynDataSetManager.AllForm;
using DevExpress.XtraBars.Docking;
using NetDiskFileTransfer;
using MessageManager;
using PublicVariable;
using DevExpress.XtraBars;



namespace NetDiskLib
{
	/// <summary>
	/// NetDiskTreeList 的摘要说明。
	/// </summary>
	public class NetDiskTreeList : DevExpress.XtraEditors.XtraUserControl,ClassDefine.IComponent
	{
		/// <summary>
		/// 编辑列表控件刷新深度时发生
		/// </summary>
		public delegate void RefreshListView();
		/// <summary>
		/// Raised only by DeleteNode, after the focused node and its descendants have been deleted
		/// and the node removed from the tree.
		/// </summary>
		public event RefreshListView NeedRefreshList;
		public delegate void UpdataListView(DevExpress.XtraTreeList.Nodes.TreeListNode fNode);
		/// <summary>
		/// Raised with the node whose contents should be shown: the focused node after a focus
		/// change, or the parent node after CreateNewFolder. In the root branch of CreateNewFolder
		/// the argument is null.
		/// </summary>
		public event UpdataListView CompletedOpration;
		public delegate void SetDefultTree(bool v);
		/// <summary>
		/// Raised with true when a node in the user's own tree gains focus and with false for a
		/// folder node in the share tree, always before CompletedOpration.
		/// </summary>
		public event SetDefultTree SelectedDefultTree;

		#region 私有变量

		/// <summary>
		/// Filled by Initialize from the "ML_ID" entry of the system info; used to select root rows
		/// and to stamp a newly created root folder.
		/// </summary>
		private int _MLID;
		/// <summary>
		/// Filled by Initialize from the "XT_ID" entry of the system info and used together with
		/// MLID in the root query and for new root folders.
		/// </summary>
		private int _XTID;
		private string _UserName;	//当前登录用户名

		private string _FTPServer;	//FTP服务器地址
		private string _FTPUserName;//FTP服务器连接用户名
		private string _FTPPassWord;//FTP服务器连接密码
		/// <summary>
		/// Starts at 21 but Initialize replaces it with the parsed "FtpPort" setting; a missing or
		/// non-numeric value throws there and sends Initialize into its failure branch.
		/// </summary>
		private int    _port = 21;
		private System.Collections.ArrayList ownToOtherNode = null;//别人共享给当前用户的树的结构
		/// <summary>
		/// Filled by Initialize from the "KJID" entry and passed to SetShareForm when sharing a
		/// node.
		/// </summary>
		private string _kjid = "";		//当前课件ID

		#endregion 私有变量



		#region 公有使用变量
		//将FTP服务器参数作为公有属性以方便客户端使用
		#endregion Methods

		public int MLID { set { _MLID = value; } get { return _MLID; } }

		/// <summary>
		/// Plain setter; Initialize overwrites any value set earlier with the one read from the
		/// system info.
		/// </summary>
		public int XTID { set { _XTID = value; } get { return _XTID; } }


		/// <summary>
		/// Must be set before Initialize, which uses it to query the system info and as the second
		/// argument of every DynamicDataSetManager.GetInstance call.
		/// </summary>
		public string UserName { set { _UserName = value; } get { return _UserName; } }

		public string FTPServer { set { _FTPServer = value; } get { return _FTPServer; } }

		public string FTPUserName { set { _FTPUserName = value; } get { return _FTPUserName; } }

		public string FTPPassWord { set { _FTPPassWord = value; } get { return _FTPPassWord; } }

		public int FTPPort { set { _port = value; }get { return _port; } }

		public string KJID { set { _kjid = value; } get { return _kjid; } }

		/// <summary>
		/// The companion list view; also added to listViewForm by Initialize.
		/// </summary>
		private NetDiskListView _listView;

		public NetDiskListView ListView 
		{
			get { return _listView; } 
			// Wires the view's CompletedOpration and OpenedFolder events back into this control,
			// so folder actions in the list view refocus and reload this tree. A null value only
			// clears the field.
			set
			{
				_listView = value;
				if(_listView != null)
				{
					_listView.CompletedOpration+=new NetDiskListView.UpdataTreeList(_listView_CompletedOpration);					
					_listView.OpenedFolder+=new NetDiskListView.OpenFolder(_listView_OpenedFolder);
				}
			}
		}
		#region "公共方法"

		#endregion

		#region "窗体接口"
        //构造函数
		public NetDiskTreeList()
		{
			// InitializeComponent fills both trees with designer sample nodes, which the Clear
			// calls below remove before real data is loaded.
			InitializeComponent();

		    // Replaces the designer captions with culture-specific text; it must run after
		    // InitializeComponent has created the items.
		    ApplyGlobalUIResource();

			// Created here rather than in Initialize because both focus handlers show it and
			// Dispose releases it, even when Initialize fails.
			listViewForm = new ListViewForm();
            // The upload items are kept hidden; BtnItem_Click still routes their names if they are
            // ever shown.
            this.UpFileBtnItem.Visibility = BarItemVisibility.Never;
			this.UpFolderBtnItem.Visibility = BarItemVisibility.Never;

			mySourceTree.Nodes.Clear();

			shareTree.Nodes.Clear();
		}

		/// <summary>
		/// The IComponent accessors return fixed values; placement is handled by SetContainer,
		/// which docks the control to fill its container.
		/// </summary>
		public string GetEventParameter()
		{
			return null;
		}

		public int GetHandle()
		{
			return 1;
		}

		public int GetHeight()
		{
			return 1;
		}

		public string GetIdentifier()
		{
			return null;
		}

		public int GetLeft()
		{
			return 1;
		}

		public int GetTop()
		{
			return 1;
		}

		public bool GetVisible()
		{
			return true;
		}

		public int GetWidth()
		{
			return 1;
		}

		//接口初始化
		public string Initialize(string Parameter)
		{
			// The order matters: system info first, because MLID, XTID and KJID feed the list view
			// and all tree queries, then FTP settings, then the list view, then the trees. Any
			// exception in these steps leads to the catch below, which switches the control to a
			// reduced mode instead of propagating.
			try
			{
				try
				{
					//用户资源管理器资源初始化
					NetDiskServiceManager sManager = new NetDiskServiceManager(NetDiskQuaryType.BYUSERNAME,_UserName,_UserName);
					Dictionary<string,string> dSysInfo = sManager.GetSysInfo();
					MLID = Int32.Parse(dSysInfo["ML_ID"]);
					XTID = Int32.Parse(dSysInfo["XT_ID"]);
					KJID = dSysInfo["KJID"];
				}
				catch(Exception)
				{
					// A failure to reach the user's system info is rethrown as a plain Exception
					// so that the outer catch applies its reduced mode.
					throw new Exception();
				}

				//FTP配置文件初始化
				FTPServer = ParseSystemInfo.GetInstance().GetValueByKey("FtpServerIp");
				FTPUserName = ParseSystemInfo.GetInstance().GetValueByKey("FtpUserName");
				FTPPassWord = ParseSystemInfo.GetInstance().GetValueByKey("FtpPassword");				
				FTPPort = Int32.Parse(ParseSystemInfo.GetInstance().GetValueByKey("FtpPort"));

				//初始化ListView.供NetDiskListView显示窗口用
				NetDiskListView listView = new NetDiskListView();
				// Copies identity and FTP settings into a new list view before assigning it to
				// ListView, so the setter subscribes to a fully configured view.
				listView.UserName = UserName;
				listView.MLID = MLID;
				listView.XTID = XTID;
				listView.KJID = KJID;
				listView.FTPServer = _FTPServer;
				listView.FTPUserName = _FTPUserName;
				listView.FTPPassWord = _FTPPassWord;
				listView.FTPPort = _port;
				ListView = listView;
				// Gives the list view a reference back to this control under the "treelist"
				// property name.
				listView.SetPropertyValue("treelist",this);

				//设计共享其他用户的资源
				InitMyShared();

				//初始化我的资源树
				InitMySourceTree();

				//初始化共享树
				InitShareTree();

				// The list view fills listViewForm; the focus handlers later show that form as an
				// MDI child of the main form.
				listViewForm.Controls.Add(_listView);
				_listView.Dock = DockStyle.Fill;
			}
			catch(Exception ex)
			{
				// Reduced mode after a failed start: no context menu on the user's tree, no share
				// tree refresh item, and UpMySource does nothing.
				mySourceTree.MouseClick-=new System.Windows.Forms.MouseEventHandler(mySourceTree_MouseClick);

				this.RefreshBtnIte.Visibility = BarItemVisibility.Never;

				needSubUserSource = false;
			}
			// Always returns null, whether or not initialization succeeded.
			return null;
		}

		public string Invoke(string MethodName, string Parameter)
		{
			return null;
		}

		public void Position(int Left, int Top)
		{
		}

		public void Redraw()
		{
		}

		public void Resize(int Width, int Height)
		{
		}

		public void SetContainer(Control Container)
		{
			// Docks the control to fill whatever container the host supplies.
			this.Parent = Container;
			this.Dock = DockStyle.Fill;
		}

		public void SetHandle(int Handle)
		{
		}

		public string SetPropertyValue(string PropertyName, object PropertyValue)
		{
			//需要设置的属性：MLID，XTID，UserName,KJID,FTPServer,FTPUserName,FTPPassword,FTPPort,ListView
			//以便参数传递
			//如果对这些属性进行操作时发生异常需要处理异常
			try
			{
				// Names are matched case-insensitively, so "KJID" and "kjid" both set KJID;
				// unknown names are ignored. A null value throws at ToString, a bad number or cast
				// throws too, and either case shows an error with the property name, leaving the
				// old value.
				if(PropertyName.ToLower() == "kjid")
					KJID = PropertyValue.ToString();
				if(PropertyName.ToLower() == "mlid")
					MLID = Convert.ToInt32(PropertyValue);
				if(PropertyName.ToLower() == "xtid")
					XTID = Convert.ToInt32(PropertyValue);
				if(PropertyName.ToLower() == "username")
					UserName = PropertyValue.ToString();
				if(PropertyName.ToLower() == "ftpserver")
					FTPServer = PropertyValue.ToString();
				if(PropertyName.ToLower() == "ftpusername")
					FTPUserName = PropertyValue.ToString();
				if(PropertyName.ToLower() == "ftppassword")
					FTPPassWord = PropertyValue.ToString();
				if(PropertyName.ToLower() == "ftpport")
					FTPPort = Convert.ToInt32(PropertyValue);
				if(PropertyName.ToLower() == "listview")
					ListView = (NetDiskListView)PropertyValue;
			}
			catch(Exception e)
			{
				ErrorManagerBox.AddVariable("PropertyName",PropertyName);
				ErrorManagerBox.Show("ECSC0430001E");
			}
			return null;
		}

		public void SetVisible(bool Visible)
		{
		}

		private void InitMyShared()
		{
		}
		private void InitMySourceTree()
		{
			try
			{
				// Loads the whole tree eagerly: each root goes through AppendNode, which recurses,
				// so every folder costs one query. Roots are rows of this MLID and XTID whose
				// SJJD_ID is 0 or null and whose WJ_ID is null or 0.
				mySourceTree.Nodes.Clear();

				//加载XML数据生成树
				NetDiskSQLFilter filter = new NetDiskSQLFilter();
				NetDiskSQLFilter result = filter.EqualTo("ML_ID",MLID).EqualTo("XT_ID",XTID).
					And(new NetDiskSQLFilter().EqualTo("SJJD_ID",0).OrIsNull("SJJD_ID")).
					And(new NetDiskSQLFilter().IsNull("WJ_ID").OrEqualTo("WJ_ID",0));
				// The filter renders with a leading "Where"; the manager is given only the
				// condition, so that keyword is removed before the call.
				ArrayList results = DynamicDataSetManager.GetInstance(_UserName,_UserName).GetTagEntityWithShareInfo(result.ToString().
					StartsWith("Where")?result.ToString().Replace("Where",""):result.ToString(),new TagEntity());
				for(int index = 0;index < results.Count;index++)
				{
					TagEntityBase tagBase = (TagEntityBase)results[index];					
					AppendNode(tagBase,null);					
				}
			}
			catch(Exception e)
			{
				ErrorManagerBox.Show("ECSC0430002E",e);
			}
		}
		/// <summary>
		/// 绑定节点
		/// </summary>
		/// <param name="tagBase"></param>
		/// <param name="pNode"></param>
		private void AppendNode(TagEntityBase tagBase,TreeListNode pNode)
		{
			// A null entity adds nothing. Otherwise the node is added under pNode, or as a root
			// when pNode is null, and its children are loaded recursively before returning.
			if(tagBase != null)
			{
				try
				{
					TreeListNode node = mySourceTree.AppendNode(new object[]{tagBase.JDBT},pNode,tagBase);
					// StateImageIndex selects from imageList1: 1 is the sharing image, 0 the
					// opened folder image.
					if(tagBase.IsSharedNode)
					{
						node.StateImageIndex = 1;
					}
					else
					{
						node.StateImageIndex = 0;
					}

					//查询包含有子节点的节点
					NetDiskSQLFilter filter = new NetDiskSQLFilter();
					NetDiskSQLFilter result = filter.EqualTo("ML_ID",tagBase.ML_ID).EqualTo("XT_ID",tagBase.XT_ID).
						EqualTo("SJJD_ID",tagBase.JD_ID).And(new NetDiskSQLFilter().IsNull("WJ_ID").
						OrEqualTo("WJ_ID",0));
					// Children are read from the node owner's data set (tagBase.YHM), not the
					// logged-in user's, so a subtree stays within one owner.
					ArrayList results = DynamicDataSetManager.GetInstance(tagBase.YHM,_UserName).GetTagEntityWithShareInfo(result.ToString().
						StartsWith("Where")?result.ToString().Replace("Where",""):result.ToString(),new TagEntity());

					for(int index = 0;index < results.Count;index++)
					{
						TagEntityBase tagBase1 = (TagEntityBase)results[index];
						AppendNode(tagBase1,node);
					}	
				}
				catch(Exception e)
				{
					// The catch is per call: a failing child shows an error but the node itself
					// stays in the tree and the caller's loop continues with the siblings.
					ErrorManagerBox.Show("ECSC0430003E",e);
				}				
			}
		}
		/// <summary>
		/// 删除节点
		/// </summary>
		private void DeleteNode()
		{
			try
			{
				// Deletes the focused folder, all rows beneath it and finally the folder row
				// itself, then removes the tree node. A Tag that is not a TagEntityBase throws and
				// ends in the error box.
				TreeListNode node = mySourceTree.FocusedNode;		

				if (node != null)
				{
					if(XtraMessageBox.Show("确定要删除吗?","提示",MessageBoxButtons.OKCancel) == DialogResult.OK)
					{
						//删除文件实体	
						TagEntityBase tagBase1 = node.Tag as TagEntityBase;
						NetDiskSQLFilter filter = new NetDiskSQLFilter().EqualTo("ML_ID",tagBase1.ML_ID).EqualTo("XT_ID",tagBase1.XT_ID).
							EqualTo("SJJD_ID",tagBase1.JD_ID);
						ArrayList fileArray = DynamicDataSetManager.GetInstance(tagBase1.YHM,_UserName).GetEntity(filter.ToString().
							StartsWith("Where")?filter.ToString().Replace("Where",""):filter.ToString(),new TagEntity());
						// Deletes descendants breadth-first by appending each deleted row's
						// children to fileArray while the loop runs; Count is re-read each pass.
						// Example: A has child B, B has child C. fileArray starts as [B]; pass 0
						// deletes B and adds [C]; pass 1 deletes C and adds nothing; the loop
						// ends.
						if(fileArray != null && fileArray.Count>0)
						{							
							for(int index = 0;index<fileArray.Count;index++)
							{
								//删除用户节点
								DynamicDataSetManager.GetInstance(tagBase1.YHM,_UserName).DeleteEntity(new TagEntity(),fileArray[index]);
								//子节点下的节点也一并删除
								fileArray.AddRange(DynamicDataSetManager.GetInstance(tagBase1.YHM,_UserName).GetEntity(new NetDiskSQLFilter().EqualTo("ML_ID",tagBase1.ML_ID).
									EqualTo("XT_ID",tagBase1.XT_ID).EqualTo("SJJD_ID",((TagEntityBase)fileArray[index]).JD_ID).ToString().Replace("Where",""),new TagEntity()));
							}
						}

						// Focus moves to the parent before the node is removed, so the focus
						// change and its CompletedOpration refer to a node that remains.
						mySourceTree.SetFocusedNode(node.ParentNode);
						//删除用户节点
						DynamicDataSetManager.GetInstance(tagBase1.YHM,_UserName).DeleteEntity(new TagEntity(),tagBase1);
						(node.ParentNode == null ? mySourceTree.Nodes : node.ParentNode.Nodes).Remove(node);					
						
						//需要发布刷新事件
						if(this.NeedRefreshList!=null)
							this.NeedRefreshList();
					}
				}
			}
			catch (Exception e)
			{
				ErrorManagerBox.Show("ECSC0430004E",e);
			}		
		}
		/// <summary>
		/// 修改节点名称
		/// </summary>
		private void RenameNode()
		{
			// Only acts when a node is focused; a null input result leaves both the entity and the
			// cell unchanged.
			TreeListNode focusedNode = mySourceTree.FocusedNode;

			//弹出输入框,根据名称修改
			if (focusedNode != null)
			{
				try
				{
					TagEntityBase tagBase = (TagEntityBase)focusedNode.Tag;
					string vName = InputBoxWindow.InputBox("重命名", "请输入新文件夹名", tagBase.JDBT);
					if (vName != null)
					{
						// The entity in Tag is updated and saved first, then the visible cell in
						// column0 is changed to match.
						tagBase.JDBT = vName;
						DynamicDataSetManager.GetInstance(tagBase.YHM,_UserName).ModifyEntity(new TagEntity(),tagBase);
						mySourceTree.FocusedNode.SetValue(column0,vName);            
					}	
				}
				catch(Exception e)
				{
					ErrorManagerBox.Show("ECSC0430005E",e);
				}			
			}
		}

		/// <summary>
		/// 新建目录
		/// </summary>
		private void CreateNewFolder()
		{
			// With a focused node the new folder becomes its child. With no focused node it is
			// created as a root only when the tree is empty; otherwise nothing happens.
			TreeListNode node = mySourceTree.FocusedNode;

			if (node != null)
			{
				try
				{
					TagEntityBase pBaseEntity = (TagEntityBase)node.Tag;
					//获取名称
					string vName = InputBoxWindow.InputBox("新建文件夹", "请输入文件夹名", "新建文件夹");

					if (vName != null)
					{
						//定义实体
						TagEntityBase tagBase = new TagEntityBase();
						// The new entity starts as a copy of the parent's properties, such as
						// ML_ID, XT_ID and YHM, and then gets its own JD_ID, the parent's JD_ID as
						// SJJD_ID, and the entered name.
						PropertyCopyManager.PropertyCopy(pBaseEntity,ref tagBase);
						//生成ID同步
						tagBase.JD_ID = DynamicDataSetManager.GetInstance(pBaseEntity.YHM,_UserName).GetNewNodeId(new TagEntity());
						tagBase.SJJD_ID = pBaseEntity.JD_ID;
						tagBase.JDBT = vName;
						//保存到数据库
						DynamicDataSetManager.GetInstance(pBaseEntity.YHM,_UserName).AddEntity(new TagEntity(),tagBase);

						// The node is added directly instead of reloading the parent, and the
						// parent is expanded so the new folder is visible.
						TreeListNode pnode = mySourceTree.AppendNode(new object[]{vName},node,tagBase);
						pnode.StateImageIndex = 0;
						node.Expanded = true;
					}
				}
				catch(Exception e)
				{   
					ErrorManagerBox.Show("ECSC0430006E", e);
				}

				// Raised even when the input was declined or saving failed, so the list view shows
				// the parent again.
				if(CompletedOpration != null)
					this.CompletedOpration(node);

			}
			else if(mySourceTree.Nodes.Count == 0)
			{
				try
				{
					string vName = InputBoxWindow.InputBox("新建文件夹", "请输入文件夹名", "我的资源");
					if (vName != null)
					{
						//定义实体
						TagEntityBase tagBase = new TagEntityBase();
						//生成ID同步
						tagBase.JD_ID = DynamicDataSetManager.GetInstance(_UserName,_UserName).GetNewNodeId(new TagEntity());
						// A root is stored with SJJD_ID 0, which matches the root query in
						// InitMySourceTree.
						tagBase.SJJD_ID = 0;//0为根节点
						tagBase.JDBT = vName;
						tagBase.ML_ID = MLID;
						tagBase.XT_ID = XTID;
						tagBase.YHM = _UserName;
						//保存到数据库
						DynamicDataSetManager.GetInstance(_UserName,_UserName).AddEntity(new TagEntity(),tagBase);

						TreeListNode pnode = mySourceTree.AppendNode(new object[]{vName},null,tagBase);	
						pnode.StateImageIndex = 0;
					}
				}
				catch(Exception e)
				{
					ErrorManagerBox.Show("ECSC0430007E",e);
				}
				if(CompletedOpration != null)
					this.CompletedOpration(node);
			}
		}


		/// <summary>
		/// 设置节点共享
		/// </summary>
		private void SetSharing()
		{
			// Opens the modal sharing dialog for the focused node with the KJID and user name;
			// nothing happens when no node is focused.
			TreeListNode node = mySourceTree.FocusedNode;

			if (node != null)
			{
				try
				{
					SetShareForm share = new SetShareForm(node,this.KJID,_UserName);
					share.ShowDialog();
				}
				catch(Exception e)
				{
					ErrorManagerBox.Show("ECSC0430008E",e);
				}
			}	
		}		
		/// <summary>
		/// 刷新节点
		/// </summary>
		private void RefreshNode()
		{
			// Reloads the focused node's subtree: it clears the existing children and rebuilds
			// them through AppendNode, so grandchildren are reloaded too. A node without Tag ends
			// up with no children.
			TreeListNode node = mySourceTree.FocusedNode;
			if(node != null)
			{
				try
				{
					node.Nodes.Clear();
					if(node.Tag != null)
					{
						TagEntityBase tagBase = (TagEntityBase)node.Tag;
						//查询包含有子节点的节点
						NetDiskSQLFilter filter = new NetDiskSQLFilter();
						NetDiskSQLFilter result = filter.EqualTo("ML_ID",tagBase.ML_ID).EqualTo("XT_ID",tagBase.XT_ID).
							EqualTo("SJJD_ID",tagBase.JD_ID).And(new NetDiskSQLFilter().IsNull("WJ_ID").
							OrEqualTo("WJ_ID",0));
						ArrayList results = DynamicDataSetManager.GetInstance(tagBase.YHM,_UserName).GetTagEntityWithShareInfo(result.ToString().
							StartsWith("Where")?result.ToString().Replace("Where",""):result.ToString(),new TagEntity());

						for(int index = 0;index < results.Count;index++)
						{
							AppendNode(results[index] as TagEntityBase,node);
						}
						node.Expanded = true;
					}
				}
				catch(Exception e)
				{
					ErrorManagerBox.Show("ECSC0430009E",e);
				}				
			}
		}

		private void UpFile()
		{
		}

		private void UpFolder()
		{
		}
		 
		/// <summary>
		/// 设置MySource树的焦点节点
		/// </summary>
		public void SetFoucedNode(TreeListNode node)
		{
			// A null node is ignored, so the current focus remains.
			if(node != null)
			{
				mySourceTree.FocusedNode = node;
			}
		}
		/// <summary>
		/// 初始化共享树
		/// </summary>
		private void InitShareTree()
		{
			// Builds only the first level: one node per user who shares with the current user.
			// Folder levels are loaded in shareTree_BeforeExpand.
			shareTree.Nodes.Clear();
			try
			{
				NetDiskServiceManager sManager = new NetDiskServiceManager(NetDiskQuaryType.BYUSERNAME,_UserName,UserName);
				ArrayList users = sManager.GetAllShareUsers();
				for(int i = 0;i<users.Count;i++)
				{
					UserEntityBase userBase = (UserEntityBase)users[i];
					TreeListNode userNode = shareTree.AppendNode(new object[]{userBase.YHMQC},null,userBase); //共享给我的人

					//根据共享已人节点，查找该用户共享给我的书本资源
					//当点击书本资源的情况下，查看此书本资源分享目录结构
					//由此，可以确定，共享树每一层都是在树结构被选中的情况下才进行数据库操作

					
					userNode.StateImageIndex = 2;
					// The placeholder child gives the user node an expand button. Its Tag is a
					// string, so the focus handler ignores it, and BeforeExpand clears it.
					shareTree.AppendNode(new object[]{}, userNode, "V"); //初始化之	，加个空节点
				}
			}
			catch(Exception e)
			{
				ErrorManagerBox.Show("ECSC0430010E",e);
			}

		}

		/// <summary>
		/// 初始化树状结构
		/// </summary>
		/// <param name="tagList"></param>
		/// <param name="pNode"></param>
		private void AppendShareNode(ArrayList tagList,TreeListNode pNode)
		{
			if(tagList != null)
			{
				TagEntityBase tagBase;
				for(int index = 0;index<tagList.Count;index++)
				{					
					tagBase = (TagEntityBase)tagList[index];
					TreeListNode node = shareTree.AppendNode(new object[]{tagBase.JDBT},pNode,tagBase);
					node.StateImageIndex = 0;
				}
			}
		}

		/// <summary>
		/// 绑定共享节点及其子节点
		/// </summary>
		/// <param name="entityBase"></param>
		/// <param name="pNode"></param>
		private void AppendShareNode(TagEntityBase entityBase,TreeListNode pNode)
		{
			// Adds the entity and then its whole subtree, reading from the owner's data set. Each
			// child gets the owner's YHM copied in before recursing, so deeper queries go to the
			// same data set. All share nodes use image 0, and errors are shown per call.
			try
			{
				if(entityBase != null)
				{
					TreeListNode node = shareTree.AppendNode(new object[]{entityBase.JDBT},pNode,entityBase);
					node.StateImageIndex = 0;

					//查询包含有子节点的节点
					NetDiskSQLFilter filter = new NetDiskSQLFilter();
					NetDiskSQLFilter result = filter.EqualTo("ML_ID",entityBase.ML_ID).EqualTo("XT_ID",entityBase.XT_ID).
						EqualTo("SJJD_ID",entityBase.JD_ID).
						And(new NetDiskSQLFilter().IsNull("WJ_ID").OrEqualTo("WJ_ID",0));
					ArrayList results = DynamicDataSetManager.GetInstance(entityBase.YHM,_UserName).GetEntity(result.ToString().
						StartsWith("Where")?result.ToString().Replace("Where",""):result.ToString(),new TagEntity());

					for(int index = 0;index < results.Count;index++)
					{
						TagEntityBase tagBase = results[index] as TagEntityBase;
						tagBase.YHM = entityBase.YHM;
						AppendShareNode(tagBase,node);
					}
				}
			}
			catch(Exception e)
			{
				ErrorManagerBox.Show("ECSC0430035E",e);
			}
		}
		#endregion
		/// <summary>
		/// Dispatches by the item's Name, so these strings must stay equal to the Name values set
		/// in InitializeComponent.
		/// </summary>
		private void BtnItem_Click(object sender,ItemClickEventArgs e)
		{
			if(e.Item.Name.Equals("NewFolderBtnItem"))
				this.CreateNewFolder();
			if(e.Item.Name.Equals("ReNameBtnItem"))
				this.RenameNode();
			if(e.Item.Name.Equals("DeleteBtnItem"))
				this.DeleteNode();
			if(e.Item.Name.Equals("UpFolderBtnItem"))
				this.UpFolder();
			if(e.Item.Name.Equals("UpFileBtnItem"))
				this.UpFile();
			if(e.Item.Name.Equals("SetShareBtnItem"))
				this.SetSharing();
			if(e.Item.Name.Equals("RefreshBtnItem"))
				this.RefreshNode();
            if(e.Item.Name.Equals("upMySourceBtnItem"))
                this.UpMySource();
		}

		
		private void mySourceTree_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only the right button opens popupMenu1; Initialize removes this handler when it
			// fails.
			if (e.Button ==  System.Windows.Forms.MouseButtons.Right)
			{				
				this.popupMenu1.ShowPopup(Control.MousePosition);
			}	
		}

		private void mySourceTree_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			// Nothing happens unless someone listens to CompletedOpration. The main form is looked
			// up under "IMainForm"; only an MDI container gets listViewForm as a child window.
			// SelectedDefultTree(true) is raised before CompletedOpration.
			if(e.Node != null && CompletedOpration != null)
			{
                System.Windows.Forms.Form parent = GlobalProperty.GetInstance().GetPropertyValue("IMainForm") as System.Windows.Forms.Form;

				if(parent != null && parent.IsMdiContainer)
				{
					listViewForm.TopLevel = false;
					listViewForm.MdiParent = parent;
					listViewForm.Show();
				}
				
				if(SelectedDefultTree!=null)
					SelectedDefultTree(true);
				CompletedOpration(e.Node);
			}
		}
		//共享树某个节点Focus变化时执行该方法
		private void shareTree_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			TreeListNode node = e.Node;
			// Only folder nodes (TagEntityBase) react; user nodes and the "V" placeholder are
			// skipped. The handling matches the own-tree handler except that SelectedDefultTree
			// gets false.
			if(node != null && node.Tag != null)
			{
				if(node.Tag is TagEntityBase)
				{
					if(CompletedOpration != null)
					{//当主窗体为MDI容器时,在父窗体添加listView窗体.
                        System.Windows.Forms.Form parent = GlobalProperty.GetInstance().GetPropertyValue("IMainForm") as System.Windows.Forms.Form;
						if(parent != null && parent.IsMdiContainer)
						{
							listViewForm.TopLevel = false;
							listViewForm.MdiParent = parent;
							listViewForm.Show();
						}
						if(SelectedDefultTree!=null)
							SelectedDefultTree(false);

						if(CompletedOpration != null)
							this.CompletedOpration(e.Node);
					}
				}
			}
		}
		//=======================================================
		private void _listView_CompletedOpration(DevExpress.XtraTreeList.Nodes.TreeListNode focucedNode)
		{
			// Assigning FocusedNode can raise mySourceTree_FocusedNodeChanged, which notifies the
			// list view, and RefreshNode then reloads that node's children from the data set.
			if(focucedNode != null)
			{
				mySourceTree.FocusedNode = focucedNode;
				if(mySourceTree.FocusedNode != null)
				{
					this.RefreshNode();
					mySourceTree.FocusedNode.Expanded = true;
				}
					

			}
		}
		//=======================================================
		private void _listView_OpenedFolder(NetDiskBase.EntityBase.TagEntityBase tag)
		{
			// Searches only below the focused node, or the whole tree when none is focused, for
			// the folder whose JD_ID matches, and focuses it if found.
			TreeListNode currentNode = mySourceTree.FocusedNode;
			if(tag != null)
			{
				TreeListNode node = FindNodeByJDID(tag.JD_ID,currentNode);
				if(node != null)
				{
					mySourceTree.FocusedNode = node;
				}					
			}
		}

        private NetDiskBase.EntityBase.TagEntityBase currentFolderEntity = null;
		//=======================================================

		/// <summary>
		/// 刷新共享树
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RefreshBtnIte_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Rebuilds the whole share tree from the share user list, which collapses every
			// expanded user.
			if(e.Item.Name.Equals("RefreshBtnIte"))
				InitShareTree();
		}

		//弹出共享树Menu
		private void shareTree_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only the right button opens popupMenu2, whose single item is the share refresh.
			if (e.Button ==  System.Windows.Forms.MouseButtons.Right)
			{				
				this.popupMenu2.ShowPopup(Control.MousePosition);
			}	
		}

		
		private void shareTree_BeforeExpand(object sender, DevExpress.XtraTreeList.BeforeExpandEventArgs e)
		{
			try
			{
				// Children are cleared on every expand, so collapsing and expanding again always
				// reloads from the data sets.
				if(e.Node != null)
				{
					//清空其子节点
					e.Node.Nodes.Clear();
					//拓展单个用户
					if(e.Node.Tag is UserEntityBase)
					{
						UserEntityBase userBase = e.Node.Tag as UserEntityBase;
						NetDiskServiceManager sManager = new NetDiskServiceManager(NetDiskQuaryType.BYUSERNAME,_UserName,UserName);
						// Every share record for the current user is checked against the expanded
						// user's data set by ML_ID, XT_ID and JD_ID. Records with no matching row
						// there are skipped, and only the first matching row is added with its
						// full subtree.
						ArrayList others = sManager.GetOtherShareToOwner();
						for(int index = 0;index<others.Count;index++)
						{
							//获取别人共享给自己的哪些字段
							OtherShareToOwnBase otherBase = others[index] as OtherShareToOwnBase;
							NetDiskSQLFilter filter = new NetDiskSQLFilter();
							filter.EqualTo("ML_ID",otherBase.ML_ID).EqualTo("XT_ID",otherBase.XT_ID).EqualTo("JD_ID",otherBase.JD_ID);
							//创建WJ_ID为NULL的节点,以便进行节点拓展
							ArrayList tagArray = DynamicDataSetManager.GetInstance(userBase.YHM,_UserName).GetEntity(filter.ToString().
								StartsWith("Where")?filter.ToString().Replace("Where",""):filter.ToString(),new TagEntity());
							if(tagArray != null && tagArray.Count>0)
							{
								TagEntityBase tagBase = tagArray[0] as TagEntityBase;
								tagBase.YHM = userBase.YHM;
								AppendShareNode(tagBase,e.Node);
							}
						}
					}
					//拓展树节点
					else if(e.Node.Tag is TagEntityBase)
					{
						// A folder node loads its children from its owner's data set, with the
						// owner's YHM copied onto each child. AppendShareNode also loads their
						// subtrees.
						TagEntityBase tagBase = e.Node.Tag as TagEntityBase;
						NetDiskSQLFilter filter = new NetDiskSQLFilter();
						filter.EqualTo("ML_ID",tagBase.ML_ID).EqualTo("XT_ID",tagBase.XT_ID).
							EqualTo("SJJD_ID",tagBase.JD_ID).And(new NetDiskSQLFilter().IsNull("WJ_ID").
							OrEqualTo("WJ_ID",0));
						ArrayList tagArray = DynamicDataSetManager.GetInstance(tagBase.YHM,_UserName).GetEntity(filter.ToString().
							StartsWith("Where")?filter.ToString().Replace("Where",""):filter.ToString(),new TagEntity());
						for(int index = 0;index<tagArray.Count;index++)
						{
							TagEntityBase newBase = tagArray[index] as TagEntityBase;
							newBase.YHM = tagBase.YHM;
							AppendShareNode(newBase,e.Node);
						}
					}
				}
			}
			catch(Exception ex)
			{
				ErrorManagerBox.Show("ECSC0430032E",ex);
			}
		}

		void fileTransfer_TransferComplated(string localfile, string ftpfile)
		{
			try
			{
				TreeListNode currentNode = mySourceTree.FocusedNode;

				if(currentNode != null && currentNode.Tag != null)
				{
					if(currentNode.Tag is TagEntityBase)
					{
						
						//添加实体类
						TagEntityBase tagBase = currentNode.Tag as TagEntityBase;
						FileEntityBase fileBase = new FileEntityBase();
						fileBase.WJ_ID = DynamicDataSetManager.GetInstance(tagBase.YHM,_UserName).GetNewNodeId(new FileEntity());
						fileBase.VERSION = System.Guid.NewGuid().ToString();
						fileBase.WJLX = 0;
						fileBase.WJMC = ftpfile;//新增文件路径
						fileBase.SCRQ = DateTime.Now;
						fileBase.SCZ = tagBase.YHM;
						fileBase.SOURCEURL = "ftp://"+ FTPServer + "/" + tagBase.YHM;
						//加入数据库
						DynamicDataSetManager.GetInstance(tagBase.YHM,_UserName).AddEntity(new FileEntity(),fileBase);					

						//添加节点
						TagEntityBase newTagBase = new TagEntityBase();
						newTagBase.JD_ID = DynamicDataSetManager.GetInstance(tagBase.YHM,_UserName).GetNewNodeId(new TagEntity());
						newTagBase.SJJD_ID = tagBase.JD_ID;
						newTagBase.JDBT = Path.GetFileName(localfile);
						newTagBase.GNSM = "";
						newTagBase.SFXS = "是";
						newTagBase.JDXSSX = 0;
						newTagBase.ML_ID = tagBase.ML_ID;
						newTagBase.XT_ID = tagBase.XT_ID;
						newTagBase.ZYID = "";
						newTagBase.WJ_ID = fileBase.WJ_ID;
						
						DynamicDataSetManager.GetInstance(tagBase.YHM,_UserName).AddEntity(new TagEntity(),newTagBase);
					}

					this.RefreshNode();
				}
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		void fileTransfer_NeedCreatFolder(string folderName, string pFolderName)
		{
		}
		void fileTransfer_NodeAddData(string fileName, string guidName, string url, string pFolderName)
		{
		}
		void fileTransfer_filesTransferOver()
		{
			this.RefreshNode();
		}
		/// <summary>
		/// 通过JD_ID获取节点
		/// </summary>
		/// <param name="vjdid"></param>
		/// <param name="vNode"></param>
		/// <returns></returns>
		private DevExpress.XtraTreeList.Nodes.TreeListNode FindNodeByJDID(int vjdid,DevExpress.XtraTreeList.Nodes.TreeListNode vNode)
		{
			// Depth-first search for the first node whose TagEntityBase has JD_ID equal to vjdid.
			// vNode itself is never compared, only its descendants; a null vNode searches from the
			// roots. Example: with roots A(JD_ID 1) and B(2), where A has child C(3), looking for
			// 3 from null checks A, then C and returns C.
			DevExpress.XtraTreeList.Nodes.TreeListNodes nodes = null;

			try
			{
				if(vNode == null)
					nodes = mySourceTree.Nodes;
				else
					nodes = vNode.Nodes;

				foreach(DevExpress.XtraTreeList.Nodes.TreeListNode node in nodes)
				{
					object tag = node.Tag;
					if(tag is TagEntityBase )
					{
						TagEntityBase tBase = (TagEntityBase)node.Tag;
						if(tBase.JD_ID.Equals(vjdid))
						{
							return node;
						}
					}
					DevExpress.XtraTreeList.Nodes.TreeListNode fNode = FindNodeByJDID(vjdid,node);
					if(fNode != null)
						return fNode;				
				}
			}
			catch(Exception e)
			{
				ErrorManagerBox.Show("ECSC0430011E",e);
			}

			return null;
		}
		/// <summary>
		/// 取出路径中的目录名
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public string DirectoryName(string path)
		{
			// Returns the text after the last backslash. Without a backslash LastIndexOf gives -1,
			// so the whole string comes back; for example, "D:\\a\\b" gives "b".
			return path.Substring(path.LastIndexOf("\\")+1);
		}

		/// <summary>
		/// Designer setup. The order of imageList1 matters, because the code uses its indices
		/// directly: 0 folder, 1 sharing, 2 user.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetDiskTreeList));
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.shareTree = new DevExpress.XtraTreeList.TreeList();
            this.column1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.mySourceTree = new DevExpress.XtraTreeList.TreeList();
            this.column0 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.NewFolderBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.ReNameBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.DeleteBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.UpFileBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.SetShareBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.UpFolderBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.RefreshBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.upMySourceBtnItem = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.RefreshBtnIte = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu2 = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.shareTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mySourceTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu2)).BeginInit();
            this.SuspendLayout();
            // 
            // dockManager1
            // 
            this.dockManager1.Form = this;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanel1});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.dockPanel1.ID = new System.Guid("1713ed4b-e80b-4608-9c08-ea797dfdf9f5");
            this.dockPanel1.Location = new System.Drawing.Point(0, 183);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.Options.ShowCloseButton = false;
            this.dockPanel1.Size = new System.Drawing.Size(204, 200);
            this.dockPanel1.Text = "共享";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.shareTree);
            this.dockPanel1_Container.Location = new System.Drawing.Point(3, 25);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(198, 172);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // shareTree
            // 
            this.shareTree.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.shareTree.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.shareTree.Appearance.FocusedCell.Options.UseBackColor = true;
            this.shareTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.column1});
            this.shareTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shareTree.Location = new System.Drawing.Point(0, 0);
            this.shareTree.Name = "shareTree";
            this.shareTree.BeginUnboundLoad();
            this.shareTree.AppendNode(new object[] {
            "user"}, -1, 0, 0, 0);
            this.shareTree.AppendNode(new object[] {
            "demouser"}, 0, 0, 0, 2);
            this.shareTree.AppendNode(new object[] {
            "aaa"}, 1, 0, 0, 0);
            this.shareTree.AppendNode(new object[] {
            "bbb"}, 1, 0, 0, 0);
            this.shareTree.EndUnboundLoad();
            this.shareTree.OptionsBehavior.Editable = false;
            this.shareTree.OptionsView.ShowColumns = false;
            this.shareTree.OptionsView.ShowHorzLines = false;
            this.shareTree.OptionsView.ShowIndicator = false;
            this.shareTree.OptionsView.ShowVertLines = false;
            this.shareTree.Size = new System.Drawing.Size(198, 172);
            this.shareTree.StateImageList = this.imageList1;
            this.shareTree.TabIndex = 0;
            this.shareTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.shareTree_MouseDown);
            this.shareTree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.shareTree_FocusedNodeChanged);
            this.shareTree.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this.shareTree_BeforeExpand);
            // 
            // column1
            // 
            this.column1.Caption = "column1";
            this.column1.FieldName = "column1";
            this.column1.MinWidth = 73;
            this.column1.Name = "column1";
            this.column1.Visible = true;
            this.column1.VisibleIndex = 0;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "OpenedFolder.JPG");
            this.imageList1.Images.SetKeyName(1, "Sharing.JPG");
            this.imageList1.Images.SetKeyName(2, "user.ico");
            this.imageList1.Images.SetKeyName(3, "caidan.bmp");
            // 
            // mySourceTree
            // 
            this.mySourceTree.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.mySourceTree.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.mySourceTree.Appearance.FocusedCell.Options.UseBackColor = true;
            this.mySourceTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.column0});
            this.mySourceTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mySourceTree.Location = new System.Drawing.Point(0, 0);
            this.mySourceTree.Name = "mySourceTree";
            this.mySourceTree.BeginUnboundLoad();
            this.mySourceTree.AppendNode(new object[] {
            "aaa"}, -1, 0, 0, 0);
            this.mySourceTree.AppendNode(new object[] {
            "bbbb"}, 0, 0, 0, 0);
            this.mySourceTree.AppendNode(new object[] {
            "cccc"}, 0, 0, 0, 0);
            this.mySourceTree.EndUnboundLoad();
            this.mySourceTree.OptionsBehavior.Editable = false;
            this.mySourceTree.OptionsView.ShowColumns = false;
            this.mySourceTree.OptionsView.ShowHorzLines = false;
            this.mySourceTree.OptionsView.ShowIndicator = false;
            this.mySourceTree.OptionsView.ShowVertLines = false;
            this.mySourceTree.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.mySourceTree.Size = new System.Drawing.Size(204, 183);
            this.mySourceTree.StateImageList = this.imageList1;
            this.mySourceTree.TabIndex = 1;
            this.mySourceTree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.mySourceTree_FocusedNodeChanged);
            this.mySourceTree.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mySourceTree_MouseClick);
            // 
            // column0
            // 
            this.column0.Caption = "column0";
            this.column0.FieldName = "column0";
            this.column0.MinWidth = 55;
            this.column0.Name = "column0";
            this.column0.OptionsColumn.AllowEdit = false;
            this.column0.OptionsColumn.AllowMove = false;
            this.column0.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.column0.OptionsColumn.AllowSize = false;
            this.column0.OptionsColumn.AllowSort = false;
            this.column0.OptionsColumn.ShowInCustomizationForm = false;
            this.column0.Visible = true;
            this.column0.VisibleIndex = 0;
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.NewFolderBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.ReNameBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.DeleteBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.UpFileBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.SetShareBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.UpFolderBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.RefreshBtnItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.upMySourceBtnItem)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // NewFolderBtnItem
            // 
            this.NewFolderBtnItem.Caption = "新建目录";
            this.NewFolderBtnItem.Id = 0;
            this.NewFolderBtnItem.Name = "NewFolderBtnItem";
            this.NewFolderBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnItem_Click);
            // 
            // ReNameBtnItem
            // 
            this.ReNameBtnItem.Caption = "重命名";
            this.ReNameBtnItem.Id = 2;
            this.ReNameBtnItem.Name = "ReNameBtnItem";
            this.ReNameBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnItem_Click);
            // 
            // DeleteBtnItem
            // 
            this.DeleteBtnItem.Caption = "删除目录";
            this.DeleteBtnItem.Id = 1;
            this.DeleteBtnItem.Name = "DeleteBtnItem";
            this.DeleteBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnItem_Click);
            // 
            // UpFileBtnItem
            // 
            this.UpFileBtnItem.Caption = "上传文件";
            this.UpFileBtnItem.Id = 3;
            this.UpFileBtnItem.Name = "UpFileBtnItem";
            this.UpFileBtnItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            
            // 
            // SetShareBtnItem
            // 
            this.SetShareBtnItem.Caption = "设置共享";
            this.SetShareBtnItem.Id = 6;
            this.SetShareBtnItem.Name = "SetShareBtnItem";
            this.SetShareBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnItem_Click);
            // 
            // UpFolderBtnItem
            // 
            this.UpFolderBtnItem.Caption = "上传文件夹";
            this.UpFolderBtnItem.Id = 4;
            this.UpFolderBtnItem.Name = "UpFolderBtnItem";
            this.UpFolderBtnItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.UpFolderBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnItem_Click);
            // 
            // RefreshBtnItem
            // 
            this.RefreshBtnItem.Caption = "刷新";
            this.RefreshBtnItem.Id = 7;
            this.RefreshBtnItem.Name = "RefreshBtnItem";
            this.RefreshBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnItem_Click);
            // 
            // upMySourceBtnItem
            // 
            this.upMySourceBtnItem.Caption = "更新资源";
            this.upMySourceBtnItem.Id = 9;
            this.upMySourceBtnItem.Name = "upMySourceBtnItem";
            this.upMySourceBtnItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnItem_Click);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockManager = this.dockManager1;
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.NewFolderBtnItem,
            this.DeleteBtnItem,
            this.ReNameBtnItem,
            this.UpFileBtnItem,
            this.UpFolderBtnItem,
            this.SetShareBtnItem,
            this.RefreshBtnItem,
            this.RefreshBtnIte,
            this.upMySourceBtnItem});
            this.barManager1.MaxItemId = 10;
            // 
            // RefreshBtnIte
            // 
            this.RefreshBtnIte.Caption = "刷新";
            this.RefreshBtnIte.Id = 8;
            this.RefreshBtnIte.Name = "RefreshBtnIte";
            this.RefreshBtnIte.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RefreshBtnIte_ItemClick);
            // 
            // popupMenu2
            // 
            this.popupMenu2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.RefreshBtnIte)});
            this.popupMenu2.Manager = this.barManager1;
            this.popupMenu2.Name = "popupMenu2";
            // 
            // NetDiskTreeList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mySourceTree);
            this.Controls.Add(this.dockPanel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "NetDiskTreeList";
            this.Size = new System.Drawing.Size(204, 383);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.dockPanel1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.shareTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mySourceTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu2)).EndInit();
            this.ResumeLayout(false);

		}
		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraBars.Docking.DockManager dockManager1;
		/// <summary>
		/// The user's own folder tree, placed in the control's main area.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList mySourceTree;
		private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
		private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
		/// <summary>
		/// The shared-with-me tree, hosted in the bottom docked panel.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList shareTree;
		private System.Windows.Forms.ImageList imageList1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn column0;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.PopupMenu popupMenu1;
		private DevExpress.XtraBars.BarButtonItem NewFolderBtnItem;
		private DevExpress.XtraBars.BarButtonItem DeleteBtnItem;
		private DevExpress.XtraBars.BarButtonItem ReNameBtnItem;
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.BarButtonItem UpFolderBtnItem;
		private DevExpress.XtraBars.BarButtonItem UpFileBtnItem;
		private DevExpress.XtraBars.BarButtonItem SetShareBtnItem;
		private DevExpress.XtraBars.BarButtonItem RefreshBtnItem;
		private DevExpress.XtraTreeList.Columns.TreeListColumn column1;
		/// <summary>
		/// The share tree's refresh item in popupMenu2; it is separate from RefreshBtnItem, which
		/// reloads a node of the user's own tree.
		/// </summary>
		private DevExpress.XtraBars.BarButtonItem RefreshBtnIte;
		private DevExpress.XtraBars.PopupMenu popupMenu2;
		private DevExpress.XtraBars.BarButtonItem upMySourceBtnItem;
		#endregion
		protected override void Dispose( bool disposing )
		{
			// listViewForm is not owned by components, so it is disposed here explicitly unless it
			// has already been disposed.
			if( disposing && components != null )
			{
				if(listViewForm != null && !listViewForm.IsDisposed)
				{
					listViewForm.Dispose();
				}
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        //用于将本地的用户个人资源更新上去.
        private void UpMySourceMenuItem_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == XtraMessageBox.Show("要保存已创建的资源为一个新的版本吗？","提示",MessageBoxButtons.OKCancel))
            {
                string userResourceDir = SystemConst.vUserResourceDir + "\\" + UserName;
                if (File.Exists(userResourceDir + "\\NetDiskSource.xml"))
                {
                    System.Data.DataSet systemConfigTreeInfoDs = new System.Data.DataSet();
                    systemConfigTreeInfoDs.ReadXml(userResourceDir + "\\NetDiskSource.xml");
                    if (!systemConfigTreeInfoDs.GetXml().Equals(""))
                    {
        
                        string result = DataCommunications.DataCommunication.GetInstance().updateUserCustomConfigTreeinfo(UserName,
                            systemConfigTreeInfoDs.GetXml(), "NetDiskSource");
                    }
                }
                else
                {
                    XtraMessageBox.Show("没有找到要创建新版本的资源", "提示");
                }
            }
        }

        /// <summary>
        /// 将当前登录用户的资源更新到用户服务器上，在NetDiskTreeList对象初始化时做了校验，所以调用时不再做进一步校验
        /// </summary>
        public void UpMySource()
        {
            try
            {
                // needSubUserSource turns false when Initialize fails, and then this method does
                // nothing.
                if (needSubUserSource)
                {
                    NetDiskDynDataSetManager.DynamicDataSetManager.GetInstance(UserName,_UserName).UpMySource();
                }
            }
            catch (Exception e)
            {
                ErrorManagerBox.Show("ECSC0430033E", e);
            }
        }

		#region "Event"
		#endregion
        /// <summary>
        /// 是否需要从网盘将用户的资源下载下来，相应的，如果网络不存在，那么将关掉右侧菜单项目，并且左侧树形 结构也不需要提供。
        /// </summary>
        private bool needSubUserSource = true;

        /// <summary>
        /// Created in the constructor and holds the list view after Initialize; both focus handlers
        /// make it an MDI child when the main form allows it.
        /// </summary>
        private ListViewForm listViewForm = null;
        #region"IComponent"

        #endregion

        private void ApplyGlobalUIResource()
        {
            // Each caption is looked up for the current culture under the
            // "NetDiskLib.NetDiskTreeList" section, keyed by control and property name, and
            // overwrites the value set in InitializeComponent.
            this.dockPanel1.Text =
                Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture,
                                                       "NetDiskLib.NetDiskTreeList", "dockPanel1.Text");
            this.column1.Caption =
                Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture,
                                                       "NetDiskLib.NetDiskTreeList", "column1.Caption");
            this.column0.Caption =
                Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture,
                                                       "NetDiskLib.NetDiskTreeList", "column0.Caption");
            this.NewFolderBtnItem.Caption =
                Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture,
                                                       "NetDiskLib.NetDiskTreeList", "NewFolderBtnItem.Caption");
            this.ReNameBtnItem.Caption =
                Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture,
                                                                                             "NetDiskLib.NetDiskTreeList", "ReNameBtnItem.Caption");
            this.DeleteBtnItem.Caption =
                Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture,
                                                       "NetDiskLib.NetDiskTreeList", "DeleteBtnItem.Caption");
            this.UpFileBtnItem.Caption =
                Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture,
                                                       "NetDiskLib.NetDiskTreeList", "UpFileBtnItem.Caption");
            this.SetShareBtnItem.Caption =
                Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture,
                                                       "NetDiskLib.NetDiskTreeList", "SetShareBtnItem.Caption");
            this.UpFolderBtnItem.Caption =
                Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture,
                                                       "NetDiskLib.NetDiskTreeList", "UpFolderBtnItem.Caption");
            this.RefreshBtnItem.Caption =
                Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture,
                                                       "NetDiskLib.NetDiskTreeList", "RefreshBtnItem.Caption");
            this.upMySourceBtnItem.Caption =
                Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture,
                                                       "NetDiskLib.NetDiskTreeList", "upMySourceBtnItem.Caption");
            this.RefreshBtnIte.Caption =
                Global.GlobalResource.GetResourceValue(Global.GlobalCulture.CurrentCulture,
                                                       "NetDiskLib.NetDiskTreeList", "RefreshBtnIte.Caption");
        }
    }
}
