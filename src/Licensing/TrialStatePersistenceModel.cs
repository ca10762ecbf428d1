/*
 * Saved trial dates and last state name, written by TrialStatusService as UTC dates at midnight.
 */
using System;

namespace Fenroza.com.Zebra7.Licensing;

internal sealed class TrialStatePersistenceModel
{
    public DateTime FirstRunDateUtc { get; set; }
    public DateTime LastRunDateUtc { get; set; }
    public DateTime TrialEndDateUtc { get; set; }
    public string LastState { get; set; } = string.Empty;
}
