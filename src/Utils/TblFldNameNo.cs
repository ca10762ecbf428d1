/*
 * Describes one table and field pair together with their numbers, a sort direction in OrderBy, and
 * a data row number. Names and NamesPlus both build "table.field" text, and NamesPlus also marks
 * the sort direction. ListBoxTblFldComparer orders these objects by TableNo.
 */
namespace Fenroza.com.Zebra7.Utils
{
    public class TblFldNameNo
    {
        private string FTableName = "";
        private string FFieldName = "";
        private int FTableNo = 0;
        private int FFieldNo = 0;
        /// <summary>
        /// The sign gives the sort direction: positive is shown with ▲, negative with ▼, and zero
        /// is unmarked.
        /// </summary>
        private int FOrderBy = 0;
        private int FDataRowNo = 0;
        public string TableName
        {
            get
            {
                return FTableName;
            }
            set
            {
                FTableName = value;
            }
        }
        public string FieldName
        {
            get
            {
                return FFieldName;
            }
            set
            {
                FFieldName = value;
            }
        }
        public int TableNo
        {
            get
            {
                return FTableNo;
            }
            set
            {
                FTableNo = value;
            }
        }
        public int FieldNo
        {
            get
            {
                return FFieldNo;
            }
            set
            {
                FFieldNo = value;
            }
        }
        public int OrderBy
        {
            get
            {
                return FOrderBy;
            }
            set
            {
                FOrderBy = value;
            }
        }

        /// <summary>
        /// Returns table.field in every branch, so OrderBy does not change it.
        /// </summary>
        public string Names
        {
            get
            {
                if (FOrderBy > 0)
                {
                    return FTableName + "." + FFieldName;
                }
                else if (FOrderBy < 0)
                {
                    return FTableName + "." + FFieldName;
                }
                else
                {
                    return FTableName + "." + FFieldName;
                }
            }
        }

        /// <summary>
        /// With TableName "a" and FieldName "b", OrderBy 1 gives "▲a.b", -1 gives "▼a.b" and 0
        /// gives "a.b".
        /// </summary>
        public string NamesPlus
        {
            get
            {
                if (FOrderBy > 0)
                {
                    return "▲" + FTableName + "." + FFieldName;
                }
                else if (FOrderBy < 0)
                {
                    return "▼" + FTableName + "." + FFieldName;
                }
                else
                {
                    return FTableName + "." + FFieldName;
                }
            }
        }

        public int DataRowNo
        {
            get
            {
                return FDataRowNo;
            }
            set
            {
                FDataRowNo = value;
            }
        }
    }
}
