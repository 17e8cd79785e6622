/*
 * Entry point. start loads saved data into Reference and shows Warehouse, then the hall runs as
 * the main window.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace RIDMaid_Reviewer
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            start();
            Application.Run(Reference.form_hall);
        }

        // 加载数据并显示第一个抽屉
        internal static void start()
        {
            // 第一次运行没有数据文件, 使用默认的 "Warehouse"
            try { Reference.loadData(); }
            catch (FileNotFoundException) { }
            Reference.refreshWarehouse();
            // Selecting index 0 raises the hall's selection handler, which fills the table.
            Reference.form_hall.list_drawer.SelectedIndex = 0;
        }
    }
}
