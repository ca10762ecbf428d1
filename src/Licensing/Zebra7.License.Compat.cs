/*
 * Works out whether the app runs licensed, in trial, or in read-only mode, and keeps each state as
 * a protected JSON file under the local application data folder. TrialStatusService records the
 * first-run date and an end date 60 days later. It reports Invalid when the saved file cannot be
 * read or when the clock has moved back behind the last recorded run. StoreLicenseStatusService
 * first evaluates the trial, then asks the Windows.Services.Store license API through reflection,
 * and caches the result with a 7-day grace window. When the query fails, the cached state is used
 * within that window, and Unknown after it.
 */
using System;

namespace Fenroza.com.Zebra7.Licensing
{
    /// <summary>
    /// The result handed to callers is set once through init properties. The flags are derived only
    /// from State, so callers never need to compare states themselves.
    /// </summary>
    internal sealed class TrialStatus
    {
        public TrialState State { get; init; }
        public DateTime? FirstRunDateUtc { get; init; }
        public DateTime? LastRunDateUtc { get; init; }
        public DateTime? TrialEndDateUtc { get; init; }
        public int RemainingDays { get; init; }
        public string InvalidReason { get; init; } = string.Empty;
        public bool RequiresRecheck => State == TrialState.Unknown || State == TrialState.Invalid;
        /// <summary>
        /// Read-only applies to TrialExpired, SubscriptionInactive, Unknown and Invalid, so Unknown
        /// and Invalid are both read-only and flagged for recheck.
        /// </summary>
        public bool IsReadOnlyMode => State == TrialState.TrialExpired || State == TrialState.SubscriptionInactive || State == TrialState.Unknown || State == TrialState.Invalid;
        public bool IsLicensed => State == TrialState.Licensed;
    }

    internal sealed class TrialStatePersistenceModel
    {
        public DateTime FirstRunDateUtc { get; set; }
        public DateTime LastRunDateUtc { get; set; }
        public DateTime TrialEndDateUtc { get; set; }
        public string LastState { get; set; } = string.Empty;
    }

    internal sealed class TrialStateStore
    {
        private static readonly System.Text.Json.JsonSerializerOptions SerializerOptions = new() { WriteIndented = false };
        private static string DirectoryPath => System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Fenroza", "Zebra7");
        private static string FilePath => System.IO.Path.Combine(DirectoryPath, "trial_state.dat");
        public bool Exists => System.IO.File.Exists(FilePath);
        /// <summary>
        /// Returns false for a missing file, a failed unprotect, a deserialization exception, or
        /// JSON that yields null. Callers tell missing and corrupt apart by checking Exists
        /// afterwards.
        /// </summary>
        public bool TryLoad(out TrialStatePersistenceModel model)
        {
            model = null;
            if (!System.IO.File.Exists(FilePath)) return false;
            try { if (!Fenroza.com.Zebra7.Security.SecretProtector.TryUnprotect(System.IO.File.ReadAllText(FilePath), out var json)) return false; model = System.Text.Json.JsonSerializer.Deserialize<TrialStatePersistenceModel>(json, SerializerOptions); return model is not null; }
            catch { return false; }
        }
        /// <summary>
        /// Serializes, protects and overwrites the file directly, creating the folder first if it
        /// is missing.
        /// </summary>
        public void Save(TrialStatePersistenceModel model)
        {
            System.IO.Directory.CreateDirectory(DirectoryPath);
            var protectedJson = Fenroza.com.Zebra7.Security.SecretProtector.Protect(System.Text.Json.JsonSerializer.Serialize(model, SerializerOptions));
            System.IO.File.WriteAllText(FilePath, protectedJson);
        }
        public void Clear()
        {
            if (System.IO.File.Exists(FilePath)) System.IO.File.Delete(FilePath);
        }
    }

    internal sealed class TrialStatusService
    {
        private const int TrialDays = 60;
        private readonly TrialStateStore _store = new();

        public TrialStatus Evaluate(bool isLicensed)
        {
            return Evaluate(isLicensed, DateTime.UtcNow);
        }

