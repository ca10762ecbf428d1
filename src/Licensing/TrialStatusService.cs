/*
 * Tracks a 60-day trial in a saved TrialStatePersistenceModel, working only with UTC dates.
 * Evaluate returns Licensed at once when told so. Otherwise it loads the saved state. A missing
 * file starts a new trial, while an unreadable file gives Invalid. It also rejects clocks that run
 * earlier than the last run, and it saves the updated last-run date before returning TrialActive
 * or TrialExpired.
 */
using System;

namespace Fenroza.com.Zebra7.Licensing;

internal sealed class TrialStatusService
{
    private const int TrialDays = 60;
    private readonly TrialStateStore _store = new();

    public TrialStatus Evaluate(bool isLicensed)
    {
        return Evaluate(isLicensed, DateTime.UtcNow);
    }

    public TrialStatus Evaluate(bool isLicensed, DateTime nowUtc)
    {
        // Truncating to the date means several runs on one day count as the same day.
        var currentDateUtc = nowUtc.Date;

        if (isLicensed)
        {
            return new TrialStatus
            {
                State = TrialState.Licensed
            };
        }

        if (!_store.TryLoad(out var trialState))
        {
            // A file that exists but cannot be read gives Invalid instead of a fresh trial; only a
            // missing file starts a new one.
            if (_store.Exists)
            {
                return new TrialStatus
                {
                    State = TrialState.Invalid,
                    InvalidReason = "評価状態の保存データが破損しているため再確認が必要です。"
                };
            }

            var initialState = CreateInitialState(currentDateUtc);
            _store.Save(initialState);
            return CreateActiveStatus(initialState, currentDateUtc);
        }

        // This catches a clock set back: a last run on day 10 and a run on day 9 give Invalid, and
        // nothing is saved.
        if (currentDateUtc < trialState!.LastRunDateUtc.Date)
        {
            return new TrialStatus
            {
                State = TrialState.Invalid,
                FirstRunDateUtc = trialState.FirstRunDateUtc,
                LastRunDateUtc = trialState.LastRunDateUtc,
                TrialEndDateUtc = trialState.TrialEndDateUtc,
                RemainingDays = 0,
                InvalidReason = "端末時刻の整合性を確認できません。日時を確認して再度起動してください。"
            };
        }

        trialState.LastRunDateUtc = currentDateUtc;
        trialState.LastState = TrialState.TrialActive.ToString();

        // A trial started on day 1 ends on day 61, so it is expired from day 61 on.
        if (currentDateUtc >= trialState.TrialEndDateUtc.Date)
        {
            trialState.LastState = TrialState.TrialExpired.ToString();
            _store.Save(trialState);

            return new TrialStatus
            {
                State = TrialState.TrialExpired,
                FirstRunDateUtc = trialState.FirstRunDateUtc,
                LastRunDateUtc = trialState.LastRunDateUtc,
                TrialEndDateUtc = trialState.TrialEndDateUtc,
                RemainingDays = 0
            };
        }

        _store.Save(trialState);
        return CreateActiveStatus(trialState, currentDateUtc);
    }

    public void ClearSavedState()
    {
        _store.Clear();
    }

    private static TrialStatePersistenceModel CreateInitialState(DateTime currentDateUtc)
    {
        return new TrialStatePersistenceModel
        {
            FirstRunDateUtc = currentDateUtc,
            LastRunDateUtc = currentDateUtc,
            TrialEndDateUtc = currentDateUtc.AddDays(TrialDays),
            LastState = TrialState.TrialActive.ToString()
        };
    }

    private static TrialStatus CreateActiveStatus(TrialStatePersistenceModel state, DateTime currentDateUtc)
    {
        // With an end on day 61 and today as day 50, 11 days remain. Math.Max keeps the count from
        // going negative.
        var remainingDays = Math.Max(0, (state.TrialEndDateUtc.Date - currentDateUtc).Days);
        return new TrialStatus
        {
            State = TrialState.TrialActive,
            FirstRunDateUtc = state.FirstRunDateUtc,
            LastRunDateUtc = state.LastRunDateUtc,
            TrialEndDateUtc = state.TrialEndDateUtc,
            RemainingDays = remainingDays
        };
    }
}
