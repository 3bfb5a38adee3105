/*
 * Checks the sorting list control in two ways: through a subclass that raises header clicks and
 * joins one column's cells into a string, and through direct calls to its comparer. The cases
 * cover click order, column types, blank and unparsed cells, the total row, Clear and Dispose.
 */
using System;
using System.Windows.Forms;
using listView_clerk;
using Xunit;

public class UserControl1Tests
{
    class Clerk : UserControl1
    {
        /// <summary>
        /// OnColumnClick is protected, so the subclass raises it directly in place of a real header
        /// click.
        /// </summary>
        public void ClickHeader(int column) { OnColumnClick(new ColumnClickEventArgs(column)); }

        public string Cells(int column)
        {
            string s = "";
            foreach (ListViewItem item in Items)
                s += item.SubItems[column].Text + ";";
            return s;
        }
    }

    static Clerk Make(params string[][] rows)
    {
        Clerk c = new Clerk();
        for (int i = 0; i < rows[0].Length; i++)
            c.Columns.Add("c" + i);
        foreach (string[] row in rows)
            c.Items.Add(new ListViewItem(row));
        return c;
    }

    /// <summary>
    /// Both cells of each item hold the same text, so one value can be compared through column 0 or
    /// column 1.
    /// </summary>
    static int Compare(bool ascending, int type, string a, string b, int column = 1)
    {
        UserControl1.ColumnSort s = new UserControl1.ColumnSort(column);
        s.bAscending = ascending;
        s.iSortTye = type;
        return s.Compare(new ListViewItem(new string[] { a, a }), new ListViewItem(new string[] { b, b }));
    }

    [Fact]
    public void HeaderClickSortsDescendingThenFlips()
    {
        Clerk c = Make(new[] { "12", "2024-03-01" }, new[] { "3", "2025-01-09" }, new[] { "100", "2023-12-31" });
        c.InitTypeList();
        c.typeList[0] = 1;
        c.typeList[1] = 2;
        // The first click on a column sorts descending and a second click on it flips to
        // ascending. A click on another column starts descending again.
        c.ClickHeader(0);
        Assert.Equal("100;12;3;", c.Cells(0));
        c.ClickHeader(0);
        Assert.Equal("3;12;100;", c.Cells(0));
        c.ClickHeader(1);
        Assert.Equal("2025-01-09;2024-03-01;2023-12-31;", c.Cells(1));

        c = Make(new[] { "a", "5" }, new[] { "b", "" }, new[] { "c", "x" }, new[] { "d", "12" }, new[] { "e", "3" }, new[] { "总计:", "20" });
        c.InitTypeList();
        c.typeList[1] = 1;
        c.ClickHeader(1);
        // Descending gives 12, 5 and 3, then the unparsed x, then the blank cell, with the total
        // row kept last at 20.
        Assert.Equal("12;5;3;x;;20;", c.Cells(1));
        c.ClickHeader(1);
        Assert.Equal(";x;3;5;12;20;", c.Cells(1));
    }

    [Fact]
    public void ColumnTypesComeFromInitTypeList()
    {
        Clerk c = Make(new[] { "1" });
        // Without InitTypeList the column has no type entry, so a click throws.
        Assert.Throws<ArgumentOutOfRangeException>(() => c.ClickHeader(0));

        c = Make(new[] { "5" });
        c.InitTypeList();
        c.typeList[0] = 1;
        c.Clear();
        c.Columns.Add("text");
        c.Items.Add("10");
        c.Items.Add("9");
        // Calling InitTypeList again after Clear resets column 0, so 10 and 9 sort as text and
        // descending puts 9 before 10.
        c.InitTypeList();
        c.ClickHeader(0);
        Assert.Equal("9;10;", c.Cells(0));
    }

    [Fact]
    public void ClearRemovesItemsColumnsAndTypes()
    {
        Clerk c = Make(new[] { "a", "b" });
        c.InitTypeList();
        c.Clear();
        Assert.Empty(c.Items);
        Assert.Empty(c.Columns);
        Assert.Empty(c.typeList);
    }

    [Fact]
    public void DisposeDropsTypeList()
    {
        Clerk c = Make(new[] { "a" });
        c.InitTypeList();
        c.Dispose();
        Assert.True(c.IsDisposed);
        Assert.Null(c.typeList);
    }

    [Fact]
    public void BlankCellsComeFirstAscendingAndLastDescending()
    {
        Assert.Equal(-1, Compare(true, 1, " ", "5"));
        Assert.Equal(1, Compare(true, 1, "5", ""));
        Assert.Equal(0, Compare(true, 1, "", " "));
        Assert.Equal(1, Compare(false, 2, "", "1799-12-31"));
    }

    [Fact]
    public void UnparsedCellsSortAsTheLeastNumbersOrOldDates()
    {
        Assert.Equal(-1, Compare(true, 1, "x", "5"));
        Assert.Equal(-1, Compare(false, 1, "5", "x"));
        Assert.Equal(0, Compare(true, 1, "x", "y"));
        // In ascending order an unparsed date lands after 1799-12-31 and before 1900-01-01.
        Assert.True(Compare(true, 2, "not a date", "1900-01-01") < 0);
        Assert.True(Compare(false, 2, "not a date", "1900-01-01") > 0);
        Assert.True(Compare(true, 2, "not a date", "1799-12-31") > 0);
    }

    [Fact]
    public void TotalRowGoesLastInEitherOrder()
    {
        // The row whose first cell is the total label compares greater in both directions and
        // equal to itself.
        Assert.Equal(1, Compare(true, 0, "总计:", "a", 0));
        Assert.Equal(-1, Compare(false, 1, "5", "总计:", 0));
        Assert.Equal(0, Compare(false, 1, "总计:", "总计:", 0));
    }
}
