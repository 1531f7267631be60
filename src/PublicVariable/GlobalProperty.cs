/*
 * Process-wide settings: a name-to-object store the shell fills, the user resource directory, and
 * values from SystemInfo.xml in the program directory, loaded once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace PublicVariable
{
    /// <summary>
    /// 桌面外壳登记的全局属性，如主窗体 IMainForm
    /// </summary>
    public class GlobalProperty
    {
        static readonly GlobalProperty instance = new GlobalProperty();
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public static GlobalProperty GetInstance()
        {
            return instance;
        }

        public object GetPropertyValue(string name)
        {
            object value;
            // A name never set gives null.
            properties.TryGetValue(name, out value);
            return value;
        }

        public void SetPropertyValue(string name, object value)
        {
            // Setting a name again replaces its value.
            properties[name] = value;
        }
    }

    public static class SystemConst
    {
        /// <summary>
        /// 用户资源目录，每个用户一个子目录
        /// </summary>
        public static string vUserResourceDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserResource");
    }

    /// <summary>
    /// 读取程序目录下的 SystemInfo.xml
    /// </summary>
    public class ParseSystemInfo
    {
        static ParseSystemInfo instance;
        readonly XmlDocument document = new XmlDocument();

        /// <summary>
        /// A missing or malformed file throws out of GetInstance; instance stays null, so the next
        /// call tries again.
        /// </summary>
        ParseSystemInfo()
        {
            document.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SystemInfo.xml"));
        }

        public static ParseSystemInfo GetInstance()
        {
            return instance ?? (instance = new ParseSystemInfo());
        }

        public string GetValueByKey(string key)
        {
            // Reads a direct child element of the root, e.g. <DbConnection>text</DbConnection>
            // gives "text"; a missing element gives null.
            XmlNode node = document.DocumentElement[key];
            return node == null ? null : node.InnerText;
        }
    }
}
