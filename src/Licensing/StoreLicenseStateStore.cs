/*
 * Persists a StoreLicenseStateCacheModel under the local application data folder. Save serializes
 * it to compact JSON, passes the text through SecretProtector.Protect, writes it to a temp file
 * and then moves that file into place. TryLoad reverses these steps. It returns false and leaves
 * the model null when the file is missing, when unprotecting fails, when the JSON deserializes to
 * null, or when any exception is thrown.
 */
using System;
using System.IO;
using System.Text.Json;
using Fenroza.com.Zebra7.Security;

namespace Fenroza.com.Zebra7.Licensing;

internal sealed class StoreLicenseStateStore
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
            "Zebra7",
            "store");

    private static string FilePath =>
        Path.Combine(DirectoryPath, "license_state.dat");

    private static string TempFilePath =>
        Path.Combine(DirectoryPath, "license_state.tmp");

    public bool Exists => File.Exists(FilePath);

    public bool TryLoad(out StoreLicenseStateCacheModel? model)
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

            model = JsonSerializer.Deserialize<StoreLicenseStateCacheModel>(json, SerializerOptions);
            return model is not null;
        }
        catch
        {
            return false;
        }
    }

    public void Save(StoreLicenseStateCacheModel model)
    {
        // CreateDirectory does nothing if the folder already exists, so the first save also works.
        Directory.CreateDirectory(DirectoryPath);
        var json = JsonSerializer.Serialize(model, SerializerOptions);
        var encrypted = SecretProtector.Protect(json);
        // Writing to the temp file first means the real file is only swapped once the whole text
        // is written.
        File.WriteAllText(TempFilePath, encrypted);
        // File.Replace needs an existing destination, so Move is used on the first save.
        if (File.Exists(FilePath)) File.Replace(TempFilePath, FilePath, null);
        else File.Move(TempFilePath, FilePath);
    }
}
