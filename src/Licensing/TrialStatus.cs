/*
 * Immutable result of a license or trial check; the derived flags group states for callers.
 */
using System;

namespace Fenroza.com.Zebra7.Licensing;

internal sealed class TrialStatus
{
    public TrialState State { get; init; }

    public DateTime? FirstRunDateUtc { get; init; }

    public DateTime? LastRunDateUtc { get; init; }

    public DateTime? TrialEndDateUtc { get; init; }

    public int RemainingDays { get; init; }

    public string InvalidReason { get; init; } = string.Empty;

    /// <summary>
    /// Only Unknown and Invalid need a recheck.
    /// </summary>
    public bool RequiresRecheck => State is TrialState.Unknown or TrialState.Invalid;

    /// <summary>
    /// Every state except TrialActive and Licensed means read-only mode.
    /// </summary>
    public bool IsReadOnlyMode => State is TrialState.TrialExpired or TrialState.SubscriptionInactive or TrialState.Unknown or TrialState.Invalid;

    public bool IsLicensed => State == TrialState.Licensed;
}
