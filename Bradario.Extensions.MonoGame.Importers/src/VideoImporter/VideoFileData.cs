/*
 * Processed video content: one texture per extracted frame, in playback order, and the extracted
 * soundtrack.
 */
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;

namespace Bradario.Extensions.MonoGame.Importers.VideoImporter;

public class VideoFileData
{
    public List<Texture2DContent>? VideoFrames { get; set; }
    public SoundEffectContent? Sound { get; set; }
}
