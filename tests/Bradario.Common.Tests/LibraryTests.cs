/*
 * Exercises the Bradario.Common library. The log writer is checked as it writes a block of
 * entries, pauses while another thread writes, and is acquired again after it is released. The
 * tests also cover BCrypt and Rijndael encryption, the static enum domain cache, a menu that wraps
 * around, and unique file names. Log files are read through ReadShared because a writer may still
 * hold them open.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Bradario.Common.Constants;
using Bradario.Common.Controls;
using Bradario.Common.Cryptography;
using Bradario.Common.Enumerations;
using Bradario.Common.IO;
using Bradario.Common.Logging;

namespace Bradario.Common.Tests;

public class LibraryTests
{
    /// <summary>
    /// Opening with FileShare.ReadWrite allows reading while the log writer's own handle is still
    /// open for writing.
    /// </summary>
    private static string ReadShared(string path)
    {
        using var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
        return reader.ReadToEnd();
    }

    [Fact]
    public void LogWriterWritesBlocksAtOnceAndOpensAgainAfterRelease()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var log = LogManager.AquireLogWriter(folder, "Game");
        var block = log.GetBlock("Loading map");
        block.Entries.Add(LogEvent.Warn, "tile missing");

        log.Write(block);

        var text = ReadShared(log.FullFileName);
        // The block's title is written as an Info line and each entry follows with its level in
        // brackets.
        Assert.Contains("[Info] Loading map", text);
        Assert.Contains("[Warn] tile missing", text);
        LogManager.ReleaseLogWriter(log);

        // Releasing the writer allows the same folder and name to be acquired again and written
        // to.
        var again = LogManager.AquireLogWriter(folder, "Game");
        again.Write(LogEvent.Info, "second run");
        Assert.Contains("second run", ReadShared(again.FullFileName));
        LogManager.ReleaseLogWriter(again);
    }

    [Fact]
    public void PauseWaitsForABlockThatAnotherThreadIsWriting()
    {
        var log = LogManager.AquireLogWriter(Directory.CreateTempSubdirectory().FullName, "Threads");
        var block = log.GetBlock("Loading world");
        // The 50000 entries make the write last long enough for the loop below to catch it partway
        // through the block.
        for (var i = 0; i < 50000; i++) block.Entries.Add(LogEvent.Info, "tile {0} loaded", i);

        var writing = Task.Run(() => log.Write(block));
        // Spins until the file has bytes or the write has finished, so that Pause is called while
        // the block is being written.
        while (new FileInfo(log.FullFileName).Length == 0 && !writing.IsCompleted) { }
        log.Pause();
        writing.Wait();
        LogManager.ReleaseLogWriter(log);

        var lines = File.ReadAllLines(log.FullFileName);
        // The last entry comes just before the paused status line, so Pause waits for the whole
        // block instead of cutting it off.
        Assert.EndsWith("[Info] tile 49999 loaded", lines[^2]);
        Assert.EndsWith("(Status=Paused)", lines[^1]);
    }

    [Fact]
    public void CryptographyHashesWithBCryptAndEncryptsTextWithRijndael()
    {
        var hash = CryptographyProvider.BCryptMethod.EncryptWithSalt("secret", BCrypt.Net.BCrypt.GenerateSalt());
        Assert.True(BCrypt.Net.BCrypt.Verify("secret", hash));

        var key = Encoding.ASCII.GetBytes("0123456789abcdef");
        var iv = Encoding.ASCII.GetBytes("fedcba9876543210");
        // Decrypting with AES in CBC mode, using the same key and IV, must give the text followed
        // by the salt. So the result is that concatenation, encrypted and then Base64-encoded.
        var encrypted = new RijndaelCryptographyMethod(key, iv).EncryptWithSalt("secret", "pepper");

        using var aes = Aes.Create();
        aes.Key = key;
        Assert.Equal("secretpepper", Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(encrypted), iv)));
    }

    [Fact]
    public void EnumCacheHoldsDomainsOfSeveralEnumTypes()
    {
        // The cache is static for each type argument, so the domains of both enum types sit
        // together under int.
        EnumDomainCache<int>.Add(new EnumDomain<int>(typeof(Direction)));
        EnumDomainCache<int>.Add(new EnumDomain<int>(typeof(LogEvent)));

        Assert.Equal(typeof(LogEvent), EnumDomainCache<int>.Lookup(typeof(LogEvent)).SourceType);
        // A type that was never added gives an empty domain rather than null.
        Assert.True(EnumDomainCache<int>.Lookup(typeof(EqualityType)).IsEmpty);
    }

    [Fact]
    public void LoopingMenuWrapsBackPastItsFirstOption()
    {
        var options = MenuOptions.Empty;
        options.Add(new MenuOption("New", true));
        options.Add(new MenuOption("Load", true));
        options.Add(new MenuOption("Exit", true));
        var menu = new Menu(options);

        // Starting at index 0 of three options, going back four wraps round: 0 - 4 = -4, and -4 +
        // 6 = 2, so the result is index 2, "Exit".
        Assert.Equal(2, menu.Advance(-4));
        Assert.Equal("Exit", menu.SelectedOption.Text);
    }

    [Fact]
    public void UniqueFilenameCountsUpPastTakenNames()
    {
        var report = Path.Combine(Directory.CreateTempSubdirectory().FullName, "report.txt");
        // While no file has that name yet, the name comes back unchanged.
        Assert.Equal(report, FileHelpers.GetUniqueFilename(report));

        File.WriteAllText(report, string.Empty);
        File.WriteAllText(Path.ChangeExtension(report, null) + "1.txt", string.Empty);

        // With report.txt and report1.txt both taken, counting goes up to report2.txt.
        // ChangeExtension with null removes ".txt" before the number is added.
        Assert.EndsWith("report2.txt", FileHelpers.GetUniqueFilename(report));
    }
}
