/*
 * Holds the program's shared state as static members: the drawers of words, the per-word score
 * history and one instance of each form. It keeps the forms' drawer lists and the hall's word grid
 * in step with that state. Editing methods change the warehouse and then call refreshAll, which
 * dedupes, rebuilds the drawer lists and redraws the table for the selected drawer. Recorded
 * scores feed a weighted accuracy shown on the hall form. Data and history are saved to and loaded
 * from two JSON files, and text helpers cut substrings out between given characters.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace RIDMaid_Reviewer
{
    // 储存字符串数据的类
    class Reference
    {
        /// <summary>
        /// Each form is created once here and shared; the refresh methods write straight into their
        /// controls, so these instances must exist before any refresh runs.
        /// </summary>
        public static InputBox inputBox = new InputBox();
        public static Form_hall form_hall = new Form_hall();
        public static Form_timer form_timer = new Form_timer();
        /// <summary>
        /// Holds one record per distinct word, matched by value, not one per drawer.
        /// </summary>
        public static List<record> history = new List<record>();
        public static Form_newWord form_newWord = new Form_newWord();
        public static Form_Question form_question = new Form_Question();
        public static Form_wordDetail form_wordDetail = new Form_wordDetail();
        public static Form_removeKnown form_removeKnown = new Form_removeKnown();


        /// <summary>
        /// Drawer 0 is where newWord(Word) adds words, and removeWord(Word, int) treats it as
        /// standing for the whole store.
        /// </summary>
        public static List<drawer> warehouse = new List<drawer>()
        {
            new drawer("Warehouse")
        }; // the data of english and chinese words

        // 刷新全局数据
        public static void refreshAll()
        {
            // Order matters: the drawer list and its selection are rebuilt before refreshTable
            // reads SelectedIndex, and duplicates are removed before the grid is filled.
            refreshWarehouse();
            refreshDrawer();
            refreshTable();
        }

        // 刷新抽屉信息
        public static void refreshDrawer() {
            // Duplicates are found with Word.Equals, so two entries with the same english and
            // chinese count as one.
            for(int i = 0; i < warehouse.Count(); i++) {   // 在所有抽屉中
                for(int i1 = 0; i1 < warehouse[i].words.Count(); i1++) {        // 删除相同的词
                    for(int i2 = 0; i2 < warehouse[i].words.Count(); i2++) 
                        while(warehouse[i].words[i2].Equals(warehouse[i].words[i1]) && i2 != i1)    
                            warehouse[i].words.RemoveAt(i2--);
                }
            }
        }

        // 刷新抽屉列表
        public static void refreshWarehouse() {
            // The selection is saved because clearing the items resets it. It is restored
            // afterwards, capped at the last drawer so that removing a drawer does not leave an
            // index past the end.
            int selected = form_hall.list_drawer.SelectedIndex;  // 获得当前显示index

            // 清除所有抽屉
            form_hall.list_drawer.Items.Clear();
            form_timer.list_drawer.Items.Clear();
            form_newWord.list_addIn.Items.Clear();
            form_removeKnown.list_removeFrom.Items.Clear();

            // 重新写入
            foreach (drawer drawers in warehouse)    // 添加抽屉名
            {
                form_hall.list_drawer.Items.Add(drawers.name);  // 添加总界面
                form_timer.list_drawer.Items.Add(drawers.name); // 添加计时界面
                form_newWord.list_addIn.Items.Add(drawers.name);// 添加新增词界面
                form_removeKnown.list_removeFrom.Items.Add(drawers.name);
            }
            // 设定当前界面为选中index
            form_hall.list_drawer.SelectedIndex = Math.Min(selected, warehouse.Count - 1);
        }

        // 刷新表格数据
        public static void refreshTable() {
            form_hall.dataGridView.Rows.Clear();
            // 从废woprd表中导入
            sortDrawer(warehouse[form_hall.list_drawer.SelectedIndex]);
            if(form_hall.radio_ascending.Checked)
                warehouse[form_hall.list_drawer.SelectedIndex].words.Reverse();
            for (int i = 0; i < warehouse[form_hall.list_drawer.SelectedIndex].words.Count; i++)
                form_hall.dataGridView.Rows.Add(warehouse[form_hall.list_drawer.SelectedIndex].words[i].english,
                    warehouse[form_hall.list_drawer.SelectedIndex].words[i].chinese);

            // 刷新信息
            form_hall.lab_wordInfo.Text = "" + warehouse[form_hall.list_drawer.SelectedIndex].words.Count;
            form_hall.lab_accuracyInfo.Text = "Not enough data";
            // total counts all scores of the drawer's words and only decides whether a percentage
            // is shown. The percentage itself is the plain mean of per-word accuracy, where a word
            // with no history counts as 1.0: with 25 scores over two words at 1.0 and 0.5 it shows
            // 75%.
            int total = 0;
            float accuracy = 0.0f;
            float bottom = 0.0f;
            foreach (Word w in warehouse[form_hall.list_drawer.SelectedIndex].words) {
                total += findHistory(w).Count;
                bottom++;    // 权重算法的底数
                accuracy += accuracyOfWord(w);
            }
            if (total > 20)
                form_hall.lab_accuracyInfo.Text = (accuracy / bottom * 100.0f) + "%";
        }

        // 在字符串中获取一段子字符串
        public static string clip(string str, int begin, int end) {
            // end is inclusive: clip("abcdef", 1, 3) gives "bcd".
            return str.Substring(begin, end - begin + 1);
        }

        // 获得start之后以first为开头sedond为结尾的子字符串
        public static string clip(string str, int start, char begin, char end, bool head, bool tail)
        {
            int beginIndex = -1, endIndex = -1;  // 初始化
            // 获得开始和起始位置
            int i = start;
            // The end search carries on from the begin position, so when begin and end are the
            // same char, the same index is found for both.
            for (; i < str.Length; i++)
                if (str[i] == begin) { beginIndex = i; break; }
            for (; i < str.Length; i++)
                if (str[i] == end) { endIndex = i; break; }
            // Without head and tail the delimiters are dropped: in "x[ab]" with '[' and ']' the
            // indices 1 and 4 become 2 and 3, giving "ab". A delimiter that is not found keeps the
            // index -1.
            if (!head) beginIndex++;
            if (!tail) endIndex--;

            try
            {
                //获得中间的字符串
                return clip(str, beginIndex, endIndex);
            }
            catch (System.IndexOutOfRangeException)
            {
                throw new System.IndexOutOfRangeException();
            }
        }

        public static string clip(string str, int start, char begin, char end) {
            return clip(str, start, begin, end, false, false);
        }

        //查找第一个Sym字符开始的位置
        public static int nextSymPos(string str, int start, char sym) {
            for (int i = start; i < str.Length; i++)
                if (str[i] == sym) return i;
            // Thrown when sym does not occur from start onward.
            throw new System.IndexOutOfRangeException();
        }

        // 将传入的List乱序后返回
        public static List<T> RandomSort<T>(List<T> list)
        {
            // Builds a new list, so the input list keeps its order.
            var random = new Random();
            var newList = new List<T>();
            foreach (var item in list)
            {
                // Random.Next(1) returns 0, so the first item goes in at index 0. Each later item
                // is inserted at a random position up to and including the current count.
                newList.Insert(random.Next(newList.Count + 1), item);
            }
            return newList;
        }

        // 添加新词
        public static void newWord(Word word, CheckedListBox.CheckedIndexCollection indices) {
            // The same Word object is added to every checked drawer.
            foreach(int i in indices)   // 抽屉
                warehouse[i].words.Add(word);
            refreshAll();
        }
        public static void newWord(Word word) {
            warehouse[0].words.Add(word);
            refreshAll();
        }
        public static void newDrawer(string name)
        {
            warehouse.Add(new drawer(name));
            refreshAll();
        }
        public static void removeDrawer(int index) {
            warehouse.RemoveAt(index);
            refreshAll();
        }
        public static void removeWord(Word word, CheckedListBox.CheckedIndexCollection indices)
        {
            foreach (int i in indices)   // 抽屉
                for (int j = 0; j < warehouse[i].words.Count(); j++) if (warehouse[i].words[j].Equals(word))
                {
                    warehouse[i].words.RemoveAt(j);  // 删除
                }
            refreshAll();
        }
        public static void removeWord(Word word, int index) {   // index = 0  beacouse warehouse
            Console.Out.WriteLine(word.english+word.chinese);
            // Index 0 means the warehouse drawer, so the word is taken out of every drawer before
            // the loop below clears drawer index.
            if (index == 0) {
                foreach (drawer d in warehouse)
                    for (int i = 0; i < d.words.Count(); i++) if (d.words[i].Equals(word))
                        {
                            d.words.RemoveAt(i);  // 删除
                        }
            }
            for (int j = 0; j < warehouse[index].words.Count(); j++) 
                while (j < warehouse[index].words.Count() && warehouse[index].words[j].Equals(word)) 
                    warehouse[index].words.RemoveAt(j);  // 删除
            refreshAll();
        }

        // 加载数据
        public static void loadData() {
            // Both lists are replaced whole, so anything held in memory before is dropped; the
            // forms are not refreshed here.
            history = JsonConvert.DeserializeObject<List<record>>(File.ReadAllText(Environment.CurrentDirectory + ".\\History.json"));
            Console.Out.WriteLine();
            warehouse = JsonConvert.DeserializeObject<List<drawer>>(File.ReadAllText(Environment.CurrentDirectory + ".\\Data.json", Encoding.UTF8));
        }
        // 保存数据
        public static void saveData()
        {
            File.WriteAllText(Environment.CurrentDirectory + ".\\Data.json", JsonConvert.SerializeObject(warehouse));
            File.WriteAllText(Environment.CurrentDirectory + ".\\History.json", JsonConvert.SerializeObject(history));
        }
        /// <summary>
        /// Scores are appended in order, so the newest is last. Only the latest 20 are kept, and
        /// older ones are dropped from the front.
        /// </summary>
        public static void recordResault(Word word, int score) {
            for (int i = 0; i < history.Count(); i++) {
                if (history[i].word.Equals(word))
                {
                    history[i].score.Add(score);
                    while (history[i].score.Count() > 20)
                        history[i].score.RemoveAt(0);
                    return;
                }
            }
            history.Add(new record(word, score));
        }

        //找到一个单词的历史记录
        public static List<int> findHistory(Word word) {
            for (int i = 0; i < history.Count(); i++) {
                if (history[i].word.Equals(word)) {
                    // Returns the stored list itself, so callers see later scores. The empty list
                    // returned for an unknown word is not stored.
                    return history[i].score;
                }
            }
            return new List<int>();
        }

        // 计算准确率
        public static float accuracyOfWord(Word word) {
            // Takes a weighted mean with weight (i+1)^2, so later scores count more: scores 0 then
            // 1 give (1*0 + 4*1)/(1+4) = 0.8. A word with no scores counts as 1.0.
            float star = 0.0f;
            float bottom = 0.0f;
            List<int> his = findHistory(word);
            for(int i = 0; i < his.Count; i++) {
                
                star += (i + 1)*(i + 1) * his[i];
                bottom += (i + 1) * (i + 1);
            }
            if (his.Count == 0) return 1.0f;
            else return star / bottom;
        }

        // 探索一个字符串是否比另一个字符串大
        private static bool bigger(string str1, string str2) 
        {
            // 一个一个比较
            for (int i = 0; i < str1.Length && i < str2.Length; i++)
            {
                // Compares char codes one by one. On a shared prefix the longer string is bigger,
                // and equal strings also count as bigger.
                if (str2[i] > str1[i]) return false;
                else if (str2[i] < str1[i]) return true;
            }
            if (str2.Length > str1.Length) return false;
            else return true;
        }

        // 按照首字母对一个抽屉内词语进行排序
        public static void sortDrawer(drawer dra) {
            // Selection sort: each pass finds the biggest remaining english and swaps it into
            // position i, giving descending order. Because equal strings count as bigger, the
            // later of two equal entries is picked.
            for (int i = 0; i < dra.words.Count; i++) {
                int index = i;
                for (int j = i; j < dra.words.Count; j++) 
                    if (bigger(dra.words[j].english, dra.words[index].english)) index = j;
                Word inter = dra.words[i];
                
                dra.words[i] = dra.words[index];
                dra.words[index] = inter;
            }
        }
    }
    // 储存单词的类
    public class Word {
        public string english { get; set; }
        public string chinese { get; set; }
        public Word(string eng, string chi) {
            english = eng; chinese = chi;
        }
        // 比较是否相等
        public bool Equals(Word word) {
            // Compares by value on both fields, because history records and drawer entries loaded
            // from JSON are separate objects. This is an overload taking Word, not an override of
            // object.Equals.
            return chinese == word.chinese && english == word.english;
        }
    }
    //储存抽屉
    public class drawer
    {
        public string name;
        /// <summary>
        /// Words are shared by reference between drawers when added through newWord with several
        /// indices.
        /// </summary>
        public List<Word> words = new List<Word>();
        public drawer(string name)
        {
            this.name = name;
        }
    }
    // 储存记录
    public class record {
        public Word word;
        public List<int> score = new List<int>();
        public record(Word word, int score) {
            this.word = word;
            this.score.Add(score);
        }
        /// <summary>
        /// Lets JSON deserialization create a record and then fill word and score.
        /// </summary>
        public record() {

        }
        public record(Word word, List<int> score) {
            this.word = word;
            this.score = score;
        }
    }
}
