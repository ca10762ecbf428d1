/*
 * Lists the possible trial and license outcomes, including unknown and invalid.
 */
namespace Fenroza.com.Zebra7.Licensing;

internal enum TrialState
{
  TrialActive,
  TrialExpired,
  Licensed,
  SubscriptionInactive,
  Unknown,
  Invalid,
}
