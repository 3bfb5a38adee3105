/*
 * A ListView that sorts its rows when a column header is clicked, comparing the column as text,
 * number or date according to a per-column code in typeList. Each click builds a ColumnSort for
 * that column, takes the order from the current Sorting value, flips Sorting for the next click,
 * and sorts with repainting held back. typeList needs one code per column, so InitTypeList must
 * run after the columns exist and again after Clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace listView_clerk
{
    /// <summary>
    /// UserControl1 的摘要说明。
    /// </summary>
    public class UserControl1 : System.Windows.Forms.ListView
    {
        

		/// <summary>
		/// Type codes indexed by column: 0 text, 1 number, 2 date. InitTypeList sets them all to 0,
		/// so number and date columns are set afterward.
		/// </summary>
		public ArrayList typeList;


        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;


		/// <summary>
		/// Compares two ListViewItems by one column for Sort(); OnColumnClick sets the order and
		/// type before sorting.
		/// </summary>
		public class ColumnSort : IComparer
		{
			int columnNum=0;
			//true:"升序" false"降序"
			public bool   bAscending = true;
			//0：string 1: int 2: Date
			public int iSortTye=0;
			double iRes=0;
			DateTime dTime1;
			DateTime dTime2;
			public ColumnSort( int column_to_sort)
			{
				columnNum=column_to_sort;
			}

			public int Compare( object a, object b)
			{
				ListViewItem aa,bb;
				aa=(ListViewItem)a;
				bb=(ListViewItem)b;

				if(bAscending)
				{
					// The total row, whose first cell is "总计:", goes after every other row in
					// either order.
					if(aa.SubItems[0].Text=="总计:" || bb.SubItems[0].Text=="总计:")
						return (aa.SubItems[0].Text=="总计:").CompareTo(bb.SubItems[0].Text=="总计:");
					// Null or whitespace-only cells count as blank. With the both-blank case
					// handled here, the next two checks put a blank cell before a filled one when
					// ascending.
					if((aa.SubItems[columnNum].Text==null || aa.SubItems[columnNum].Text.Trim()==string.Empty) && (bb.SubItems[columnNum].Text==null || bb.SubItems[columnNum].Text.Trim()==string.Empty))
						return 0;
					if((aa.SubItems[columnNum].Text==null || aa.SubItems[columnNum].Text.Trim()==string.Empty) && (bb.SubItems[columnNum].Text!=null))
						return -1;
					if((aa.SubItems[columnNum].Text!=null) && (bb.SubItems[columnNum].Text==null || bb.SubItems[columnNum].Text.Trim()==string.Empty))
						return 1;
					if(iSortTye==1)
					{
						try
						{
							// The sign of the difference decides the order: "3" against "10" gives
							// -7 and returns -1, so 3 comes first, while text order would put "10"
							// first.
							iRes=double.Parse(aa.SubItems[columnNum].Text)-double.Parse(bb.SubItems[columnNum].Text);
						}
						catch
						{
							// A cell that is not a number sorts before the numbers, as an unparsed
							// date does, and two such cells count as equal.
							return double.TryParse(aa.SubItems[columnNum].Text,out iRes).CompareTo(double.TryParse(bb.SubItems[columnNum].Text,out iRes));
						}
						if(iRes<0)
							return -1;
						if(iRes>0)
							return 1;
						return 0;
					}
					else if(iSortTye==2)
					{
						try
						{
							dTime1=DateTime.Parse(aa.SubItems[columnNum].Text);
						}
						catch
						{
							// A cell that does not parse as a date becomes this fixed early date,
							// so it sorts before any later date.
							dTime1=new DateTime(1800,1,1,1,0,0,0);
						}
						try
						{
							dTime2=DateTime.Parse(bb.SubItems[columnNum].Text);
						}
						catch
						{
							dTime2=new DateTime(1800,1,1,1,0,0,0);
						}
						return DateTime.Compare(dTime1,dTime2);
					}
					else
					{
						// Code 0, or any code other than 1 and 2, falls back to text order.
						return String.Compare(aa.SubItems[columnNum].Text,bb.SubItems[columnNum].Text);
					}
				}
				else
				{
					if(aa.SubItems[0].Text=="总计:" || bb.SubItems[0].Text=="总计:")
						return (aa.SubItems[0].Text=="总计:").CompareTo(bb.SubItems[0].Text=="总计:");
					if((aa.SubItems[columnNum].Text==null || aa.SubItems[columnNum].Text.Trim()==string.Empty) && (bb.SubItems[columnNum].Text==null || bb.SubItems[columnNum].Text.Trim()==string.Empty))
						return 0;
					// In descending order, blank or whitespace-only cells go after filled ones.
					if((aa.SubItems[columnNum].Text==null || aa.SubItems[columnNum].Text.Trim()==string.Empty) && (bb.SubItems[columnNum].Text!=null))
						return 1;
					if((aa.SubItems[columnNum].Text!=null) && (bb.SubItems[columnNum].Text==null || bb.SubItems[columnNum].Text.Trim()==string.Empty))
						return -1;
					if(iSortTye==1)
					{
						try
						{
							iRes=double.Parse(aa.SubItems[columnNum].Text)-double.Parse(bb.SubItems[columnNum].Text);
						}
						catch
						{
							// Negating puts cells that are not numbers after the numbers in
							// descending order.
							return -1*double.TryParse(aa.SubItems[columnNum].Text,out iRes).CompareTo(double.TryParse(bb.SubItems[columnNum].Text,out iRes));
						}
						if(iRes<0)
							return 1;
						if(iRes>0)
							return -1;
						return 0;
					}
					else if(iSortTye==2)
					{
						try
						{
							dTime1=DateTime.Parse(aa.SubItems[columnNum].Text);
						}
						catch
						{
							dTime1=new DateTime(1800,1,1,1,0,0,0);
						}
						try
						{
							dTime2=DateTime.Parse(bb.SubItems[columnNum].Text);
						}
						catch
						{
							dTime2=new DateTime(1800,1,1,1,0,0,0);
						}
						// Negating reverses the ascending result, while blank cells and the total
						// row keep their own placement.
						return -1*DateTime.Compare(dTime1,dTime2);
					}
					else
					{
						return -1* String.Compare(aa.SubItems[columnNum].Text,bb.SubItems[columnNum].Text);
					}
				}
			}
		}

		//UserControl1 重载了Dispose方法，以清理组件列表。
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public UserControl1()
        {
            // 该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();
            typeList = new ArrayList();
        }

        public void Clear()
        {
            base.Clear();
            // The base call drops items and columns, and the type codes go with them.
            typeList.Clear();
        }

        public void InitTypeList() //初始化数据类型的ArrayList;
        {
            typeList.Clear();          
            for(int iTem = 0 ;iTem < this.Columns.Count; iTem++ )
            {
                typeList.Add(0);
            }
        }

		//Win32 API,用以重画ListView文本内容
		[System.Runtime.InteropServices.DllImport("User32")]
		private static extern bool LockWindowUpdate(IntPtr hWndLock);
		
		//对ListView进行排序
		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			base.OnColumnClick (e);
			// The window is locked before BeginUpdate and unlocked with IntPtr.Zero after
			// EndUpdate, so the list repaints once after sorting.
			LockWindowUpdate(Handle);
			BeginUpdate();
			ColumnSort s=new ColumnSort(e.Column);
			// Throws if typeList has no entry for the clicked column, for example when
			// InitTypeList was not run after columns were added.
			s.iSortTye = (int)typeList[e.Column];
			// Sorting holds the order for this click and is then flipped. Starting from None, the
			// first click sorts descending and sets Ascending.
			s.bAscending=Sorting==SortOrder.Ascending;
			if(s.bAscending)
			{
				Sorting=SortOrder.Descending;
			}
			else
			{
				Sorting=SortOrder.Ascending;
			}
			this.ListViewItemSorter = s;
			Sort();
			EndUpdate( );
			LockWindowUpdate(IntPtr.Zero);
		}

		protected override void OnLeave(System.EventArgs e)
		{
			base.OnLeave (e);
		}

		public new void Dispose() //释放对象;
		{
			base.Dispose();
			// typeList is null after this, so Clear, InitTypeList and header clicks can no longer
			// be used.
			this.typeList.Clear();
			this.typeList = null;
		}

    }
}