        /// <summary>
        /// The dates are compared as UTC calendar days, so the time of day never changes the
        /// result.
        /// </summary>
        public TrialStatus Evaluate(bool isLicensed, DateTime nowUtc)
        {
            var today = nowUtc.Date;
            // A licensed caller returns at once, and the trial file is neither created nor
            // updated.
            if (isLicensed) return new TrialStatus { State = TrialState.Licensed };
            if (!_store.TryLoad(out var state))
            {
                // A file that exists but cannot be read is left untouched, so every later call
                // also returns Invalid until ClearSavedState deletes it.
                if (_store.Exists) return new TrialStatus { State = TrialState.Invalid, InvalidReason = "評価状態の保存データが破損しているため再確認が必要です。" };
                // First run on day D stores an end of D+60 and reports 60 remaining days.
                var initial = CreateInitialState(today);
                _store.Save(initial);
                return CreateActiveStatus(initial, today);
            }
            // If today falls before the last recorded run day, the result is Invalid and nothing
            // is saved. An earlier time on the same day still passes, because only dates are
            // compared.
            if (today < state.LastRunDateUtc.Date) return new TrialStatus { State = TrialState.Invalid, FirstRunDateUtc = state.FirstRunDateUtc, LastRunDateUtc = state.LastRunDateUtc, TrialEndDateUtc = state.TrialEndDateUtc, RemainingDays = 0, InvalidReason = "端末時刻の整合性を確認できません。日時を確認して再度起動してください。" };
            // The last run is advanced before saving, so the next call can detect a clock set back
            // behind today.
            state.LastRunDateUtc = today;
            state.LastState = TrialState.TrialActive.ToString();
            // The end day itself already counts as expired. A trial started on D reports 1 day
            // left on D+59 and expires on D+60.
            if (today >= state.TrialEndDateUtc.Date)
            {
                state.LastState = TrialState.TrialExpired.ToString();
                _store.Save(state);
                return new TrialStatus { State = TrialState.TrialExpired, FirstRunDateUtc = state.FirstRunDateUtc, LastRunDateUtc = state.LastRunDateUtc, TrialEndDateUtc = state.TrialEndDateUtc, RemainingDays = 0 };
            }
            _store.Save(state);
            return CreateActiveStatus(state, today);
        }

        /// <summary>
        /// After the file is deleted, the next unlicensed Evaluate treats the run as a first run
        /// and starts a new 60-day period.
        /// </summary>
        public void ClearSavedState() => _store.Clear();
        private static TrialStatePersistenceModel CreateInitialState(DateTime currentDateUtc) => new TrialStatePersistenceModel { FirstRunDateUtc = currentDateUtc, LastRunDateUtc = currentDateUtc, TrialEndDateUtc = currentDateUtc.AddDays(TrialDays), LastState = TrialState.TrialActive.ToString() };
        private static TrialStatus CreateActiveStatus(TrialStatePersistenceModel state, DateTime currentDateUtc)
        {
            // The clamp keeps the count at zero or more. For example, an end of D+60 evaluated on
            // D+45 gives 15.
            var remainingDays = Math.Max(0, (state.TrialEndDateUtc.Date - currentDateUtc).Days);
            return new TrialStatus { State = TrialState.TrialActive, FirstRunDateUtc = state.FirstRunDateUtc, LastRunDateUtc = state.LastRunDateUtc, TrialEndDateUtc = state.TrialEndDateUtc, RemainingDays = remainingDays };
        }
    }

    internal sealed class StoreLicenseStateCacheModel
    {
        public string SchemaVersion { get; set; } = "1.0";
        public TrialState State { get; set; } = TrialState.Unknown;
        public DateTime LastCheckedAtUtc { get; set; }
        public DateTime LastSuccessAtUtc { get; set; }
        public DateTime CacheExpiresAtUtc { get; set; }
        public DateTime GraceExpiresAtUtc { get; set; }
        public string LastFailureCode { get; set; } = string.Empty;
        public string LastTrigger { get; set; } = string.Empty;
        public DateTime UpdatedAtUtc { get; set; }
        public bool EverLicensed { get; set; }
    }

