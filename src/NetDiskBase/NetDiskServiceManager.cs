/*
 * Reads a user's system record, sharers and shared folders from the server through
 * DataCommunication, turning result rows into entity objects by reflection in ToEntities;
 * PropertyCopyManager copies properties between two objects of one type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using DataCommunications;
using NetDiskBase.EntityBase;

namespace NetDiskBase
{
    public enum NetDiskQuaryType
    {
        BYUSERNAME
    }

    /// <summary>
    /// 从服务器查询用户的系统信息和共享信息
    /// </summary>
    public class NetDiskServiceManager
    {
        private readonly string userName;

        public NetDiskServiceManager(NetDiskQuaryType quaryType, string userName, string loginUser)
        {
            // Every query of this class is keyed on this name.
            this.userName = userName;
        }

        /// <summary>
        /// 用户的 ML_ID、XT_ID 和 KJID；用户不存在或服务器不可用时抛出异常
        /// </summary>
        public Dictionary<string, string> GetSysInfo()
        {
            DataTable table = DataCommunication.GetInstance().Query("SELECT ML_ID, XT_ID, KJID FROM YHXX WHERE YHM = @p0", userName);
            if (table.Rows.Count == 0)
                throw new Exception("用户不存在：" + userName);
            Dictionary<string, string> info = new Dictionary<string, string>();
            foreach (string key in new string[] { "ML_ID", "XT_ID", "KJID" })
                info[key] = Convert.ToString(table.Rows[0][key]);
            return info;
        }

        /// <summary>
        /// 共享了文件夹给本用户的用户
        /// </summary>
        public ArrayList GetAllShareUsers()
        {
            // GXJL holds one row per shared folder and recipient, with the sharer in YHM and the
            // recipient in GXYHM, so DISTINCT leaves one entry per sharer.
            return ToEntities(DataCommunication.GetInstance().Query(
                "SELECT DISTINCT U.YHM, U.YHMQC FROM GXJL G JOIN YHXX U ON U.YHM = G.YHM WHERE G.GXYHM = @p0 ORDER BY U.YHM", userName), typeof(UserEntityBase));
        }

        /// <summary>
        /// 共享给本用户的文件夹
        /// </summary>
        public ArrayList GetOtherShareToOwner()
        {
            return ToEntities(DataCommunication.GetInstance().Query(
                "SELECT ML_ID, XT_ID, JD_ID FROM GXJL WHERE GXYHM = @p0 ORDER BY JD_ID", userName), typeof(OtherShareToOwnBase));
        }

        /// <summary>
        /// Every public property of entityClass must be a column of the table, or the row lookup
        /// throws; a NULL in a column for an int property makes ChangeType throw.
        /// </summary>
        private static ArrayList ToEntities(DataTable table, Type entityClass)
        {
            ArrayList result = new ArrayList();
            foreach (DataRow row in table.Rows)
            {
                object entity = Activator.CreateInstance(entityClass);
                foreach (PropertyInfo property in entityClass.GetProperties())
                    property.SetValue(entity, Convert.ChangeType(row[property.Name], property.PropertyType), null);
                result.Add(entity);
            }
            return result;
        }
    }

    public static class PropertyCopyManager
    {
        /// <summary>
        /// 把源对象的可读写属性复制到目标对象
        /// </summary>
        public static void PropertyCopy<T>(T source, ref T target)
        {
            // Uses the properties of T rather than of the runtime type, and copies values
            // shallowly, so reference-typed properties end up shared by both objects.
            foreach (PropertyInfo property in typeof(T).GetProperties())
                if (property.CanRead && property.CanWrite)
                    property.SetValue(target, property.GetValue(source, null), null);
        }
    }
}
