/*
 * Turns a VideoFile into frame textures and a sound effect by running shell commands in a fresh
 * temp folder. The source is copied there, and ffmpeg scales and resamples it into numbered PNG
 * frames and then extracts the audio to Sound.mp3. Each frame and the audio are built through the
 * standard texture and sound effect processors. Steps run in sequence, a nonzero exit from any
 * command aborts the build, and the temp folder is removed on success or failure.
 */
using System.Diagnostics;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;

namespace Bradario.Extensions.MonoGame.Importers.VideoImporter;

[ContentProcessor(DisplayName = "Video - WeltaBex")]
public class VideoFileProcessor : ContentProcessor<VideoFile, VideoFileData>
{
    #region Methods

    /// <summary>
    /// Runs the command through bash so quoting and redirection apply; stderr is drained before
    /// waiting so a full pipe cannot stall the converter. A nonzero exit code fails the build
    /// with that output.
    /// </summary>
    private static void RunCommand(ContentProcessorContext context, string command)
    {
        // Only stderr is redirected, so the command's stdout is not captured.
        using var process = new Process
        {
            StartInfo = new ProcessStartInfo
            {
                FileName = "/bin/bash",
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            }
        };

        process.StartInfo.ArgumentList.Add("-c");
        process.StartInfo.ArgumentList.Add(command);

        process.Start();
        var error = process.StandardError.ReadToEnd();
        process.WaitForExit();

        if (process.ExitCode != 0)
        {
            throw new InvalidContentException($"Command failed ({process.ExitCode}): {command}\n{error}");
        }
    }

    /// <summary>
    /// Wraps the value in single quotes and turns each embedded quote into '\'' (close, escaped
    /// quote, reopen), so bash sees one literal word; for example it's becomes 'it'\''s', and null
    /// becomes ''.
    /// </summary>
    private static string QuoteForShell(string value)
    {
        return $"'{value?.Replace("'", "'\\''")}'";
    }

    public override VideoFileData Process(VideoFile videoFile, ContentProcessorContext context)
    {
        context.Logger.LogMessage("Processing VideoFile");

        // Only the file name is kept, so the copy lands directly in the temp folder under the same
        // name.
        var fileName = Path.GetFileName(videoFile.VideoFileName);

        // A random folder name per run keeps repeated or parallel builds from sharing files.
        var tempFolderPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(tempFolderPath);

        try
        {
            var framesFolderPath = Path.Combine(tempFolderPath, "frames");
            Directory.CreateDirectory(framesFolderPath);

            var sourceFileCopyPath = Path.Combine(tempFolderPath, fileName);

            context.Logger.LogMessage("Copying source file");

            RunCommand(
                context,
                string.Format(
                    Constants.ConsoleCommandFormats.CopySourceFile,
                    QuoteForShell(videoFile.VideoFileName),
                    QuoteForShell(sourceFileCopyPath)));

            context.Logger.LogMessage("Extracting video frames");

            // Width, height and fps go in as bare integers; only the two paths are quoted.
            var splitVideoIntoFramesCommand = string.Format(
                Constants.ConsoleCommandFormats.SplitVideoIntoFrames,
                QuoteForShell(sourceFileCopyPath),
                videoFile.OutputWidth,
                videoFile.OutputHeight,
                videoFile.TargetFPS,
                QuoteForShell(framesFolderPath));

            RunCommand(context, splitVideoIntoFramesCommand);

            context.Logger.LogMessage("Processing video frames");

            var videoFrames = new List<Texture2DContent>();

            // Frames are named frame000001.png onward, and the six-digit zero padding makes string
            // order match frame order, so frame000009 sorts before frame000010.
            var extractedFrames = Directory.EnumerateFiles(framesFolderPath).OrderBy(s => s);

            foreach (var extractedFrame in extractedFrames)
            {
                // Each PNG is built through TextureProcessor and loaded while it still exists in
                // the temp folder.
                videoFrames.Add(
                    context.BuildAndLoadAsset<Texture2DContent, Texture2DContent>(
                        new ExternalReference<Texture2DContent>(extractedFrame),
                        "TextureProcessor"));
            }

            context.Logger.LogMessage("Extracting audio");

            var extractAudioFileCommand = string.Format(
                Constants.ConsoleCommandFormats.ExtractAudio,
                QuoteForShell(sourceFileCopyPath),
                QuoteForShell(tempFolderPath));

            RunCommand(context, extractAudioFileCommand);

            // This path must match the output name hard-coded in the ExtractAudio template.
            var extractedAudioFilePath = Path.Combine(tempFolderPath, "Sound.mp3");

            var soundContent = context.BuildAndLoadAsset<SoundEffectContent, SoundEffectContent>(
                new ExternalReference<SoundEffectContent>(extractedAudioFilePath),
                "SoundEffectProcessor");

            return new VideoFileData
            {
                VideoFrames = videoFrames,
                Sound = soundContent
            };
        }
        finally
        {
            // Deleted only after both builds finish, since they read from this folder, and also
            // when a step fails.
            Directory.Delete(tempFolderPath, true);
        }
    }

    #endregion Methods

    #region Nested type: Constants

    /// <summary>
    /// Format templates for string.Format; path arguments are passed in already shell-quoted.
    /// </summary>
    private sealed class Constants
    {
        public sealed class ConsoleCommandFormats
        {
            public const string CopySourceFile = "cp {0} {1}";

            /// <summary>
            /// scale={1}:{2} sets width and height, setsar=1:1 forces square pixels so the stored
            /// size is the shown size, and fps={3} drops or repeats frames to reach the target
            /// rate.
            /// </summary>
            public const string SplitVideoIntoFrames =
                "ffmpeg -i {0} -vf scale={1}:{2},setsar=1:1,fps={3} {4}/frame%06d.png";

            public const string ConcatenateFrames = "convert +append {0}/frame*.png {1}/Sprite.png";
            public const string ExtractAudio = "ffmpeg -i {0} {1}/Sound.mp3";
        }
    }

    #endregion Nested type: Constants
}
