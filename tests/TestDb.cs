using System.Reflection;
using Npgsql;

namespace Fenroza.com.Zebra7.Tests;

/// <summary>
/// The tests share one database (README: ZEBRA7_TEST_DB) and one UI thread, so they run one class at a time.
/// Each class starts from the seeded database of src/Database/zebra7.sql.
/// </summary>
[CollectionDefinition("db", DisableParallelization = true)]
public class DbCollection { }

public static class TestDb
{
    public static string ConnectionString =>
        Environment.GetEnvironmentVariable("ZEBRA7_TEST_DB") ?? "Host=localhost;Username=zebra7;Password=zebra7;Database=zebra7";

    static string SqlFile([System.Runtime.CompilerServices.CallerFilePath] string here = "") =>
        Path.Combine(Path.GetDirectoryName(here)!, "..", "src", "Database", "zebra7.sql");

    /// <summary>Lays the seeded database anew, connects FormMain.GlobalCon and logs in as the user.</summary>
    public static void Reset(string userId = "admin")
    {
        if (FormMain.GlobalCon == null)
        {
            FormMain.GlobalCon = new NpgsqlConnection(ConnectionString);
            FormMain.GlobalCon.Open();
        }
        Exec("drop schema public cascade; create schema public; select lo_unlink(oid) from pg_largeobject_metadata;");
        Exec(File.ReadAllText(SqlFile()));
        Program.User_id = userId;
        Program.GetMeisyou();
        Program.IsReadOnlyMode = false;
        var settings = Properties.Settings.Default;
        settings.IncludeRetired = false;
        settings.IncludeNotEnter = false;
        settings.GuideShowNext = "no";
    }

    public static int Exec(string sql, params (string Name, object Value)[] args)
    {
        using var cmd = new NpgsqlCommand(sql, FormMain.GlobalCon);
        foreach (var a in args) cmd.Parameters.AddWithValue(a.Name, a.Value);
        return cmd.ExecuteNonQuery();
    }

    public static object Scalar(string sql, params (string Name, object Value)[] args)
    {
        using var cmd = new NpgsqlCommand(sql, FormMain.GlobalCon);
        foreach (var a in args) cmd.Parameters.AddWithValue(a.Name, a.Value);
        return cmd.ExecuteScalar();
    }

    public static List<string> Column(string sql)
    {
        var list = new List<string>();
        using var cmd = new NpgsqlCommand(sql, FormMain.GlobalCon);
        using var dr = cmd.ExecuteReader();
        while (dr.Read()) list.Add(Convert.ToString(dr.GetValue(0)));
        return list;
    }
}

/// <summary>Reaches a form's private controls and handlers, as a user's clicks would.</summary>
public static class Ui
{
    public static T Get<T>(object form, string field) =>
        (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)!.GetValue(form);

    public static T Find<T>(Control parent, string name) where T : Control =>
        (T)parent.Controls.Find(name, true).First();

    /// <summary>Clicks an enabled button of a form that need not be on the screen.</summary>
    public static void Click(Control button)
    {
        if (button.Enabled) typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(button, new object[] { EventArgs.Empty });
    }

    /// <summary>The control of a form (or of its pages) whose Tag is the field's name_e.</summary>
    public static T ByTag<T>(Control parent, string tag) where T : Control =>
        parent.Controls.OfType<T>().First(c => Convert.ToString(c.Tag) == tag);

    /// <summary>An answer that presses OK on every message box and leaves other windows to <paramref name="other"/>.</summary>
    public static Func<Form, bool> OkTo(Func<Form, bool> other = null) => f =>
    {
        if (f.GetType().Name.Contains("MessageBox")) { f.DialogResult = DialogResult.OK; return true; }
        return other != null && other(f);
    };

    public static void Call(object form, string method, params object[] args) =>
        form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)!.Invoke(form, args);

    /// <summary>
    /// Runs the action; every modal window that it opens (message boxes, dialogs) is answered by
    /// <paramref name="answer"/> (or closed) from a timer on this thread. Returns the message texts seen.
    /// </summary>
    public static List<string> Answer(Action action, Func<Form, bool> answer = null)
    {
        var seen = new List<string>();
        Exception failure = null;
        var before = Application.OpenForms.Cast<Form>().ToList();
        using var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (var f in Application.OpenForms.Cast<Form>().Where(f => !before.Contains(f) && f.Visible).ToList())
            {
                var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string;
                seen.Add(text ?? f.Text);
                before.Add(f);
                // Answered from the window's own loop, so that the timer can answer what the answer opens.
                f.BeginInvoke(new Action(() =>
                {
                    try { if (answer == null || !answer(f)) f.Close(); }
                    catch (Exception ex) { failure ??= ex; f.Close(); }
                }));
            }
        };
        timer.Start();
        action();
        timer.Stop();
        if (failure != null) throw new Exception("answer failed", failure);
        return seen;
    }
}
