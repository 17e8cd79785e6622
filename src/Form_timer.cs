/*
 * Runs timed review of one list. Start stores the selected drawer, sets the interval and asks a
 * round at once. Every Tick then asks another round of that drawer's words, shuffled by
 * Reference.RandomSort, through the question form. Pressing the button while the timer runs stops
 * it.
 */
using System.Windows.Forms;

namespace RIDMaid_Reviewer
{
    // 计时界面: 每隔num_minutes分钟复习一次抽屉
    public class Form_timer : Form
    {
        public ListBox list_drawer = new ListBox { Dock = DockStyle.Fill };
        public NumericUpDown num_minutes = new NumericUpDown { Minimum = 1, Maximum = 1440, Value = 10 };
        public Button btn_start = new Button { Text = "Start" };
        Timer timer = new Timer();
        drawer reviewing;   // refreshWarehouse clears the selection, so the drawer itself is kept

        public Form_timer()
        {
            Text = "Review";
            var flow = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            flow.Controls.AddRange(new Control[] { new Label { Text = "Minutes", AutoSize = true }, num_minutes, btn_start });
            Controls.AddRange(new Control[] { list_drawer, flow });
            btn_start.Click += btn_start_Click;
            timer.Tick += (s, e) => round();
            FormClosing += (s, e) => { e.Cancel = true; Hide(); };
        }

        private void btn_start_Click(object sender, System.EventArgs e)
        {
            if (timer.Enabled)
            {
                timer.Stop();
                btn_start.Text = "Start";
                return;
            }
            if (list_drawer.SelectedIndex < 0) return;
            reviewing = Reference.warehouse[list_drawer.SelectedIndex];
            // Minutes become milliseconds: 10 gives 600000, and the 1440 maximum gives 86400000,
            // which fits in int.
            timer.Interval = (int)num_minutes.Value * 60000;
            timer.Start();
            btn_start.Text = "Stop";
            // The first round is asked now, not one interval later.
            round();
        }

        // 复习一轮
        private void round()
        {
            // An empty drawer asks nothing, so ask never indexes an empty list.
            if (reviewing.words.Count > 0)
                Reference.form_question.ask(Reference.RandomSort(reviewing.words));
        }
    }
}
