/*
 * Imports a .video file by deserializing its XML into a VideoFile with XmlSerializer, so element
 * names must match the class and property names.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Content.Pipeline;

namespace Bradario.Extensions.MonoGame.Importers.VideoImporter;

[ContentImporter(
    ".video",
    DefaultProcessor = "VideoFileProcessor",
    DisplayName = "Video Importer - WeltaBex")]
public class VideoFileImporter : ContentImporter<VideoFile>
{
    public override VideoFile Import(string filename, ContentImporterContext context)
    {
        using var stream = new StreamReader(filename);
        var serializer = new XmlSerializer(typeof(VideoFile));

        return (VideoFile)serializer.Deserialize(stream);
    }
}
