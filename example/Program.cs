/*
 * Builds a demo window that fills a form with the sorting list control. It sets up three columns,
 * types the Amount and Date columns, and adds rows that include a blank date, a non-numeric amount
 * and an unparsable date.
 */
using System;
using System.Windows.Forms;
using listView_clerk;

class Program
{
    [STAThread]
    static void Main()
    {
        UserControl1 list = new UserControl1();
        list.Dock = DockStyle.Fill;
        list.View = View.Details;
        list.Columns.Add("Name", 120);
        list.Columns.Add("Amount", 80);
        list.Columns.Add("Date", 100);
        // Runs after the columns are added and before typeList is indexed. Column 0 keeps the type
        // InitTypeList gives it, while columns 1 and 2 get the numeric and date types the tests
        // exercise.
        list.InitTypeList();
        list.typeList[1] = 1;
        list.typeList[2] = 2;
        list.Items.Add(new ListViewItem(new string[] { "Apples", "12", "2024-03-01" }));
        list.Items.Add(new ListViewItem(new string[] { "Pears", "3", "2023-11-20" }));
        list.Items.Add(new ListViewItem(new string[] { "Plums", "100", "" }));
        list.Items.Add(new ListViewItem(new string[] { "Grapes", "7.5", "not a date" }));
        list.Items.Add(new ListViewItem(new string[] { "Figs", "45", "2025-06-15" }));

        Form form = new Form();
        form.Text = "listView_clerk example";
        form.Controls.Add(list);
        Application.Run(form);
    }
}
