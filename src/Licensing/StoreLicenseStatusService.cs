/*
 * Decides the app's TrialStatus from three sources: a Windows Store app-license query, the local
 * trial evaluation and a cached record. Evaluate runs the trial check first, which also saves
 * trial state, then loads the cache and queries the store. A successful query yields Licensed,
 * SubscriptionInactive or the trial state, and it resets the cache deadlines. A failed query falls
 * back to the cached state while the grace deadline holds. Every path writes the cache back
 * through SaveCache. The store query blocks the calling thread while it polls for up to ten
 * seconds.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Windows.Foundation;
using Windows.Services.Store;

namespace Fenroza.com.Zebra7.Licensing;

internal sealed class StoreLicenseStatusService
{
    /// <summary>
    /// Added to the time of the last success to give CacheExpiresAtUtc; for example, a success at
    /// midnight on day 1 expires at midnight on day 4.
    /// </summary>
    private static readonly TimeSpan CacheValidity = TimeSpan.FromHours(72);
    /// <summary>
    /// After a failed store query, the cached state is honoured while now is at or before the last
    /// success plus seven days.
    /// </summary>
    private static readonly TimeSpan GracePeriod = TimeSpan.FromDays(7);
    private readonly StoreLicenseStateStore _store = new();
    private readonly TrialStatusService _trialStatusService = new();

    public TrialStatus Evaluate(StoreLicenseCheckTrigger trigger)
    {
        var nowUtc = DateTime.UtcNow;
        // Passing false makes this the pure local trial result even when the store later reports a
        // license; the call also updates the trial file.
        var trialStatus = _trialStatusService.Evaluate(false, nowUtc);
        // The result is ignored on purpose; cachedRecord is null when the file is missing or
        // unreadable.
        _store.TryLoad(out var cachedRecord);

        if (TryGetActiveSubscription(out var hasActiveSubscription, out var failureCode))
        {
            // EverLicensed is sticky: it stays true once set, even when no add-on is active now.
            var everLicensed = (cachedRecord?.EverLicensed ?? false) || hasActiveSubscription;
            // Precedence is an active add-on, then a past license, then the trial result. Trial
            // states other than TrialActive or TrialExpired, such as Invalid, become Unknown.
            var status = hasActiveSubscription
                ? CreateLicensedStatus()
                : everLicensed
                    ? CreateSubscriptionInactiveStatus()
                    : MapTrialStatusForStore(trialStatus);

            SaveCache(cachedRecord, status.State, trigger, nowUtc, everLicensed, string.Empty, true);
            return status;
        }

        if (cachedRecord is not null)
        {
            // For example, a last success at noon on day 1 gives grace until noon on day 8, so a
            // failure on day 9 returns Unknown.
            var cacheWasValidDuringFailure = nowUtc <= cachedRecord.GraceExpiresAtUtc;
            // The failure is still recorded, keeping the old state and EverLicensed. Existing
            // deadlines are not extended.
            SaveCache(cachedRecord, cachedRecord.State, trigger, nowUtc, cachedRecord.EverLicensed, failureCode, false);

            if (cacheWasValidDuringFailure)
            {
                var cachedStatus = MapCachedStatus(cachedRecord.State, trialStatus);
                return cachedStatus;
            }

            // Once grace has run out, Unknown is returned, and TrialStatus treats that state as
            // read-only and needing a recheck.
            return CreateUnknownStatus();
        }

        // With no cache and no store answer, the trial result is used and cached with EverLicensed
        // false.
        var fallbackStatus = MapTrialStatusForStore(trialStatus);
        SaveCache(null, fallbackStatus.State, trigger, nowUtc, false, failureCode, false);
        return fallbackStatus;
    }

    public bool TryGetDebugSnapshot(out StoreLicenseStateCacheModel? cache)
    {
        return _store.TryLoad(out cache);
    }

    private static bool TryGetActiveSubscription(out bool hasActiveSubscription, out string failureCode)
    {
        try
        {
            var context = StoreContext.GetDefault();
            if (context is null)
            {
                hasActiveSubscription = false;
                failureCode = "StoreContextUnavailable";
                return false;
            }

            var operation = context.GetAppLicenseAsync();
            // The Store call is waited on synchronously by polling, and the wait sets failureCode
            // on timeout, cancel or error.
            if (!WaitForAsyncOperation(operation, TimeSpan.FromSeconds(10), out failureCode))
            {
                hasActiveSubscription = false;
                return false;
            }

            var appLicense = operation.GetResults();
            if (appLicense is null)
            {
                hasActiveSubscription = false;
                failureCode = "AppLicenseNull";
                return false;
            }

            // A subscription counts as active when any add-on license is active.
            hasActiveSubscription = ExtractHasActiveSubscription(appLicense);

            failureCode = string.Empty;
            return true;
        }
        catch (Exception ex)
        {
            hasActiveSubscription = false;
            // The exception's type name becomes the failure code, for example "COMException".
            failureCode = ex.GetType().Name;
            return false;
        }
    }

    private static bool WaitForAsyncOperation(IAsyncInfo operation, TimeSpan timeout, out string failureCode)
    {
        // Status is polled every 50 ms until the deadline, so a timeout takes about ten seconds
        // plus at most one sleep.
        var deadline = DateTime.UtcNow.Add(timeout);

        while (DateTime.UtcNow <= deadline)
        {
            var status = operation.Status;
            if (status == AsyncStatus.Completed)
            {
                failureCode = string.Empty;
                return true;
            }

            if (status == AsyncStatus.Canceled || status == AsyncStatus.Error)
            {
                // This produces codes such as "AsyncStatusError" or "AsyncStatusCanceled".
                failureCode = $"AsyncStatus{status}";
                return false;
            }

            Thread.Sleep(50);
        }

        failureCode = "StoreAsyncTimeout";
        return false;
    }

    private static bool ExtractHasActiveSubscription(StoreAppLicense appLicense)
    {
        foreach (var addOnLicense in appLicense.AddOnLicenses.Values)
        {
            if (addOnLicense is not null && addOnLicense.IsActive)
            {
                return true;
            }
        }

        return false;
    }

    private void SaveCache(
        StoreLicenseStateCacheModel? current,
        TrialState state,
        StoreLicenseCheckTrigger trigger,
        DateTime nowUtc,
        bool everLicensed,
        string failureCode,
        bool success)
    {
        // A loaded record is updated in place; a new model is made only when none was loaded.
        var model = current ?? new StoreLicenseStateCacheModel();
        model.SchemaVersion = "1.0";
        model.State = state;
        model.LastCheckedAtUtc = nowUtc;
        model.LastTrigger = trigger.ToString();
        model.UpdatedAtUtc = nowUtc;
        model.EverLicensed = everLicensed;

        if (success)
        {
            model.LastSuccessAtUtc = nowUtc;
            model.CacheExpiresAtUtc = nowUtc.Add(CacheValidity);
            model.GraceExpiresAtUtc = nowUtc.Add(GracePeriod);
            model.LastFailureCode = string.Empty;
        }
        else
        {
            // On a failure with no earlier success, the check time stands in as the last success.
            // The first failure therefore starts the windows: a failure on day 1 gives grace until
            // day 8.
            if (model.LastSuccessAtUtc == DateTime.MinValue)
            {
                model.LastSuccessAtUtc = nowUtc;
            }

            if (model.CacheExpiresAtUtc == DateTime.MinValue)
            {
                model.CacheExpiresAtUtc = model.LastSuccessAtUtc.Add(CacheValidity);
            }

            if (model.GraceExpiresAtUtc == DateTime.MinValue)
            {
                model.GraceExpiresAtUtc = model.LastSuccessAtUtc.Add(GracePeriod);
            }

            model.LastFailureCode = failureCode;
        }

        _store.Save(model);
    }

    /// <summary>
    /// Licensed and SubscriptionInactive are restored as they were. Cached trial states are re-read
    /// from the current trial evaluation, so dates and remaining days are fresh. Any other state,
    /// such as Unknown, stays Unknown.
    /// </summary>
    private static TrialStatus MapCachedStatus(TrialState cachedState, TrialStatus trialStatus)
    {
        return cachedState switch
        {
            TrialState.Licensed => CreateLicensedStatus(),
            TrialState.SubscriptionInactive => CreateSubscriptionInactiveStatus(),
            TrialState.TrialActive => MapTrialStatusForStore(trialStatus),
            TrialState.TrialExpired => MapTrialStatusForStore(trialStatus),
            _ => CreateUnknownStatus()
        };
    }

    /// <summary>
    /// Only trial states pass through unchanged. An Invalid result from the trial service becomes
    /// Unknown and loses its reason text.
    /// </summary>
    private static TrialStatus MapTrialStatusForStore(TrialStatus trialStatus)
    {
        return trialStatus.State switch
        {
            TrialState.TrialActive => trialStatus,
            TrialState.TrialExpired => trialStatus,
            _ => CreateUnknownStatus()
        };
    }

    private static TrialStatus CreateLicensedStatus()
    {
        return new TrialStatus
        {
            State = TrialState.Licensed
        };
    }

    private static TrialStatus CreateTrialActiveStatus(TrialStatus source)
    {
        return new TrialStatus
        {
            State = TrialState.TrialActive,
            FirstRunDateUtc = source.FirstRunDateUtc,
            LastRunDateUtc = source.LastRunDateUtc,
            TrialEndDateUtc = source.TrialEndDateUtc,
            RemainingDays = source.RemainingDays
        };
    }

    /// <summary>
    /// Unlike the active copy, this forces RemainingDays to 0 and keeps the source's InvalidReason.
    /// </summary>
    private static TrialStatus CreateTrialExpiredStatus(TrialStatus source)
    {
        return new TrialStatus
        {
            State = TrialState.TrialExpired,
            FirstRunDateUtc = source.FirstRunDateUtc,
            LastRunDateUtc = source.LastRunDateUtc,
            TrialEndDateUtc = source.TrialEndDateUtc,
            RemainingDays = 0,
            InvalidReason = source.InvalidReason
        };
    }

    private static TrialStatus CreateSubscriptionInactiveStatus()
    {
        return new TrialStatus
        {
            State = TrialState.SubscriptionInactive,
            InvalidReason = "サブスク権利を確認しましたが、有効な権利がありません。"
        };
    }

    private static TrialStatus CreateUnknownStatus()
    {
        return new TrialStatus
        {
            State = TrialState.Unknown,
            InvalidReason = "ライセンス状態を確認できませんでした。"
        };
    }
}
