/*
 * Reads and writes the database connection settings as indented JSON in a fixed folder under the
 * user's local application data.
 */
using System;
using System.IO;
using System.Text.Json;

namespace Fenroza.com.Zebra7.Config;

internal static class AppConfigStore
{
  static readonly JsonSerializerOptions SerializerOptions = new()
  {
    WriteIndented = true
  };

  static string ConfigDirectoryPath =>
    Path.Combine(
      Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
      "Fenroza",
      "Zebra7");

  static string ConfigFilePath =>
    Path.Combine(ConfigDirectoryPath, "appsettings.json");

  public static DbConnectionOptions LoadDbConnectionOptions()
  {
    // A missing file, a read or parse failure, or JSON that deserializes to null all give the
    // default options.
    if (!File.Exists(ConfigFilePath))
    {
      return new DbConnectionOptions();
    }

    try
    {
      var json = File.ReadAllText(ConfigFilePath);
      return JsonSerializer.Deserialize<DbConnectionOptions>(json, SerializerOptions)
             ?? new DbConnectionOptions();
    }
    catch
    {
      return new DbConnectionOptions();
    }
  }

  public static void SaveDbConnectionOptions(DbConnectionOptions options)
  {
    // The folder is created first so that the write does not fail on first save. Existing files
    // are overwritten.
    Directory.CreateDirectory(ConfigDirectoryPath);
    var json = JsonSerializer.Serialize(options, SerializerOptions);
    File.WriteAllText(ConfigFilePath, json);
  }
}
