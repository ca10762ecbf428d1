/*
 * Tracks how far loading of printer paper information has got, including failure.
 */
#nullable disable
using System.Drawing.Printing;
using System.Runtime.Versioning;

namespace Fenroza.com.Zebra7.Print.FreeDesign;

[SupportedOSPlatform("windows")]
internal enum PrinterPaperInfoCacheState
{
  NotStarted,
  Loading,
  Loaded,
  Failed,
}
