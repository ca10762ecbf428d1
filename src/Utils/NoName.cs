/*
 * Holds an integer number and a name, defaulting to -1 and an empty string; neither setter checks
 * its value.
 */
namespace Fenroza.com.Zebra7.Utils
{
    public class NoName
    {
        private int FNo = -1;
        private string? FName = "";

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

        public string? Name
        {
            get
            {
                return FName;
            }
            set
            {
                FName = value;
            }
        }
    }
}
