/*
 * Persists TrialStatePersistenceModel as protected JSON in the local application data folder. Save
 * serializes the model, passes it through SecretProtector.Protect and writes the file directly.
 * TryLoad returns false with a null model when the file is missing, unprotecting fails, the JSON
 * is null or an exception is thrown.
 */
using System;
using System.IO;
using System.Text.Json;
using Fenroza.com.Zebra7.Security;

namespace Fenroza.com.Zebra7.Licensing;

internal sealed class TrialStateStore
{
    private static readonly JsonSerializerOptions SerializerOptions =
        new JsonSerializerOptions
        {
            WriteIndented = false
        };

    private static string DirectoryPath =>
        Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "Fenroza",
            "Zebra7");

    private static string FilePath =>
        Path.Combine(DirectoryPath, "trial_state.dat");

    /// <summary>
    /// Exists lets a caller tell a missing file from an unreadable one after TryLoad fails.
    /// </summary>
    public bool Exists => File.Exists(FilePath);

    public bool TryLoad(out TrialStatePersistenceModel? model)
    {
        model = null;

        if (!File.Exists(FilePath))
        {
            return false;
        }

        try
        {
            var encrypted = File.ReadAllText(FilePath);
            if (!SecretProtector.TryUnprotect(encrypted, out var json))
            {
                return false;
            }

            model = JsonSerializer.Deserialize<TrialStatePersistenceModel>(json, SerializerOptions);
            return model is not null;
        }
        catch
        {
            return false;
        }
    }

    public void Save(TrialStatePersistenceModel model)
    {
        Directory.CreateDirectory(DirectoryPath);
        var json = JsonSerializer.Serialize(model, SerializerOptions);
        var encrypted = SecretProtector.Protect(json);
        // The write goes straight over the existing file, with no temp file.
        File.WriteAllText(FilePath, encrypted);
    }

    /// <summary>
    /// After a clear, the next TrialStatusService.Evaluate finds no file and starts a new 60-day
    /// trial.
    /// </summary>
    public void Clear()
    {
        if (File.Exists(FilePath))
        {
            File.Delete(FilePath);
        }
    }
}
