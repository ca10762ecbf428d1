/*
 * Holds the database connection settings that AppConfigStore saves, with defaults for a local
 * server. Pooling is off unless it is set.
 */
using System.Text.Json.Serialization;

namespace Fenroza.com.Zebra7.Config;

internal sealed class DbConnectionOptions
{
  public string Server { get; set; } = "127.0.0.1";
  public int Port { get; set; } = 5432;
  public string Database { get; set; } = "zebra7";
  public string UserId { get; set; } = "zebra7";
  public string Encoding { get; set; } = "UTF8";
  public bool Pooling { get; set; }
}
