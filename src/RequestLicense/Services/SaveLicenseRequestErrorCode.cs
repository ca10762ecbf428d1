/*
 * Error codes for saving a license request, with None meaning success.
 */
namespace Fenroza.com.Zebra7.RequestLicense.Services;

public enum SaveLicenseRequestErrorCode
{
  None,
  InvalidArgument,
  AccessDenied,
  IoError,
  Unexpected,
}
