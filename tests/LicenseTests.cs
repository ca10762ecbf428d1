/*
 * Checks how the license is judged at startup and on a manual recheck, and what read-only mode
 * disables. A fresh profile gets a 60-day trial, while an expired, damaged or clock-rolled-back
 * trial file turns read-only mode on. With store distribution on, the result moves between trial,
 * licensed, inactive and unknown, driven by the StoreContext test answer and the saved store
 * cache. Each test starts from a reset database, no saved trial state, no store subfolder and a
 * negative store answer. Dispose restores the static flags so later tests in the same collection
 * see the defaults.
 */
using System.Reflection;
using Fenroza.com.Zebra7.EditData.KojinDataMente;
using Fenroza.com.Zebra7.Kanrisya;
using Fenroza.com.Zebra7.Licensing;
using Windows.Foundation;
using Windows.Services.Store;

namespace Fenroza.com.Zebra7.Tests;

/// <summary>
/// Tests in the "db" collection run one at a time, which the shared database and the static state
/// on Program need.
/// </summary>
[Collection("db")]
public class LicenseTests : IDisposable
{
    /// <summary>
    /// Reads the private static field by reflection, so SetValue is called with a null target; the
    /// tests flip it to take the store-distribution path.
    /// </summary>
    static readonly FieldInfo StoreDistribution = typeof(Program).GetField("FIsStoreDistribution", BindingFlags.NonPublic | BindingFlags.Static);
    static string Dir => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Fenroza", "Zebra7");
    static string TrialFile => Path.Combine(Dir, "trial_state.dat");

    public LicenseTests()
    {
        TestDb.Reset();
        new TrialStatusService().ClearSavedState();
        // The store subfolder is deleted recursively with its contents, so no store result from an
        // earlier test remains.
        if (Directory.Exists(Path.Combine(Dir, "store"))) Directory.Delete(Path.Combine(Dir, "store"), true);
        StoreContext.SetTestAnswer(false);
    }

    public void Dispose()
    {
        StoreDistribution.SetValue(null, false);
        StoreContext.SetTestAnswer(false);
        Program.IsReadOnlyMode = false;
    }

    /// <summary>
    /// The saved end date is always firstRun plus 60 days and the saved state always reads
    /// "TrialActive", so a test can only get another result from the dates themselves.
    /// </summary>
    static void SaveTrial(DateTime firstRun, DateTime lastRun) =>
        new TrialStateStore().Save(new TrialStatePersistenceModel { FirstRunDateUtc = firstRun, LastRunDateUtc = lastRun, TrialEndDateUtc = firstRun.AddDays(60), LastState = "TrialActive" });

    static string LicenseTab()
    {
        using var main = new FormMain();
        main.Show();
        var text = Ui.Get<Label>(main, "labelLicense").Text;
        // The cancel-guide and appraisal handlers run inside Ui.Answer, and its result must match
        // the subscription-ending guide text and the trial text, in that order.
        var opened = Ui.Answer(() =>
        {
            Ui.Call(main, "buttonCancelGuide_Click", main, EventArgs.Empty);
            Ui.Call(main, "buttonAppraisal_Click", main, EventArgs.Empty);
        });
        Assert.Equal(new[] { "サブスク版の終了手順", "Zebra 7 評価版" }, opened);
        main.Close();
        return text;
    }

    [Fact]
    public void ANewProfileStartsASixtyDayTrial()
    {
        // With no trial file, the startup check reports an active trial and creates the file.
        var status = Program.EvaluateLicense(StoreLicenseCheckTrigger.Startup);
        Assert.Equal(TrialState.TrialActive, status.State);
        Assert.False(Program.IsReadOnlyMode);
        Assert.True(File.Exists(TrialFile));
        var tab = LicenseTab();
        Assert.Contains("状態：評価版", tab);
        Assert.Contains("評価版の残り日数：60 日", tab);
        // The shown end date is today's UTC date plus 60 days, written as yyyy/MM/dd.
        Assert.Contains(DateTime.UtcNow.Date.AddDays(60).ToString("yyyy/MM/dd"), tab);
    }

