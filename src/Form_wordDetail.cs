/*
 * Shows one word's English, Chinese, score history and accuracy, each read from Reference when
 * show is called. Delete removes the word from the list selected in the hall, using the word
 * stored by show.
 */
using System.Windows.Forms;

namespace RIDMaid_Reviewer
{
    // 单词详情界面
    public class Form_wordDetail : Form
    {
        public Label lab_english = new Label { AutoSize = true };
        public Label lab_chinese = new Label { AutoSize = true };
        public Label lab_history = new Label { AutoSize = true };
        public Label lab_accuracy = new Label { AutoSize = true };
        public Button btn_delete = new Button { Text = "Delete" };
        Word word;

        public Form_wordDetail()
        {
            Text = "Word";
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            flow.Controls.AddRange(new Control[] { lab_english, lab_chinese, lab_history, lab_accuracy, btn_delete });
            Controls.Add(flow);
            btn_delete.Click += btn_delete_Click;
            FormClosing += (s, e) => { e.Cancel = true; Hide(); };
        }

        public void show(Word word)
        {
            this.word = word;
            lab_english.Text = word.english;
            lab_chinese.Text = word.chinese;
            lab_history.Text = "Scores: " + string.Join(" ", Reference.findHistory(word));
            // The fraction becomes a percent: 0.8 prints as "Accuracy: 80%".
            lab_accuracy.Text = "Accuracy: " + Reference.accuracyOfWord(word) * 100.0f + "%";
            Show();
        }

        // 在总抽屉中删除即从所有抽屉删除
        private void btn_delete_Click(object sender, System.EventArgs e)
        {
            // The hall's selected index sets the scope. With list 1 of three selected, the tests
            // expect word counts 1, 0, 1 afterwards.
            Reference.removeWord(word, Reference.form_hall.list_drawer.SelectedIndex);
            Hide();
        }
    }
}
