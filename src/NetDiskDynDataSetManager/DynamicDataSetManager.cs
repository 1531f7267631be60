/*
 * Keeps one NetDiskSource DataSet per owner and login user, built with TagEntity and FileEntity
 * columns and loaded from the local working copy or the server. GetEntity and
 * GetTagEntityWithShareInfo turn filtered rows into entity objects; AddEntity, ModifyEntity and
 * DeleteEntity change rows and then write the whole set to the owner's working copy, and
 * UpMySource sends it to the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using DataCommunications;
using NetDiskBase.EntityBase;
using NetDiskBase.NetDiskEntityType;
using PublicVariable;

namespace NetDiskDynDataSetManager
{
    /// <summary>
    /// 一个用户的网盘数据 NetDiskSource（表 TagEntity、FileEntity）。
    /// 登录用户自己的：本地工作副本，没有则取服务器上保存的副本；他人的：该用户最近一次“更新资源”发送的副本
    /// </summary>
    public class DynamicDataSetManager
    {
        /// <summary>
        /// Instances are never removed, so each keeps the data it loaded for the life of the
        /// process.
        /// </summary>
        private static readonly Dictionary<string, DynamicDataSetManager> instances = new Dictionary<string, DynamicDataSetManager>();
        private readonly string owner;
        private readonly string loginUser;
        private readonly DataSet dataSet = new DataSet("NetDiskSource");

        /// <summary>
        /// 每个所有者一个实例（对每个登录用户）
        /// </summary>
        public static DynamicDataSetManager GetInstance(string owner, string loginUser)
        {
            // The newline keeps pairs apart, e.g. owner "ab" with user "c" and owner "a" with user
            // "bc".
            string key = owner + "\n" + loginUser;
            if (!instances.ContainsKey(key))
                instances[key] = new DynamicDataSetManager(owner, loginUser);
            return instances[key];
        }

        private DynamicDataSetManager(string owner, string loginUser)
        {
            this.owner = owner;
            this.loginUser = loginUser;
            foreach (NetDiskEntity type in new NetDiskEntity[] { new TagEntity(), new FileEntity() })
            {
                DataTable table = dataSet.Tables.Add(type.TableName);
                foreach (string column in type.Columns)
                    table.Columns.Add(column, type.EntityClass.GetProperty(column).PropertyType);
            }
            if (owner == loginUser && File.Exists(WorkingCopy))
            {
                // IgnoreSchema keeps the columns built above and drops XML elements that match
                // none of them.
                dataSet.ReadXml(WorkingCopy, XmlReadMode.IgnoreSchema);
                return;
            }
            // Used for other owners, and for the login user when no working copy exists; with no
            // stored row the tables stay empty.
            DataTable stored = DataCommunication.GetInstance().Query("SELECT XML FROM YHPZ WHERE YHM = @p0 AND MC = @p1", owner, "NetDiskSource");
            if (stored.Rows.Count > 0)
                dataSet.ReadXml(new StringReader((string)stored.Rows[0][0]), XmlReadMode.IgnoreSchema);
        }

        private string WorkingCopy
        {
            get { return Path.Combine(Path.Combine(SystemConst.vUserResourceDir, owner), "NetDiskSource.xml"); }
        }

        public ArrayList GetEntity(string filter, NetDiskEntity type)
        {
            ArrayList result = new ArrayList();
            // filter is a DataTable.Select expression such as "WJ_ID = 7"; an empty filter selects
            // every row.
            foreach (DataRow row in dataSet.Tables[type.TableName].Select(filter))
            {
                object entity = Activator.CreateInstance(type.EntityClass);
                foreach (string column in type.Columns)
                    if (row[column] != DBNull.Value)
                        type.EntityClass.GetProperty(column).SetValue(entity, row[column], null);
                TagEntityBase tag = entity as TagEntityBase;
                if (tag != null)
                {
                    // These values are not columns, so they come from the manager rather than the
                    // row.
                    tag.YHM = owner;
                    tag.IsOtherSharedNode = owner != loginUser;
                }
                result.Add(entity);
            }
            return result;
        }

        /// <summary>
        /// 同 GetEntity，并按服务器上的共享记录设置 IsSharedNode
        /// </summary>
        public ArrayList GetTagEntityWithShareInfo(string filter, NetDiskEntity type)
        {
            ArrayList result = GetEntity(filter, type);
            List<int> shared = new List<int>();
            foreach (DataRow row in DataCommunication.GetInstance().Query("SELECT DISTINCT JD_ID FROM GXJL WHERE YHM = @p0", owner).Rows)
                shared.Add(Convert.ToInt32(row[0]));
            // The cast needs type to describe tags; rows of FileEntity would throw here.
            foreach (TagEntityBase tag in result)
                tag.IsSharedNode = shared.Contains(tag.JD_ID);
            return result;
        }

        /// <summary>
        /// 服务器序列产生的新 ID，所有用户之间唯一
        /// </summary>
        public int GetNewNodeId(NetDiskEntity type)
        {
            // One server sequence serves every entity type.
            return Convert.ToInt32(DataCommunication.GetInstance().Query("SELECT nextval('NETDISK_ID_SEQ')").Rows[0][0]);
        }

        public void AddEntity(NetDiskEntity type, object entity)
        {
            DataTable table = dataSet.Tables[type.TableName];
            DataRow row = table.NewRow();
            Fill(type, row, entity);
            table.Rows.Add(row);
            // Each change is written to the local working copy at once; the server copy changes
            // only through UpMySource.
            Save();
        }

        public void ModifyEntity(NetDiskEntity type, object entity)
        {
            Fill(type, Find(type, entity), entity);
            Save();
        }

        public void DeleteEntity(NetDiskEntity type, object entity)
        {
            Find(type, entity).Delete();
            Save();
        }

        /// <summary>
        /// 把工作副本发送到服务器
        /// </summary>
        public void UpMySource()
        {
            DataCommunication.GetInstance().updateUserCustomConfigTreeinfo(owner, dataSet.GetXml(), "NetDiskSource");
        }

        private static void Fill(NetDiskEntity type, DataRow row, object entity)
        {
            foreach (string column in type.Columns)
                row[column] = type.EntityClass.GetProperty(column).GetValue(entity, null) ?? DBNull.Value;
        }

        private DataRow Find(NetDiskEntity type, object entity)
        {
            string key = type.Columns[0];
            // Matches on the first column, e.g. "JD_ID = 42"; no match makes [0] throw, and
            // duplicate keys resolve to the first row.
            return dataSet.Tables[type.TableName].Select(key + " = " + type.EntityClass.GetProperty(key).GetValue(entity, null))[0];
        }

        private void Save()
        {
            dataSet.AcceptChanges();
            // Creates the owner's folder on the first save; does nothing if it exists.
            Directory.CreateDirectory(Path.GetDirectoryName(WorkingCopy));
            dataSet.WriteXml(WorkingCopy);
        }
    }
}
