/*
 * Panel holding a はい and a いいえ radio button side by side. Both share one parent, so WinForms keeps
 * at most one of them checked. いいえ starts checked, so CheckYes reads false until it is set.
 */
using System.Windows.Forms;

namespace Fenroza.com.Zebra7.UserControls
{
    /// <summary>
    /// はい／いいえを選ぶパネル。
    /// </summary>
    public class zPanelYesNo : Panel
    {
        private RadioButton radioYes = new RadioButton();
        private RadioButton radioNo = new RadioButton();

        public zPanelYesNo()
        {
            radioYes.Text = "はい";
            radioYes.Location = new System.Drawing.Point(3, 3);
            radioYes.Size = new System.Drawing.Size(70, 22);
            radioNo.Text = "いいえ";
            radioNo.Location = new System.Drawing.Point(80, 3);
            radioNo.Size = new System.Drawing.Size(80, 22);
            radioNo.Checked = true;
            this.Size = new System.Drawing.Size(165, 28);
            this.Controls.Add(radioYes);
            this.Controls.Add(radioNo);
        }

        public bool CheckYes
        {
            get { return radioYes.Checked; }
            set
            {
                radioYes.Checked = value;
                // Unchecking はい alone would leave neither button checked, so いいえ is set explicitly
                // when the value is false.
                radioNo.Checked = !value;
            }
        }
    }
}
