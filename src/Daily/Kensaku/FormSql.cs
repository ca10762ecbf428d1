/*
 * Dialog that shows SQL text for editing. Continue runs the text in FormKekka, then closes this
 * dialog.
 */
#nullable disable
using System;
using System.Windows.Forms;

namespace Fenroza.com.Zebra7.Daily.Kensaku;

[System.Runtime.Versioning.SupportedOSPlatform("windows")]
public partial class FormSql : Form
{
  bool FNarrow;

  public FormSql()
  {
    InitializeComponent();
  }

  public string Sql
  {
    set => textBox1.Text = value;
  }

  public bool Narrow
  {
    get => FNarrow;
    set => FNarrow = value;
  }

  private void buttonContinue_Click(object sender, EventArgs e)
  {
    // When the text is empty, a message is shown and the dialog stays open.
    if (textBox1.Text == "")
    {
      MessageBox.Show("SQL文を確認してください");
      return;
    }

    // The result form is modal and is disposed before this dialog closes.
    using (var h = new FormKekka())
    {
      h.Sql = textBox1.Text;
      h.ShowDialog();
    }
    Close();
  }
}
