/*
 * Describes each NetDiskSource table: a subclass names its entity class and column list, and its
 * own class name is the table name, which DynamicDataSetManager uses to build and read the tables.
 */
using System;
using NetDiskBase.EntityBase;

namespace NetDiskBase.NetDiskEntityType
{
    /// <summary>
    /// 实体类型：对应 NetDiskSource 中的表（与类型同名）和实体类，第一列为主键
    /// </summary>
    public abstract class NetDiskEntity
    {
        protected NetDiskEntity(Type entityClass, params string[] columns)
        {
            EntityClass = entityClass;
            Columns = columns;
        }

        public string TableName { get { return GetType().Name; } }
        public Type EntityClass { get; private set; }
        /// <summary>
        /// Each column must name a property of EntityClass, whose type becomes the column type; the
        /// first column is the key Find searches on.
        /// </summary>
        public string[] Columns { get; private set; }
    }

    public class TagEntity : NetDiskEntity
    {
        public TagEntity()
            : base(typeof(TagEntityBase), "JD_ID", "SJJD_ID", "JDBT", "GNSM", "SFXS", "JDXSSX", "ML_ID", "XT_ID", "ZYID", "WJ_ID")
        {
        }
    }

    public class FileEntity : NetDiskEntity
    {
        public FileEntity()
            : base(typeof(FileEntityBase), "WJ_ID", "VERSION", "WJLX", "WJMC", "SCRQ", "SCZ", "SOURCEURL", "WJDX")
        {
        }
    }

    public enum NetDiskDownloadEntityType
    {
        IsFile
    }
}
