/*
 * Reports whether the app runs inside an MSIX package by asking kernel32 for the current package
 * name.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Fenroza.com.Zebra7.Config;

internal static class AppDistribution
{
  /// <summary>
  /// MSIX パッケージ外で実行されている場合に返るエラーコード。
  /// </summary>
  const int AppModelErrorNoPackage = 15700;

  public static bool IsStoreDistribution => IsPackagedApp();

  [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
  static extern int GetCurrentPackageFullName(
    ref uint packageFullNameLength,
    StringBuilder? packageFullName);

  static bool IsPackagedApp()
  {
    uint packageFullNameLength = 0;
    // With a zero length and no buffer, the call only probes. Any result other than the no-package
    // code counts as packaged.
    var result = GetCurrentPackageFullName(ref packageFullNameLength, null);
    return result != AppModelErrorNoPackage;
  }
}
