/*
 * Drives the forms and Reference directly with xUnit. reset rebuilds the shared lists and history
 * and reselects Warehouse, useTempDirectory gives file tests their own working folder, and rows
 * and lists read back what the hall shows. Most tests press buttons with PerformClick, then check
 * the warehouse, the history and the labels. Together they cover loading, saving, list and word
 * editing, sorting, review rounds and the clip helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RIDMaid_Reviewer;
using Xunit;

// Reference's state is static, so every test is in this one class and they run one after another.
public class ReviewerTests
{
    static Form_hall hall => Reference.form_hall;

    // Fresh lists "Warehouse" and the given ones, no scores, list 0 shown in descending order.
    static void reset(params string[] names)
    {
        // With no selection, the radio change below refreshes nothing against the old lists.
        // Selecting 0 at the end then refreshes the table for the new ones.
        hall.list_drawer.SelectedIndex = -1;
        hall.radio_descending.Checked = true;
        Reference.warehouse = new List<drawer> { new drawer("Warehouse") };
        foreach (string name in names) Reference.warehouse.Add(new drawer(name));
        Reference.history = new List<record>();
        Reference.refreshWarehouse();
        hall.list_drawer.SelectedIndex = 0;
        hall.Show();
    }

    /// <summary>
    /// Each call makes a new random folder, so data files written by one test are not found by
    /// another.
    /// </summary>
    static void useTempDirectory() =>
        Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    /// <summary>
    /// Column 0 holds each row's English text.
    /// </summary>
    static string[] rows() => hall.dataGridView.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();

    static string[] lists() => hall.list_drawer.Items.Cast<string>().ToArray();

    [Fact]
    public void StartLoadsListsAndTableFromTheDataFiles()
    {
        reset("Old");
        useTempDirectory();
        // With nothing selected, start's selection of index 0 is a change and refreshes the table.
        hall.list_drawer.SelectedIndex = -1;
        // The new folder has no data files, and the test expects the lists from reset to stay.
        Program.start();   // first run: no files
        Assert.Equal(new[] { "Warehouse", "Old" }, lists());

        File.WriteAllText(Environment.CurrentDirectory + ".\\Data.json",
            "[{\"name\":\"Warehouse\",\"words\":[{\"english\":\"apple\",\"chinese\":\"苹果\"}]},{\"name\":\"Fruit\",\"words\":[]}]");
        File.WriteAllText(Environment.CurrentDirectory + ".\\History.json",
            "[{\"word\":{\"english\":\"apple\",\"chinese\":\"苹果\"},\"score\":[1,0]}]");
        hall.list_drawer.SelectedIndex = -1;
        Program.start();
        Assert.Equal(new[] { "Warehouse", "Fruit" }, lists());
        Assert.Equal(0, hall.list_drawer.SelectedIndex);
        // The loaded Warehouse holds one word, so there is one row and the word count label reads
        // 1.
        Assert.Equal(new[] { "apple" }, rows());
        Assert.Equal("1", hall.lab_wordInfo.Text);
        Assert.Equal(new[] { 1, 0 }, Reference.findHistory(new Word("apple", "苹果")));
    }

    [Fact]
    public void SaveThenLoadKeepsListsAndScores()
    {
        reset("Fruit");
        useTempDirectory();
        Reference.warehouse[1].words.Add(new Word("pear", "梨"));
        Reference.recordResault(new Word("pear", "梨"), 1);
        Reference.saveData();
        // reset empties the lists and history in memory, so what follows can only come from the
        // saved files.
        reset();
        Reference.loadData();
        Assert.Equal("pear", Reference.warehouse[1].words[0].english);
        Assert.Equal(new[] { 1 }, Reference.findHistory(new Word("pear", "梨")));
    }

    [Fact]
    public void NewListTakesTheNameFromTheInputBox()
    {
        reset();
        string typed = "Verbs";
        // ShowDialog blocks, so the answer is given from the Shown event. The click is queued with
        // BeginInvoke so that it runs inside the dialog's own message loop.
        EventHandler answer = (s, e) => { Reference.inputBox.text_input.Text = typed; Reference.inputBox.BeginInvoke((Action)Reference.inputBox.btn_ok.PerformClick); };
        Reference.inputBox.Shown += answer;
        hall.btn_newDrawer.PerformClick();
        // The second dialog is answered with an empty name, which must add no list.
        typed = "";
        hall.btn_newDrawer.PerformClick();
        // Unhooked because every test shares the input box.
        Reference.inputBox.Shown -= answer;
        Assert.Equal(new[] { "Warehouse", "Verbs" }, lists());
    }

    [Fact]
    public void RemoveListRemovesTheSelectedOne()
    {
        reset("A", "B");
        Reference.newWord(new Word("apple", "苹果"));
        hall.list_drawer.SelectedIndex = 2;
        // The button selects Warehouse, then removes list 2 (B).
        hall.btn_removeDrawer.PerformClick();
        Assert.Equal(new[] { "Warehouse", "A" }, lists());
        Assert.Equal(0, hall.list_drawer.SelectedIndex);
        // the selected list is the last one: the selection moves to the new last list
        hall.list_drawer.SelectedIndex = 1;
        // Called directly, so the selection is still on the list being removed.
        Reference.removeDrawer(1);
        Assert.Equal(0, hall.list_drawer.SelectedIndex);
        Assert.Equal(new[] { "apple" }, rows());
    }

    [Fact]
    public void TableFollowsTheSortOrder()
    {
        reset();
        // Added as b, c, a, so neither sort order matches the order of insertion.
        foreach (string english in new[] { "b", "c", "a" }) Reference.newWord(new Word(english, english));
        Assert.Equal(new[] { "c", "b", "a" }, rows());
        hall.radio_ascending.Checked = true;
        Assert.Equal(new[] { "a", "b", "c" }, rows());
    }

    [Fact]
    public void RefreshRemovesDuplicatesAndAccuracyNeedsMoreThan20Scores()
    {
        reset();
        Reference.newWord(new Word("one", "一"));
        // An identical pair is added only once. The same English with a different Chinese counts
        // as a separate word, which makes 2.
        Reference.newWord(new Word("one", "一"));
        Reference.newWord(new Word("one", "二"));
        Assert.Equal(2, Reference.warehouse[0].words.Count);
        for (int i = 0; i < 20; i++) Reference.recordResault(new Word("one", "一"), 1);
        Reference.refreshTable();
        // Twenty scores are not yet enough for an accuracy figure.
        Assert.Equal("Not enough data", hall.lab_accuracyInfo.Text);
        Reference.recordResault(new Word("one", "二"), 0);
        Reference.refreshTable();
        // A 21st score, a 0 for the other word, makes the figure appear.
        Assert.Equal("50%", hall.lab_accuracyInfo.Text);
    }

    [Fact]
    public void ClipAndNextSymPosFollowTheirComments()
    {
        // clip takes a start index and a length: three characters of abcde from index 1 are bcd.
        Assert.Equal("bcd", Reference.clip("abcde", 1, 3));
        Assert.Equal("bc", Reference.clip("a[bc]d", 0, '[', ']'));
        // With both flags true, the delimiters are kept.
        Assert.Equal("[bc]", Reference.clip("a[bc]d", 0, '[', ']', true, true));
        // From position 2 the ']' is at 3. A symbol missing from the text throws instead of giving
        // a position.
        Assert.Equal(3, Reference.nextSymPos("a[b]", 2, ']'));
        Assert.Throws<IndexOutOfRangeException>(() => Reference.nextSymPos("a[b]", 0, '#'));
    }

    [Fact]
    public void NewWordGoesIntoTheCheckedListsOrIntoWarehouse()
    {
        reset("A", "B");
        Form_newWord form = Reference.form_newWord;
        form.Show();
        form.text_english.Text = "dog";
        form.btn_add.PerformClick();   // Chinese is empty
        form.text_chinese.Text = "狗";
        // Item 2 is list B. With this check, the word goes to B only and not to Warehouse.
        form.list_addIn.SetItemChecked(2, true);
        form.btn_add.PerformClick();
        form.text_english.Text = "cat";
        form.text_chinese.Text = "猫";
        form.btn_add.PerformClick();
        Assert.Equal(new[] { "cat" }, Reference.warehouse[0].words.Select(w => w.english));
        Assert.Empty(Reference.warehouse[1].words);
        Assert.Equal(new[] { "dog" }, Reference.warehouse[2].words.Select(w => w.english));
        Assert.Equal("", form.text_english.Text);
    }

    [Fact]
    public void WordDetailShowsScoresAndAccuracy()
    {
        reset();
        Word word = new Word("sun", "太阳");
        Reference.recordResault(word, 0);
        Reference.recordResault(word, 1);
        Reference.form_wordDetail.show(word);
        Assert.Equal("sun", Reference.form_wordDetail.lab_english.Text);
        // Scores are listed oldest first. A 0 then a 1 gives 80%, because the newer right answer
        // counts more than the older wrong one.
        Assert.Equal("Scores: 0 1", Reference.form_wordDetail.lab_history.Text);
        Assert.Equal("Accuracy: 80%", Reference.form_wordDetail.lab_accuracy.Text);
    }

    [Fact]
    public void DeleteRemovesFromTheShownListAndFromWarehouseEverywhere()
    {
        reset("A", "B");
        foreach (drawer d in Reference.warehouse) d.words.Add(new Word("sky", "天"));
        hall.list_drawer.SelectedIndex = 1;
        Reference.form_wordDetail.show(new Word("sky", "天"));
        // With list A selected, Delete removes the word from A only.
        Reference.form_wordDetail.btn_delete.PerformClick();
        Assert.Equal(new[] { 1, 0, 1 }, Reference.warehouse.Select(d => d.words.Count));
        hall.list_drawer.SelectedIndex = 0;
        Reference.form_wordDetail.show(new Word("sky", "天"));
        // With Warehouse selected, the word goes from every list and the form hides.
        Reference.form_wordDetail.btn_delete.PerformClick();
        Assert.All(Reference.warehouse, d => Assert.Empty(d.words));
        Assert.False(Reference.form_wordDetail.Visible);
    }

    [Fact]
    public void ReviewRoundRecordsRightAndWrongAnswers()
    {
        reset("Animals");
        Reference.warehouse[1].words.AddRange(new[] { new Word("dog", "狗"), new Word("cat", "猫") });
        Form_timer timer = Reference.form_timer;
        Form_Question question = Reference.form_question;
        timer.Show();
        timer.list_drawer.SelectedIndex = 1;
        timer.btn_start.PerformClick();
        // Start asks the first round right away, so stopping at once leaves that round open and no
        // tick asks another.
        timer.btn_start.PerformClick();   // Stop: the first round is already asked
        Assert.True(question.Visible);
        // The order is shuffled, so the first word is found from the Chinese being shown.
        Word first = Reference.warehouse[1].words.First(w => w.chinese == question.lab_question.Text);
        Word second = Reference.warehouse[1].words.First(w => w != first);
        // Surrounding spaces are trimmed and still count as right.
        question.text_answer.Text = " " + first.english + " ";
        question.btn_ok.PerformClick();
        Assert.Equal("Right", question.lab_result.Text);
        Assert.Equal(second.chinese, question.lab_question.Text);
        question.text_answer.Text = "bird";
        question.btn_ok.PerformClick();
        Assert.Equal("Wrong: " + second.english, question.lab_result.Text);
        // After the last word, the question form hides itself.
        Assert.False(question.Visible);
        Assert.Equal(new[] { 1 }, Reference.findHistory(first));
        Assert.Equal(new[] { 0 }, Reference.findHistory(second));
    }

    [Fact]
    public void KnownRemovesTheWordFromTheCheckedListsOnly()
    {
        reset("A", "B");
        foreach (drawer d in Reference.warehouse) d.words.Add(new Word("sea", "海"));
        Reference.form_question.ask(new List<Word> { new Word("sea", "海") });
        // Known opens the remove form for the word being asked.
        Reference.form_question.btn_known.PerformClick();
        Assert.Equal("sea  海", Reference.form_removeKnown.lab_word.Text);
        // Only list A, item 1, is checked.
        Reference.form_removeKnown.list_removeFrom.SetItemChecked(1, true);
        Reference.form_removeKnown.btn_remove.PerformClick();
        Assert.Equal(new[] { 1, 0, 1 }, Reference.warehouse.Select(d => d.words.Count));
        // The round was never answered, so the shared question form is hidden by hand.
        Reference.form_question.Hide();
    }

    [Fact]
    public void HistoryKeepsThe20NewestScoresAndWeightsNewerOnesMore()
    {
        reset();
        Word word = new Word("moon", "月亮");
        // Scores 0 to 24 are recorded, and only the newest 20, 5 to 24, are kept.
        for (int i = 0; i < 25; i++) Reference.recordResault(word, i);
        Assert.Equal(Enumerable.Range(5, 20), Reference.findHistory(word));
        Reference.history = new List<record> { new record(new Word("moon", "月亮"), new List<int> { 0, 1 }) };
        // Two scores, 0 then 1, give 0.8, checked to five decimal places.
        Assert.Equal(0.8f, Reference.accuracyOfWord(word), 5);
    }
}
