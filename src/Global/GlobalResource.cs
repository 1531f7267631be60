/*
 * Holds the UI culture and looks up interface strings in the embedded resource
 * NetDiskLib.Global.GlobalResource by joining class name and key.
 */
using System.Globalization;
using System.Resources;

namespace Global
{
    /// <summary>
    /// 界面使用的语言
    /// </summary>
    public static class GlobalCulture
    {
        public static CultureInfo CurrentCulture = CultureInfo.CurrentUICulture;
    }

    /// <summary>
    /// 界面文字资源，键为 类名.控件名.属性
    /// </summary>
    public static class GlobalResource
    {
        static readonly ResourceManager resources = new ResourceManager("NetDiskLib.Global.GlobalResource", typeof(GlobalResource).Assembly);

        public static string GetResourceValue(CultureInfo culture, string className, string key)
        {
            // E.g. className "ListViewForm" with key "btnOk.Text" looks up
            // "ListViewForm.btnOk.Text"; a missing key gives null.
            return resources.GetString(className + "." + key, culture);
        }
    }
}
