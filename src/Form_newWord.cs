/*
 * Collects an English and Chinese pair and adds it through Reference.newWord. The word goes to
 * Warehouse when nothing is checked, or to the lists checked in list_addIn, whose item indices are
 * passed on as list indices. The form stays open for further words and only hides when closed.
 */
using System.Windows.Forms;

namespace RIDMaid_Reviewer
{
    // 新增词界面
    public class Form_newWord : Form
    {
        public TextBox text_english = new TextBox { Width = 200 };
        public TextBox text_chinese = new TextBox { Width = 200 };
        public CheckedListBox list_addIn = new CheckedListBox { CheckOnClick = true, Width = 200 };
        public Button btn_add = new Button { Text = "Add" };

        public Form_newWord()
        {
            Text = "New word";
            Height = 350;
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            flow.Controls.AddRange(new Control[] { new Label { Text = "English" }, text_english, new Label { Text = "Chinese" }, text_chinese, list_addIn, btn_add });
            Controls.Add(flow);
            AcceptButton = btn_add;
            btn_add.Click += btn_add_Click;
            FormClosing += (s, e) => { e.Cancel = true; Hide(); };
        }

        private void btn_add_Click(object sender, System.EventArgs e)
        {
            // Both texts must be non-empty. A click with either one missing adds nothing and keeps
            // what was typed.
            if (text_english.Text == "" || text_chinese.Text == "") return;
            Word word = new Word(text_english.Text, text_chinese.Text);
            // 没有勾选时加入总抽屉
            if (list_addIn.CheckedIndices.Count == 0) Reference.newWord(word);
            else Reference.newWord(word, list_addIn.CheckedIndices);
            text_english.Text = text_chinese.Text = "";
            // Focus returns to the English box, so words can be entered one after another with
            // Enter.
            text_english.Focus();
        }
    }
}
