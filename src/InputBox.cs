/*
 * Modal name prompt. The OK button's DialogResult ends ShowDialog with OK, and AcceptButton lets
 * Enter do the same. The caller reads text_input afterwards.
 */
using System.Windows.Forms;

namespace RIDMaid_Reviewer
{
    // 输入名字的对话框 (ShowDialog)
    public class InputBox : Form
    {
        public TextBox text_input = new TextBox { Width = 200 };
        public Button btn_ok = new Button { Text = "OK", DialogResult = DialogResult.OK };

        public InputBox()
        {
            Text = "Name";
            Width = 340; Height = 100;
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill };
            flow.Controls.AddRange(new Control[] { text_input, btn_ok });
            Controls.Add(flow);
            AcceptButton = btn_ok;
        }
    }
}
