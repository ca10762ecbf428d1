/*
 * Tests the startup chain against a reset database: connecting from saved settings with a
 * protected password, refusing a second login from the same computer, the login and release forms,
 * and upgrading an older schema. Login state lives in the curr_user table keyed by the host name,
 * so tests insert or count rows there. Messages shown during a call are collected by Ui.Answer and
 * compared as text.
 */
using System.Net;
using Fenroza.com.Zebra7.Config;
using Fenroza.com.Zebra7.Security;
using Npgsql;

namespace Fenroza.com.Zebra7.Tests;

[Collection("db")]
public class StartTests
{
    public StartTests() => TestDb.Reset();

    [Fact]
    public void StartChainConnectsWithSavedSettingsAndRefusesASecondLoginOnThisComputer()
    {
        var b = new NpgsqlConnectionStringBuilder(TestDb.ConnectionString);
        // Settings are saved from the test connection string so Program.DbConnect reads the same
        // server, port, database and user back.
        AppConfigStore.SaveDbConnectionOptions(new DbConnectionOptions { Server = b.Host, Port = b.Port, Database = b.Database, UserId = b.Username });
        Properties.Settings.Default.ZebraDbPasswordProtected = SecretProtector.Protect(b.Password);
        // The shared connection is kept and restored in finally, so other tests keep it even when
        // DbConnect replaces it.
        var shared = FormMain.GlobalCon;
        try
        {
            Assert.True(Program.DbConnect());
            Assert.Equal(System.Data.ConnectionState.Open, FormMain.GlobalCon.State);
            // With no curr_user row for this host yet, the duplicate check lets the start
            // continue.
            Assert.True(Program.DupLogin());

            // A row for this host makes the next DupLogin return false and show exactly one
            // message.
            TestDb.Exec("insert into curr_user values ('admin', :host, now())", ("host", Dns.GetHostName()));
            var seen = Ui.Answer(() => Assert.False(Program.DupLogin()));
            Assert.Contains("既に、この端末からログインしています", seen.Single());
        }
        finally
        {
            FormMain.GlobalCon.Close();
            FormMain.GlobalCon = shared;
        }
    }

    [Fact]
    public void SecretProtectorRefusesEmptyAndForeignValues()
    {
        Assert.True(SecretProtector.TryUnprotect(SecretProtector.Protect("pw"), out var pw));
        Assert.Equal("pw", pw);
        Assert.False(SecretProtector.TryUnprotect("", out _));
        // Base64 of 64 bytes that Protect never produced must fail rather than decode to some
        // text.
        Assert.False(SecretProtector.TryUnprotect(Convert.ToBase64String(new byte[64]), out _));
    }

    /// <summary>
    /// Returns the form so callers can read DialogResult and User_id, together with every message
    /// shown while OK was clicked.
    /// </summary>
    static (FormLogin Form, List<string> Seen) TryLogin(string user, string password)
    {
        var frm = new FormLogin();
        Ui.Get<TextBox>(frm, "textBoxUserId").Text = user;
        Ui.Get<TextBox>(frm, "textBoxPassword").Text = password;
        var seen = Ui.Answer(() => Ui.Click(Ui.Get<Button>(frm, "buttonOK")));
        return (frm, seen);
    }

    [Fact]
    public void LoginChecksThePasswordAndRecordsThisComputer()
    {
        var wrong = TryLogin("admin", "wrong");
        Assert.NotEqual(DialogResult.OK, wrong.Form.DialogResult);
        Assert.Equal("ユーザＩＤまたはパスワードが違います", wrong.Seen.Single());

        var empty = TryLogin("admin", "");
        Assert.Equal("ユーザＩＤとパスワードを入力してください", empty.Seen.Single());
        // Neither failed attempt may record a computer, so curr_user is still empty here.
        Assert.Equal(0L, TestDb.Scalar("select count(*) from curr_user"));

        // admin/zebra7 is the account the reset database accepts.
        var ok = TryLogin("admin", "zebra7");
        Assert.Equal(DialogResult.OK, ok.Form.DialogResult);
        Assert.Equal("admin", ok.Form.User_id);
        // A successful login records the user against this computer's host name.
        Assert.Equal("admin", TestDb.Scalar("select user_id from curr_user where login_computer = :h", ("h", Dns.GetHostName())));
    }

