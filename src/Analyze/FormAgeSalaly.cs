/*
 * Empty form whose constructor only builds the designer-defined layout.
 */
using System.Windows.Forms;

namespace Fenroza.com.Zebra7.Analyze;

public partial class FormAgeSalaly : Form
{
  public FormAgeSalaly()
  {
    InitializeComponent();
  }
}