    internal sealed class StoreLicenseStateStore
    {
        private static readonly System.Text.Json.JsonSerializerOptions SerializerOptions = new() { WriteIndented = false };
        /// <summary>
        /// This cache lives in a separate store subfolder, apart from the trial file.
        /// </summary>
        private static string DirectoryPath => System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Fenroza", "Zebra7", "store");
        private static string FilePath => System.IO.Path.Combine(DirectoryPath, "license_state.dat");
        private static string TempFilePath => System.IO.Path.Combine(DirectoryPath, "license_state.tmp");
        public bool Exists => System.IO.File.Exists(FilePath);
        public bool TryLoad(out StoreLicenseStateCacheModel model)
        {
            model = null;
            if (!System.IO.File.Exists(FilePath)) return false;
            try { if (!Fenroza.com.Zebra7.Security.SecretProtector.TryUnprotect(System.IO.File.ReadAllText(FilePath), out var json)) return false; model = System.Text.Json.JsonSerializer.Deserialize<StoreLicenseStateCacheModel>(json, SerializerOptions); return model is not null; }
            catch { return false; }
        }
        /// <summary>
        /// Writes to a .tmp file and then moves it over license_state.dat with overwrite, so a
        /// write that fails part-way leaves the previous .dat in place.
        /// </summary>
        public void Save(StoreLicenseStateCacheModel model)
        {
            System.IO.Directory.CreateDirectory(DirectoryPath);
            var protectedJson = Fenroza.com.Zebra7.Security.SecretProtector.Protect(System.Text.Json.JsonSerializer.Serialize(model, SerializerOptions));
            System.IO.File.WriteAllText(TempFilePath, protectedJson);
            System.IO.File.Move(TempFilePath, FilePath, true);
        }
    }

    internal sealed class StoreLicenseStatusService
    {
        private static readonly TimeSpan CacheValidity = TimeSpan.FromHours(72);
        private static readonly TimeSpan GracePeriod = TimeSpan.FromDays(7);
        private readonly TrialStatusService _trialStatusService = new();
        private readonly StoreLicenseStateStore _store = new();

        /// <summary>
        /// The trial is always evaluated first, even when a subscription turns out to be active, so
        /// the trial file is created or advanced on every call.
        /// </summary>
        public TrialStatus Evaluate(StoreLicenseCheckTrigger trigger)
        {
            var now = DateTime.UtcNow;
            var trialStatus = _trialStatusService.Evaluate(false, now);
            // The load result is ignored. The cache is simply null when the file is missing or
            // unreadable.
            _store.TryLoad(out var cache);
            if (TryGetActiveSubscription(out var hasActiveSubscription, out var failureCode))
            {
                // EverLicensed is sticky: once any successful query has seen an active
                // subscription, later successful queries without one return SubscriptionInactive
                // instead of falling back to the trial.
                var everLicensed = (cache?.EverLicensed ?? false) || hasActiveSubscription;
                var licensedStatus = hasActiveSubscription ? CreateLicensedStatus() : (everLicensed ? CreateSubscriptionInactiveStatus() : MapTrialStatusForStore(trialStatus));
                SaveCache(cache, licensedStatus.State, trigger, now, everLicensed, string.Empty, true);
                return licensedStatus;
            }
            if (cache is not null)
            {
                // Failed checks keep the cached timestamps, so failures never extend grace. With a
                // last success at time T, a failure at T+6 days returns the mapped cached state,
                // and one at T+8 days returns Unknown.
                var withinGrace = now <= cache.GraceExpiresAtUtc;
                // The cached state is saved back unchanged, so an Unknown returned after grace is
                // not written to the cache.
                SaveCache(cache, cache.State, trigger, now, cache.EverLicensed, failureCode, false);
                return withinGrace ? MapCachedStatus(cache.State, trialStatus) : CreateUnknownStatus();
            }
            // With no cache and a failed query, the trial result is used. SaveCache then sets
            // LastSuccessAtUtc to now, so a first-ever failure still opens a 7-day grace window.
            var fallback = MapTrialStatusForStore(trialStatus);
            SaveCache(null, fallback.State, trigger, now, false, failureCode, false);
            return fallback;
        }

        public bool TryGetDebugSnapshot(out StoreLicenseStateCacheModel cache) => _store.TryLoad(out cache);

