/*
 * Holds one info_field row for zComboBoxField: No is the field number, NameE and NameJ are the two
 * names, and DataType is the type text. No starts at -1 and the strings start empty.
 */
namespace Fenroza.com.Zebra7.Utils
{
    public class NoNameENameJ
    {
        /// <summary>
        /// -1 is also the value zComboBoxField.No reports when nothing is selected.
        /// </summary>
        private int FNo = -1;
        private string? FNameE = "";
        private string? FNameJ = "";
        private string? FDataType = "";

        public int No
        {
            get
            {
                return FNo;
            }
            set
            {
                FNo = value;
            }
        }
        public string? NameE
        {
            get
            {
                return FNameE;
            }
            set
            {
                FNameE = value;
            }
        }
        public string? NameJ
        {
            get
            {
                return FNameJ;
            }
            set
            {
                FNameJ = value;
            }
        }
        public string? DataType
        {
            get
            {
                return FDataType;
            }
            set
            {
                FDataType = value;
            }
        }
    }
}
