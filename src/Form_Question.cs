/*
 * Runs one review round. ask stores the word list, starts at the first word and shows its Chinese.
 * Each OK click, or Enter through AcceptButton, grades the typed English, records the score
 * through Reference and moves to the next word. After the last word the form hides and the hall's
 * table is refreshed. The Known button passes the word now being asked to the remove-known form.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace RIDMaid_Reviewer
{
    // 提问界面: 显示中文, 输入英文
    public class Form_Question : Form
    {
        public Label lab_question = new Label { AutoSize = true };
        public TextBox text_answer = new TextBox { Width = 200 };
        public Button btn_ok = new Button { Text = "OK" };
        public Button btn_known = new Button { Text = "Known" };
        public Label lab_result = new Label { AutoSize = true };
        List<Word> words;
        /// <summary>
        /// Position in words of the word being asked; ask resets it to 0.
        /// </summary>
        int current;

        public Form_Question()
        {
            Text = "Question";
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            flow.Controls.AddRange(new Control[] { lab_question, text_answer, btn_ok, btn_known, lab_result });
            Controls.Add(flow);
            AcceptButton = btn_ok;
            btn_ok.Click += btn_ok_Click;
            btn_known.Click += (s, e) => Reference.form_removeKnown.show(words[current]);
            // Closing only hides the form, so the same instance can be shown again by the next ask
            // instead of being disposed.
            FormClosing += (s, e) => { e.Cancel = true; Hide(); };
        }

        public void ask(List<Word> words)
        {
            this.words = words;
            current = 0;
            lab_result.Text = "";
            showCurrent();
            Show();
        }

        private void showCurrent()
        {
            lab_question.Text = words[current].chinese;
            text_answer.Text = "";
            text_answer.Focus();
        }

        private void btn_ok_Click(object sender, System.EventArgs e)
        {
            Word word = words[current];
            // The answer is trimmed but must otherwise match exactly, case included: " dog "
            // scores 1 for dog, while "Dog" scores 0.
            int score = text_answer.Text.Trim() == word.english ? 1 : 0;
            Reference.recordResault(word, score);
            lab_result.Text = score == 1 ? "Right" : "Wrong: " + word.english;
            if (++current < words.Count) showCurrent();
            else
            {
                // 最后一个词之后刷新总界面的准确率
                Hide();
                Reference.refreshTable();
            }
        }
    }
}