        /// <summary>
        /// Resolves StoreContext by name at run time and calls it through reflection. Each missing
        /// step returns false with its own failure code, and any exception yields its type name. A
        /// true result means the query completed, not that a subscription is active.
        /// </summary>
        private static bool TryGetActiveSubscription(out bool hasActiveSubscription, out string failureCode)
        {
            try
            {
                var storeContextType = Type.GetType("Windows.Services.Store.StoreContext, Windows, ContentType=WindowsRuntime");
                if (storeContextType is null) { hasActiveSubscription = false; failureCode = "StoreContextTypeNotFound"; return false; }
                var getDefaultMethod = storeContextType.GetMethod("GetDefault", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
                if (getDefaultMethod is null) { hasActiveSubscription = false; failureCode = "GetDefaultNotFound"; return false; }
                var storeContext = getDefaultMethod.Invoke(null, null);
                if (storeContext is null) { hasActiveSubscription = false; failureCode = "StoreContextUnavailable"; return false; }
                var getAppLicenseAsyncMethod = storeContextType.GetMethod("GetAppLicenseAsync", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                if (getAppLicenseAsyncMethod is null) { hasActiveSubscription = false; failureCode = "GetAppLicenseAsyncNotFound"; return false; }
                var asyncOperation = getAppLicenseAsyncMethod.Invoke(storeContext, null);
                if (asyncOperation is null) { hasActiveSubscription = false; failureCode = "GetAppLicenseAsyncReturnedNull"; return false; }
                if (!WaitForAsyncOperation(asyncOperation, TimeSpan.FromSeconds(10), out failureCode)) { hasActiveSubscription = false; return false; }
                var getResultsMethod = asyncOperation.GetType().GetMethod("GetResults", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                if (getResultsMethod is null) { hasActiveSubscription = false; failureCode = "GetResultsNotFound"; return false; }
                var appLicense = getResultsMethod.Invoke(asyncOperation, null);
                if (appLicense is null) { hasActiveSubscription = false; failureCode = "AppLicenseNull"; return false; }
                hasActiveSubscription = ExtractHasActiveSubscription(appLicense);
                failureCode = string.Empty;
                return true;
            }
            catch (Exception ex) { hasActiveSubscription = false; failureCode = ex.GetType().Name; return false; }
        }

        /// <summary>
        /// Polls the Status property every 50 ms, comparing its name as text. It stops at Completed
        /// (true), at Error or Canceled (giving failure codes such as AsyncStatusError), or at the
        /// deadline. The calling thread blocks for up to the whole timeout.
        /// </summary>
        private static bool WaitForAsyncOperation(object asyncOperation, TimeSpan timeout, out string failureCode)
        {
            var deadline = DateTime.UtcNow.Add(timeout);
            var statusProperty = asyncOperation.GetType().GetProperty("Status", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            if (statusProperty is null) { failureCode = "StatusPropertyNotFound"; return false; }
            while (DateTime.UtcNow <= deadline)
            {
                var status = statusProperty.GetValue(asyncOperation)?.ToString() ?? string.Empty;
                if (string.Equals(status, "Completed", StringComparison.OrdinalIgnoreCase)) { failureCode = string.Empty; return true; }
                if (string.Equals(status, "Error", StringComparison.OrdinalIgnoreCase) || string.Equals(status, "Canceled", StringComparison.OrdinalIgnoreCase)) { failureCode = "AsyncStatus" + status; return false; }
                System.Threading.Thread.Sleep(50);
            }
            failureCode = "StoreAsyncTimeout";
            return false;
        }

        /// <summary>
        /// Returns true as soon as any add-on license in AddOnLicenses.Values reports IsActive as
        /// true, whichever add-on it is. A missing property or a null collection gives false.
        /// </summary>
        private static bool ExtractHasActiveSubscription(object appLicense)
        {
            var addOnLicensesProperty = appLicense.GetType().GetProperty("AddOnLicenses", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            var addOnLicenses = addOnLicensesProperty?.GetValue(appLicense);
            if (addOnLicenses is null) return false;
            var valuesProperty = addOnLicenses.GetType().GetProperty("Values", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            if (valuesProperty?.GetValue(addOnLicenses) is not System.Collections.IEnumerable values) return false;
            foreach (var item in values)
            {
                if (item is null) continue;
                var isActiveProperty = item.GetType().GetProperty("IsActive", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                if (isActiveProperty?.GetValue(item) is bool isActive && isActive) return true;
            }
            return false;
        }

        /// <summary>
        /// A success resets all timestamps from now. For example, a success at 10:00 on day 1 gives
        /// a cache expiry at 10:00 on day 4 and a grace end at 10:00 on day 8. A failure only fills
        /// timestamps still at their default, deriving them from LastSuccessAtUtc, and records the
        /// failure code.
        /// </summary>
        private void SaveCache(StoreLicenseStateCacheModel current, TrialState state, StoreLicenseCheckTrigger trigger, DateTime nowUtc, bool everLicensed, string failureCode, bool success)
        {
            var cache = current ?? new StoreLicenseStateCacheModel();
            cache.SchemaVersion = "1.0"; cache.State = state; cache.LastCheckedAtUtc = nowUtc; cache.LastTrigger = trigger.ToString(); cache.UpdatedAtUtc = nowUtc; cache.EverLicensed = everLicensed;
            if (success)
            {
                cache.LastSuccessAtUtc = nowUtc; cache.CacheExpiresAtUtc = nowUtc.Add(CacheValidity); cache.GraceExpiresAtUtc = nowUtc.Add(GracePeriod); cache.LastFailureCode = string.Empty;
            }
            else
            {
                if (cache.LastSuccessAtUtc == default) cache.LastSuccessAtUtc = nowUtc;
                if (cache.CacheExpiresAtUtc == default) cache.CacheExpiresAtUtc = cache.LastSuccessAtUtc.Add(CacheValidity);
                if (cache.GraceExpiresAtUtc == default) cache.GraceExpiresAtUtc = cache.LastSuccessAtUtc.Add(GracePeriod);
                cache.LastFailureCode = failureCode;
            }
            _store.Save(cache);
        }

        /// <summary>
        /// A cached trial state is not reused as is. The current trial evaluation is mapped
        /// instead, so expiry still advances while the Store query fails.
        /// </summary>
        private static TrialStatus MapCachedStatus(TrialState cachedState, TrialStatus trialStatus)
        {
            if (cachedState == TrialState.Licensed) return CreateLicensedStatus();
            if (cachedState == TrialState.SubscriptionInactive) return CreateSubscriptionInactiveStatus();
            if (cachedState == TrialState.TrialActive || cachedState == TrialState.TrialExpired) return MapTrialStatusForStore(trialStatus);
            return CreateUnknownStatus();
        }
        /// <summary>
        /// A trial result of Invalid, such as a corrupt file or a clock set back, is reported to
        /// Store callers as Unknown.
        /// </summary>
        private static TrialStatus MapTrialStatusForStore(TrialStatus trialStatus) => trialStatus.State == TrialState.TrialActive || trialStatus.State == TrialState.TrialExpired ? trialStatus : CreateUnknownStatus();
        private static TrialStatus CreateLicensedStatus() => new TrialStatus { State = TrialState.Licensed };
        private static TrialStatus CreateTrialActiveStatus(TrialStatus source) => new TrialStatus { State = TrialState.TrialActive, FirstRunDateUtc = source.FirstRunDateUtc, LastRunDateUtc = source.LastRunDateUtc, TrialEndDateUtc = source.TrialEndDateUtc, RemainingDays = source.RemainingDays };
        private static TrialStatus CreateTrialExpiredStatus(TrialStatus source) => new TrialStatus { State = TrialState.TrialExpired, FirstRunDateUtc = source.FirstRunDateUtc, LastRunDateUtc = source.LastRunDateUtc, TrialEndDateUtc = source.TrialEndDateUtc, RemainingDays = 0, InvalidReason = source.InvalidReason };
        private static TrialStatus CreateSubscriptionInactiveStatus() => new TrialStatus { State = TrialState.SubscriptionInactive, InvalidReason = "サブスク権利を確認しましたが、有効な権利がありません。" };
        private static TrialStatus CreateUnknownStatus() => new TrialStatus { State = TrialState.Unknown, InvalidReason = "ライセンス状態を確認できませんでした。" };
    }
}