    [Fact]
    public void AnExpiredTrialStartsReadOnly()
    {
        // First run 70 days ago gives an end date of -70 + 60 = 10 days ago, and last run
        // yesterday is not in the future, so the result is TrialExpired even though the saved
        // state says TrialActive.
        SaveTrial(DateTime.UtcNow.Date.AddDays(-70), DateTime.UtcNow.Date.AddDays(-1));
        Assert.Equal(TrialState.TrialExpired, Program.EvaluateLicense(StoreLicenseCheckTrigger.Startup).State);
        Assert.True(Program.IsReadOnlyMode);

        using var mente = new FormKojinDataMente { Kojin_cd = "", Target = "all" };
        mente.Show();
        // In read-only mode the add, change and delete buttons of the personal data form are
        // disabled.
        Assert.False(Ui.Get<Button>(mente, "buttonAdd").Enabled);
        Assert.False(Ui.Get<Button>(mente, "buttonChange").Enabled);
        Assert.False(Ui.Get<Button>(mente, "buttonDelete").Enabled);
        mente.Close();
        using var info = new FormInfoTableField();
        info.Show();
        Assert.False(Ui.Get<Button>(info, "button2").Enabled);
        info.Close();
        Assert.Contains("閲覧専用", LicenseTab());
    }

    [Fact]
    public void ADamagedFileOrAClockSetBackIsInvalid()
    {
        Directory.CreateDirectory(Dir);
        // Content that cannot be read as trial state gives Invalid and read-only mode, and the
        // check leaves the file unchanged.
        File.WriteAllText(TrialFile, "damaged");
        var status = Program.EvaluateLicense(StoreLicenseCheckTrigger.Startup);
        Assert.Equal(TrialState.Invalid, status.State);
        Assert.True(Program.IsReadOnlyMode);
        Assert.Equal("damaged", File.ReadAllText(TrialFile));

        // A last run three days ahead of today means the clock was set back, and the reason text
        // starts with 端末時刻.
        SaveTrial(DateTime.UtcNow.Date.AddDays(-5), DateTime.UtcNow.Date.AddDays(3));
        status = Program.EvaluateLicense(StoreLicenseCheckTrigger.Startup);
        Assert.Equal(TrialState.Invalid, status.State);
        Assert.StartsWith("端末時刻", status.InvalidReason);
    }

    [Fact]
    public void StoreSubscriptionIsLicensedThenInactive()
    {
        StoreDistribution.SetValue(null, true);
        // With store distribution on and a negative store answer, startup still gives an active
        // trial.
        Assert.Equal(TrialState.TrialActive, Program.EvaluateLicense(StoreLicenseCheckTrigger.Startup).State);

        StoreContext.SetTestAnswer(true);
        // A positive store answer on a manual check gives Licensed and turns read-only mode off.
        Assert.Equal(TrialState.Licensed, Program.EvaluateLicense(StoreLicenseCheckTrigger.Manual).State);
        Assert.False(Program.IsReadOnlyMode);

        // ライセンスタブの再確認
        StoreContext.SetTestAnswer(false);
        using var main = new FormMain();
        main.Show();
        // The recheck button repeats the store query with the now negative answer, updates the
        // label, and leaves SubscriptionInactive in Program.LicenseStatus with read-only mode on.
        Ui.Call(main, "buttonRecheck_Click", main, EventArgs.Empty);
        Assert.StartsWith("状態：サブスク版（権利なし）", Ui.Get<Label>(main, "labelLicense").Text);
        main.Close();
        Assert.Equal(TrialState.SubscriptionInactive, Program.LicenseStatus.State);
        Assert.True(Program.IsReadOnlyMode);
    }

    [Fact]
    public void AFailedStoreCallKeepsTheCacheOnlyWithinTheGracePeriod()
    {
        StoreDistribution.SetValue(null, true);
        StoreContext.SetTestAnswer(true);
        // A positive startup check leaves a licensed cache for the failing calls below.
        Program.EvaluateLicense(StoreLicenseCheckTrigger.Startup);

        // The store call now fails with AsyncStatus.Error; the manual check still returns
        // Licensed, and the cache records the failure code "AsyncStatusError".
        StoreContext.SetTestAnswer(true, AsyncStatus.Error);
        Assert.Equal(TrialState.Licensed, Program.EvaluateLicense(StoreLicenseCheckTrigger.Manual).State);

        var store = new StoreLicenseStateStore();
        store.TryLoad(out var cache);
        Assert.Equal("AsyncStatusError", cache.LastFailureCode);
        // Moving the grace end one minute into the past while the error answer stays set turns the
        // next manual check into Unknown and read-only.
        cache.GraceExpiresAtUtc = DateTime.UtcNow.AddMinutes(-1);
        store.Save(cache);
        Assert.Equal(TrialState.Unknown, Program.EvaluateLicense(StoreLicenseCheckTrigger.Manual).State);
        Assert.True(Program.IsReadOnlyMode);
    }
}
