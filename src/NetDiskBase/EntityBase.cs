/*
 * Plain property classes that carry rows between the NetDiskSource tables, server queries and the
 * tree, list and download code; DynamicDataSetManager and NetDiskServiceManager fill them by
 * reflection, matching property names to column names.
 */
using System;
using NetDiskBase.NetDiskEntityType;

namespace NetDiskBase.EntityBase
{
    /// <summary>
    /// 节点：文件夹，或每个文件一个节点（WJ_ID 不为 0）
    /// </summary>
    public class TagEntityBase
    {
        /// <summary>
        /// Key of the tag table: DynamicDataSetManager finds rows to modify or delete by this
        /// value, and share records in GXJL refer to it.
        /// </summary>
        public int JD_ID { get; set; }
        public int SJJD_ID { get; set; }
        public string JDBT { get; set; }
        public string GNSM { get; set; }
        public string SFXS { get; set; }
        public int JDXSSX { get; set; }
        public int ML_ID { get; set; }
        public int XT_ID { get; set; }
        public string ZYID { get; set; }
        /// <summary>
        /// FilePropertityForm shows size, uploader and date from the FileEntity row with this same
        /// WJ_ID.
        /// </summary>
        public int WJ_ID { get; set; }
        /// <summary>节点所有者</summary>
        public string YHM { get; set; }
        /// <summary>本节点已共享给他人</summary>
        public bool IsSharedNode { get; set; }
        /// <summary>他人共享给当前用户的节点</summary>
        public bool IsOtherSharedNode { get; set; }
    }

    /// <summary>
    /// 上传的文件
    /// </summary>
    public class FileEntityBase
    {
        public int WJ_ID { get; set; }
        public string VERSION { get; set; }
        public int WJLX { get; set; }
        public string WJMC { get; set; }
        public DateTime SCRQ { get; set; }
        public string SCZ { get; set; }
        public string SOURCEURL { get; set; }
        /// <summary>
        /// Kept as text and shown by FilePropertityForm followed by a bytes label.
        /// </summary>
        public string WJDX { get; set; }
    }

    /// <summary>
    /// Filled by NetDiskServiceManager.ToEntities and by SetShareForm; its property names must
    /// match the columns of the query that fills it.
    /// </summary>
    public class UserEntityBase
    {
        public string YHM { get; set; }
        public string YHMQC { get; set; }
    }

    /// <summary>
    /// 他人共享给当前用户的文件夹
    /// </summary>
    public class OtherShareToOwnBase
    {
        public int ML_ID { get; set; }
        public int XT_ID { get; set; }
        public int JD_ID { get; set; }
    }

    public class DownloadFileEntityBase
    {
        public string EntityName { get; set; }
        public NetDiskDownloadEntityType EntityType { get; set; }
        public string LocalDir { get; set; }
        public string LocalFileName { get; set; }
        public string UrlPath { get; set; }
    }
}
