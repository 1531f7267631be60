/*
 * Modal text prompt: InputBox builds a private window with a label, a text box and OK and Cancel
 * buttons, shows it, and reads the text back before the window is disposed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NetDiskBase.AllForm
{
    /// <summary>
    /// 输入框
    /// </summary>
    public class InputBoxWindow : Form
    {
        private readonly TextBox textBox = new TextBox { Location = new Point(12, 32), Width = 260 };

        private InputBoxWindow(string title, string prompt, string defaultText)
        {
            Text = title;
            ClientSize = new Size(284, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            textBox.Text = defaultText;
            // A button with a DialogResult closes the modal window with that result when clicked,
            // so no click handlers are needed.
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(116, 64) };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(197, 64) };
            Controls.AddRange(new Control[] { new Label { Text = prompt, Location = new Point(12, 10), AutoSize = true }, textBox, ok, cancel });
            // Enter presses OK and Escape presses Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// 返回输入的文字；取消或文字为空时返回 null
        /// </summary>
        public static string InputBox(string title, string prompt, string defaultText)
        {
            using (InputBoxWindow window = new InputBoxWindow(title, prompt, defaultText))
            {
                // Empty text counts as a cancel, but text of only spaces is returned as typed.
                if (window.ShowDialog() == DialogResult.OK && window.textBox.Text != "")
                    return window.textBox.Text;
                return null;
            }
        }
    }
}