    [Fact]
    public void ReleaseNeedsTheAdministrator()
    {
        TestDb.Exec("insert into curr_user values ('admin', :host, now())", ("host", Dns.GetHostName()));
        var frm = new FormReleaseCurrUser();
        Ui.Get<TextBox>(frm, "textBoxUserId").Text = "user3";
        Ui.Get<TextBox>(frm, "textBoxPassword").Text = "user3";
        // user3 cannot release: the row is still there after the click.
        Ui.Click(Ui.Get<Button>(frm, "buttonRelease"));
        Assert.Equal(1L, TestDb.Scalar("select count(*) from curr_user"));
        Ui.Get<TextBox>(frm, "textBoxUserId").Text = "admin";
        Ui.Get<TextBox>(frm, "textBoxPassword").Text = "zebra7";
        Ui.Click(Ui.Get<Button>(frm, "buttonRelease"));
        Assert.Equal(0L, TestDb.Scalar("select count(*) from curr_user"));
    }

    [Fact]
    public void UpgradeStepsBringAnOlderDatabaseToTheCurrentLayout()
    {
        // Rolls the schema back to an older layout: drops klist_items and several columns, renames
        // deathday, narrows eyel to integer and reverts the matching info_field rows, including
        // swapping the orderby of jirei and hatsureibi.
        TestDb.Exec("drop table klist_items; alter table kmaster drop my_number; alter table kkazoku drop my_number;" +
                    "alter table kkazoku rename deathday to dethday; alter table kkazoku drop deathyy; alter table kkazoku drop deathmm;" +
                    "alter table kaddr drop user_order; alter table kcalc drop user_order; alter table kkenshin alter eyel type integer;" +
                    "delete from info_field where name_e in ('my_number', 'user_order', 'deathyy', 'deathmm');" +
                    "update info_field set name_e = 'dethday' where name_e = 'deathday';" +
                    "update info_field set orderby = 1 where table_no = 3 and name_e = 'jirei'; update info_field set orderby = 0 where table_no = 3 and name_e = 'hatsureibi';");

        Program.VersionUp(new ClassVersionUp());

        var columns = TestDb.Column("select table_name || '.' || column_name from information_schema.columns where table_schema = 'public'");
        Assert.Contains("klist_items.pos", columns);
        Assert.Contains("kmaster.my_number", columns);
        Assert.Contains("kkazoku.deathday", columns);
        Assert.Contains("kkazoku.deathyy", columns);
        Assert.Contains("kaddr.user_order", columns);
        Assert.Contains("kcalc.user_order", columns);
        // eyel was narrowed to integer above, so numeric here shows the upgrade changed the type
        // back.
        Assert.Equal("numeric", TestDb.Scalar("select data_type from information_schema.columns where table_name = 'kkenshin' and column_name = 'eyel'"));
        // One upgrade has to add 21 user_order field rows.
        Assert.Equal(21L, TestDb.Scalar("select count(*) from info_field where name_e = 'user_order'"));
        Assert.Equal("hatsureibi", TestDb.Scalar("select name_e from info_field where table_no = 3 and orderby = 1"));

        // 新しいデータベースでは何も変えない
        var before = TestDb.Scalar("select count(*) from info_field");
        // A second run on a current database must leave info_field untouched, so the upgrade steps
        // can run on every start.
        Program.VersionUp(new ClassVersionUp());
        Assert.Equal(before, TestDb.Scalar("select count(*) from info_field"));
    }
}
