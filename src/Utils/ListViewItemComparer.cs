/*
 * Two IComparer classes. ListViewItemComparer orders ListView rows by one column's subitem text,
 * numerically when the data type is "integer" or "numeric" and as strings otherwise.
 * ListBoxTblFldComparer orders TblFldNameNo entries by TableNo only.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Fenroza.com.Zebra7.Utils;

namespace Fenroza.com.Zebra7.Utils
{
    public class ListViewItemComparer : IComparer
    {
        private int _column;
        private string _datatype = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="col">並び替える列番号</param>
        public ListViewItemComparer(int col, string datatype)
        {
            _column = col;
            _datatype = datatype;
        }

        /// <summary>
        /// xがyより小さいときはマイナスの数、大きいときはプラスの数、
        /// 同じときは0を返す
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(object? x, object? y)
        {
            ListViewItem itemX = (ListViewItem)x;
            ListViewItem itemY = (ListViewItem)y;

            // Only x's subitem count is checked; when x has no subitem at that column, the pair
            // counts as equal.
            if (_column >= itemX.SubItems.Count)
            {
                return 0;
            }

            //指定された列の値を比較する
            if (_datatype == "integer" || _datatype == "numeric")
            {
                // Values go through Int32Val, so text that is not a plain integer, such as "1.5"
                // or "", counts as 0.
                if (ClassUtils.Int32Val(itemX.SubItems[_column].Text) > ClassUtils.Int32Val(itemY.SubItems[_column].Text))
                {
                    return 1;
                }
                if (ClassUtils.Int32Val(itemX.SubItems[_column].Text) < ClassUtils.Int32Val(itemY.SubItems[_column].Text))
                {
                    return -1;
                }
                return 0;
            }
            else
            {
                // Culture-sensitive comparison of the two texts.
                return string.Compare(itemX.SubItems[_column].Text,
                    itemY.SubItems[_column].Text);
            }
        }
    }

    public class ListBoxTblFldComparer : IComparer
    {
        public ListBoxTblFldComparer()
        {
        }
        /// <summary>
        /// Entries with the same TableNo compare equal, whatever their field names or numbers.
        /// </summary>
        public int Compare(object? x, object? y)
        {
            TblFldNameNo tblFldX = (TblFldNameNo)x;
            TblFldNameNo tblFldY = (TblFldNameNo)y;

            if (tblFldX.TableNo < tblFldY.TableNo)
            {
                return -1;
            }
            else if (tblFldX.TableNo > tblFldY.TableNo)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }
}
