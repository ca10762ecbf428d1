/*
 * Names the events that can trigger a store license check.
 */
namespace Fenroza.com.Zebra7.Licensing;

internal enum StoreLicenseCheckTrigger
{
  Startup,
  Resume,
  Manual,
  Scheduled,
  Purchase,
  Restore,
}
