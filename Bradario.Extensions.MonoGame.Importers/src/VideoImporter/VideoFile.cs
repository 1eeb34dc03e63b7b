/*
 * Settings from a .video XML file: source video path, target frame rate and output frame size.
 */
using System.Xml.Serialization;

namespace Bradario.Extensions.MonoGame.Importers.VideoImporter;

public class VideoFile
{
    public string VideoFileName { get; set; }
    public int TargetFPS { get; set; }
    public int OutputHeight { get; set; }
    public int OutputWidth { get; set; }
}
