/*
 * Collects name and value lines through AddVariable and shows them, after any exception message,
 * in an error box titled with the code.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace MessageManager
{
    /// <summary>
    /// 错误提示框：标题为错误代码，内容为异常信息或添加的变量
    /// </summary>
    public static class ErrorManagerBox
    {
        static readonly StringBuilder variables = new StringBuilder();

        public static void AddVariable(string name, string value)
        {
            variables.AppendLine(name + "：" + value);
        }

        public static void Show(string code)
        {
            Show(code, null);
        }

        public static void Show(string code, Exception e)
        {
            string text = (e == null ? "" : e.Message + Environment.NewLine) + variables;
            // Clearing after each Show keeps variables added for one box out of the next; the
            // buffer is static, so every caller shares it.
            variables.Length = 0;
            MessageBox.Show(text, code, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
