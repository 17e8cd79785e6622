/*
 * Main window, with the drawer list on the left and a grid of the selected drawer's words.
 * Selecting a drawer and changing the sort order both lead to Reference.refreshTable, which fills
 * the grid and the two info labels. A grid row index and the selected list index together find a
 * word in Reference.warehouse. Program runs this form as the main window, so closing it ends the
 * program, and the data is saved at that point.
 */
using System.Windows.Forms;

namespace RIDMaid_Reviewer
{
    // 总界面: 抽屉列表和单词表
    public class Form_hall : Form
    {
        public ListBox list_drawer = new ListBox { Dock = DockStyle.Left };
        public DataGridView dataGridView = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        public RadioButton radio_ascending = new RadioButton { Text = "Ascending", AutoSize = true };
        /// <summary>
        /// Descending is the starting order. The tests expect words b, c, a to show as c, b, a here
        /// and as a, b, c with Ascending.
        /// </summary>
        public RadioButton radio_descending = new RadioButton { Text = "Descending", AutoSize = true, Checked = true };
        public Label lab_wordInfo = new Label { AutoSize = true };
        public Label lab_accuracyInfo = new Label { AutoSize = true };
        public Button btn_newDrawer = new Button { Text = "New list", AutoSize = true };
        public Button btn_removeDrawer = new Button { Text = "Remove list", AutoSize = true };
        public Button btn_newWord = new Button { Text = "New word", AutoSize = true };
        public Button btn_review = new Button { Text = "Review", AutoSize = true };

        public Form_hall()
        {
            Text = "Reviewer";
            Width = 700; Height = 500;
            dataGridView.Columns.Add("english", "English");
            dataGridView.Columns.Add("chinese", "Chinese");
            var flow = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            flow.Controls.AddRange(new Control[] { btn_newDrawer, btn_removeDrawer, btn_newWord, btn_review, radio_descending, radio_ascending,
                new Label { Text = "Words:", AutoSize = true }, lab_wordInfo, new Label { Text = "Accuracy:", AutoSize = true }, lab_accuracyInfo });
            Controls.AddRange(new Control[] { dataGridView, list_drawer, flow });

            list_drawer.SelectedIndexChanged += list_drawer_SelectedIndexChanged;
            // One handler on Ascending is enough: both radio buttons sit in the same panel, so
            // checking either one changes Ascending's Checked state and raises this event.
            radio_ascending.CheckedChanged += list_drawer_SelectedIndexChanged;
            dataGridView.CellDoubleClick += dataGridView_CellDoubleClick;
            btn_newDrawer.Click += btn_newDrawer_Click;
            btn_removeDrawer.Click += btn_removeDrawer_Click;
            btn_newWord.Click += (s, e) => Reference.form_newWord.Show();
            btn_review.Click += (s, e) => Reference.form_timer.Show();
            // Application.Run returns when this form closes, so lists and scores are written here.
            FormClosing += (s, e) => Reference.saveData();
        }

        // Items.Clear() in refreshWarehouse leaves no selection: refresh only when one is selected
        private void list_drawer_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (list_drawer.SelectedIndex >= 0) Reference.refreshTable();
        }

        private void btn_newDrawer_Click(object sender, System.EventArgs e)
        {
            Reference.inputBox.text_input.Text = "";
            // The box is cleared before it opens. An empty name, or closing the box without OK,
            // creates no list.
            if (Reference.inputBox.ShowDialog() == DialogResult.OK && Reference.inputBox.text_input.Text != "")
                Reference.newDrawer(Reference.inputBox.text_input.Text);
        }

        private void btn_removeDrawer_Click(object sender, System.EventArgs e)
        {
            // 总抽屉(index 0)不删除; 先选中0, 因为refreshWarehouse会恢复旧index
            int index = list_drawer.SelectedIndex;
            // An index below 1 covers both no selection (-1) and Warehouse (0), which is never
            // removed.
            if (index < 1) return;
            list_drawer.SelectedIndex = 0;
            Reference.removeDrawer(index);
        }

        // 行号即当前抽屉中单词的index
        private void dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a double-click on the header, which opens nothing.
            if (e.RowIndex >= 0)
                Reference.form_wordDetail.show(Reference.warehouse[list_drawer.SelectedIndex].words[e.RowIndex]);
        }
    }
}
