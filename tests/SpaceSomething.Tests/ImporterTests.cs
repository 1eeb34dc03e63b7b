/*
 * Loads the prebuilt DrillShip sprite through the shared game's ContentManager, then makes a
 * one-second test clip with ffmpeg, builds it with dotnet mgcb using the video importer and
 * processor, and loads the built asset. Run starts an external tool and, on a nonzero exit code,
 * fails the test with the tool's output.
 */
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Bradario.Extensions.MonoGame.Importers.VideoImporter;
using Bradario.Framework.GDK.Animation;

namespace SpaceSomething.Tests;

/// <summary>
/// The content builder (dotnet-mgcb) hosts 001's importers; the game's Content is built with them,
/// and a short video is built here.
/// </summary>
[Collection("Game")]
public class ImporterTests(GameFixture fixture)
{
    private static void Run(string folder, string fileName, params string[] arguments)
    {
        var start = new ProcessStartInfo(fileName, arguments) { WorkingDirectory = folder, RedirectStandardOutput = true, RedirectStandardError = true };
        using var process = Process.Start(start)!;
        // Stdout is read asynchronously while stderr is read to the end, so a child that fills one
        // pipe cannot stall while the other is being drained.
        var output = process.StandardOutput.ReadToEndAsync();
        var error = process.StandardError.ReadToEnd();
        process.WaitForExit();
        Assert.True(process.ExitCode == 0, output.Result + error);
    }

    [Fact]
    public void TheBuilderRunsTheImportersForASpriteAndAVideo()
    {
        var sprite = fixture.Game.Content.Load<AnimatedSprite>(@"sprites\DrillShip");

        var fly = Assert.Single(sprite.Animations);
        Assert.Equal(new Point(32, 32), new Point(sprite.FrameWidth, sprite.FrameHeight));
        Assert.Equal(new Rectangle(0, 0, 32, 32), fly.FrameOffset);
        Assert.Equal(4, fly.FrameCount);

        var folder = Path.Combine(fixture.Root, "video");
        Directory.CreateDirectory(folder);
        Run(folder, "ffmpeg", "-loglevel", "error", "-f", "lavfi", "-i", "testsrc=size=32x32:rate=10", "-f", "lavfi", "-i", "sine", "-t", "1", "clip.mp4");
        // Asks for 5 frames per second at 16x16, so the one-second clip recorded at 10 fps should
        // give the 5 frames asserted below.
        File.WriteAllText(Path.Combine(folder, "clip.video"), "<VideoFile><VideoFileName>clip.mp4</VideoFileName><TargetFPS>5</TargetFPS><OutputHeight>16</OutputHeight><OutputWidth>16</OutputWidth></VideoFile>");
        Run(AppContext.BaseDirectory, "dotnet", "mgcb", "/quiet", $"/workingDir:{folder}", $"/outputDir:{folder}/bin", $"/intermediateDir:{folder}/obj", "/platform:DesktopGL", $"/reference:{typeof(VideoReader).Assembly.Location}", "/importer:VideoFileImporter", "/processor:VideoFileProcessor", "/build:clip.video");

        // A separate ContentManager is rooted at the build output folder so that Load finds the
        // freshly built asset.
        var video = new ContentManager(fixture.Game.Services, Path.Combine(folder, "bin")).Load<Video>("clip");

        Assert.Equal(5, video.VideoFrames.Count);
        Assert.Equal(16, video.VideoFrames[0].Width);
        Assert.NotNull(video.Sound);
    }
}
