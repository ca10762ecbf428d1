/*
 * Lists the kinds of item or tool the mouse acts on.
 */
using System.Drawing;

namespace Fenroza.com.Zebra7.Print.FreeDesign;

public enum zMouseMode
{
  Data,
  Arrow,
  Label,
  Line,
  Image,
  ExtImageFile,
  Rectangle,
}
