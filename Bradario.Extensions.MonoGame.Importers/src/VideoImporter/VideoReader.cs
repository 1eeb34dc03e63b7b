/*
 * Loads a Video at run time by reading a frame count, that many textures, then a sound effect.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Framework.GDK.Animation;

namespace Bradario.Extensions.MonoGame.Importers.VideoImporter;

public class VideoReader : ContentTypeReader<Video>
{
    #region Methods

    protected override Video Read(ContentReader input, Video? existingInstance)
    {
        var frames = new List<Texture2D>();
        // The count comes before the frames, so a count of zero gives an empty frame list with the
        // sound read straight after.
        var numberOfFrames = input.ReadInt32();

        for (var i = 0; i < numberOfFrames; ++i)
        {
            frames.Add(input.ReadObject<Texture2D>());
        }

        var sound = input.ReadObject<SoundEffect>();

        // The Video starts at frame 0 with looping off and no completed callback.
        return new Video(frames, 0, false, sound, null);
    }

    #endregion Methods
}
