/*
 * Wraps ProtectedData with the CurrentUser scope and no extra entropy. Protect stores text as
 * Base64 of the protected UTF-8 bytes, and TryUnprotect reverses both steps.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Fenroza.com.Zebra7.Security;

/// <summary>
/// 保存するデータ（パスワード、ライセンスファイル）を、この端末のこのユーザだけが戻せる形にする。
/// </summary>
internal static class SecretProtector
{
  public static string Protect(string plainText)
  {
    var data = ProtectedData.Protect(Encoding.UTF8.GetBytes(plainText), null, DataProtectionScope.CurrentUser);
    return Convert.ToBase64String(data);
  }

  /// <summary>
  /// 空の値や、ほかのユーザ・端末で保護された値は例外でなく false を返す。
  /// </summary>
  public static bool TryUnprotect(string protectedText, out string plainText)
  {
    // plainText is set before any return, so callers get an empty string whenever the result is
    // false.
    plainText = string.Empty;
    if (string.IsNullOrEmpty(protectedText))
    {
      return false;
    }

    // Invalid Base64 and failed decryption both end in the catch, which leaves plainText empty.
    try
    {
      var data = ProtectedData.Unprotect(Convert.FromBase64String(protectedText), null, DataProtectionScope.CurrentUser);
      plainText = Encoding.UTF8.GetString(data);
      return true;
    }
    catch
    {
      return false;
    }
  }
}
