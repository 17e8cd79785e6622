/*
 * Removes a word being reviewed from chosen lists. show stores the word and labels it as English,
 * two spaces, Chinese. Remove passes the checked item indices to Reference.removeWord and hides.
 * The tests expect checking item 1 to remove the word from list 1 only.
 */
using System.Windows.Forms;

namespace RIDMaid_Reviewer
{
    // 从勾选的抽屉中删除已掌握的词
    public class Form_removeKnown : Form
    {
        public Label lab_word = new Label { AutoSize = true };
        public CheckedListBox list_removeFrom = new CheckedListBox { CheckOnClick = true, Width = 200 };
        public Button btn_remove = new Button { Text = "Remove" };
        Word word;

        public Form_removeKnown()
        {
            Text = "Known word";
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            flow.Controls.AddRange(new Control[] { lab_word, list_removeFrom, btn_remove });
            Controls.Add(flow);
            btn_remove.Click += btn_remove_Click;
            FormClosing += (s, e) => { e.Cancel = true; Hide(); };
        }

        public void show(Word word)
        {
            this.word = word;
            lab_word.Text = word.english + "  " + word.chinese;
            Show();
        }

        private void btn_remove_Click(object sender, System.EventArgs e)
        {
            Reference.removeWord(word, list_removeFrom.CheckedIndices);
            Hide();
        }
    }
}
