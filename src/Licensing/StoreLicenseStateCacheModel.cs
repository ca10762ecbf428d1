/*
 * Holds the cached outcome of a store license check as JSON properties. DateTime.MinValue marks a
 * timestamp that has never been set, and StoreLicenseStatusService.SaveCache tests for it before
 * deriving expiry times.
 */
using System;
using System.Text.Json;

namespace Fenroza.com.Zebra7.Licensing;

internal sealed class StoreLicenseStateCacheModel
{
    public string SchemaVersion { get; set; } = "1.0";

    public TrialState State { get; set; } = TrialState.Unknown;

    public DateTime LastCheckedAtUtc { get; set; } = DateTime.MinValue;

    public DateTime LastSuccessAtUtc { get; set; } = DateTime.MinValue;

    public DateTime CacheExpiresAtUtc { get; set; } = DateTime.MinValue;

    public DateTime GraceExpiresAtUtc { get; set; } = DateTime.MinValue;

    public string LastFailureCode { get; set; } = string.Empty;

    public string LastTrigger { get; set; } = string.Empty;

    public DateTime UpdatedAtUtc { get; set; } = DateTime.MinValue;

    /// <summary>
    /// Once this is true, StoreLicenseStatusService keeps it true and reports SubscriptionInactive
    /// instead of trial status when no add-on is active.
    /// </summary>
    public bool EverLicensed { get; set; }
}
