/*
 * Plays a Video inside Bounds, advancing it on each Update and drawing it on each Draw, and
 * subscribes to its completion on Activate. On completion the video is stopped and either
 * CompletedAction runs or, when there is none, the view deactivates itself.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Framework.GDK.Animation;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using System.Collections.Generic;

namespace Bradario.Framework.GDK.Controls.Views;

public class VideoView : View
{
    public VideoView()
    {
    }

    public VideoView(Rectangle bounds, Video video, Action<VideoView> completedAction)
    {
        Bounds = bounds;
        Video = video;
        CompletedAction = completedAction;
    }

    public Rectangle Bounds { get; set; }
    public Video Video { get; set; }
    public Action<VideoView> CompletedAction { get; set; }

    /// <summary>
    /// When CompletedAction is set, the view stays active unless that action deactivates it. The
    /// handler removes itself from the video's callback, so one completion is handled once.
    /// </summary>
    private void OnVideoCompleted(Video video)
    {
        Video.Stop();

        if (CompletedAction != null)
        {
            CompletedAction(this);
        }
        else
        {
            Deactivate();
        }

        video.CompletedCallback -= OnVideoCompleted;
    }

    public override void Activate()
    {
        base.Activate();
        // Subscribes before Start so a completion raised during Start is not missed, and drops a
        // subscription left by a deactivation before the video completed.
        Video.CompletedCallback -= OnVideoCompleted;
        Video.CompletedCallback += OnVideoCompleted;
        Video.Start();
    }

    public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
    {
        Video.Tick();
    }

    public override void Draw(SpriteBatch spriteBatch)
    {
        Video.Draw(spriteBatch, Bounds);
    }
}
