/*
 * Runs the frame loop for a stack of views, turning keyboard and player-one gamepad input into
 * per-frame lists of pressed and released keys that each view maps through its own control scheme.
 * Initialize seeds the previous input states and a default control scheme; base.Initialize then
 * calls LoadContent, which wires ActiveViews to the graphics device and this game before the
 * subclass's Load runs. Each Update compares current input with the states kept from the last
 * frame, updates the front view and any background views that opt in, then removes inactive views
 * and exits once none remain. Draw paints views bottom to top through the camera's transform. The
 * class also provides slot-based save files, texture loading helpers and factory methods for alert
 * and keyboard views.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Bradario.Framework.GDK.Data;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Adapters;
using Bradario.Framework.GDK.Controls;
using Bradario.Framework.GDK.Controls.Views;
using Bradario.Common.Resources;
using Bradario.Common.Logging;
using Microsoft.Xna.Framework.Content;

namespace Bradario.Framework.GDK.Architecture;

// This is mostly a rewrite of code from XNAGame for our use and control
[SuppressMessage("ReSharper", "BadControlBracesLineBreaks")]
public abstract class Game : Microsoft.Xna.Framework.Game
{
    #region Fields

    /// <summary>
    /// Shared by every instance; created on the first ClearScreen call from an embedded resource,
    /// then stretched from its top-left pixel to fill the screen.
    /// </summary>
    private static Texture2D DotTexture;
    protected GraphicsDeviceManager Graphics;

    protected SpriteBatch SpriteBatch;
    /// <summary>
    /// Input from the previous Update; null means there is no earlier reading, and then no keyboard
    /// transitions are reported.
    /// </summary>
    protected KeyboardState? OldKeyboardState;
    /// <summary>
    /// Stays null while no gamepad is connected, so a pad that connects mid-game produces its first
    /// events only on the frame after it is seen.
    /// </summary>
    protected GamePadState? OldGamePadState;
    protected ControlScheme DefaultControlScheme;
    protected KeyboardViewOptions DefaultKeyboardViewOptions;
    protected string GameTitle;

    /// <summary>
    /// Rebuilt on every Update, so a key shows up in PressedKeys or ReleasedKeys only on the single
    /// frame of its transition.
    /// </summary>
    protected IList<Key> ReleasedKeys;
    protected IList<Key> PressedKeys;
    protected bool QueueKeyEventsForViews;

    protected bool TreatSticksAsDPad;
    /// <summary>
    /// Thumbstick threshold, used on both sides of each axis when TreatSticksAsDPad is set; with
    /// 0.25, a stick at -0.3 on X counts as held left and one at -0.2 does not.
    /// </summary>
    protected float StickDeadZone;
    protected Dictionary<Key, bool> QueuedKeyEvents;
    /// <summary>
    /// Read once by Initialize to set the fixed time step, so changing it after Initialize has no
    /// effect on timing.
    /// </summary>
    protected int FrameRate;
    /// <summary>
    /// Passed to the storage lookup in Initialize, so a subclass must assign it before then.
    /// </summary>
    protected string StorageIdentifier;
    /// <summary>
    /// Backing field for Camera, which creates it on first access.
    /// </summary>
    public Camera2D _camera;

    #endregion Fields

    #region Architecture

    protected abstract void Load();
    protected abstract IGameSaveDataSerializer GetSaveGameDataSerializer();

    public Game()
    {
        // The XNA framework expects the GraphicsDeviceManager to be created in the game's
        // constructor, before Initialize.
        Graphics = new GraphicsDeviceManager(this);
        Content.RootDirectory = "Content";
        // These defaults are set before a subclass constructor body runs, so a subclass can
        // override any of them there, ahead of Initialize reading GameTitle, FrameRate and
        // StorageIdentifier.
        GameTitle = string.Empty;
        DefaultControlScheme = new();
        PressedKeys = new List<Key>();
        ReleasedKeys = new List<Key>();
        ActiveViews = Views.Empty;
        RealScreenWidth = 0;
        RealScreenHeight = 0;
        ScreenWidth = 0;
        ScreenHeight = 0;
        QueuedKeyEvents = new();
        TreatSticksAsDPad = false;
        StickDeadZone = 0.25f;
        FrameRate = 30;
        Random = new Random();
    }

    protected bool ShowMouseCursor { get => IsMouseVisible; set => IsMouseVisible = value; }
    protected string ContentDirectory { get => Content.RootDirectory; set => Content.RootDirectory = value; }
    public Random Random { get; set; }
    public IViews ActiveViews { get; private set; }

    /// <summary>
    /// Logical drawing size used by Bounds, ClearScreen and the camera; the Real pair below is the
    /// window's back buffer size.
    /// </summary>
    public int ScreenHeight { get; protected set; }
    public int ScreenWidth { get; protected set; }
    private int RealScreenHeight { get; set; }
    private int RealScreenWidth { get; set; }
    public IStorageDevice StorageDevice { get; protected set; }

    /// <summary>
    /// Covers the logical screen, not the window; after SetScreenSize(1280, 720, 640, 360) this is
    /// 0, 0, 640, 360.
    /// </summary>
    public Rectangle Bounds
    {
        get => new(0, 0, ScreenWidth, ScreenHeight);
    }
    public SpriteFont DefaultAlertFont { get; set; }
    public Color DefaultAlertTextColor { get; set; }
    public Color DefaultAlertBorderColor { get; set; }
    public Color DefaultAlertBackgroundColor { get; set; }
    public Rectangle DefaultAlertBounds { get; set; }
    /// <summary>
    /// Built on first access from the sizes current at that moment, so reading it before
    /// SetScreenSize creates a camera with zero sizes until SetScreenSize sets its resolution.
    /// </summary>
    public Camera2D Camera
    {
        get
        {
            if(_camera == null)
            {
                _camera = new Camera2D(new(RealScreenWidth, RealScreenHeight), new(ScreenWidth,
ScreenHeight));
            }
                
            return _camera;
        }
        private set
        {
            _camera = value;
        }
    }


    /// <summary>
    /// Reports keys that were down last frame and are up now; the keyboard and the gamepad are each
    /// checked only when both the previous and the current reading exist, otherwise that device
    /// contributes nothing.
    /// </summary>
    private IList<Key> GetReleasedKeys(KeyboardState? currentKeyboardState, GamePadState? currentGamePadState)
    {
        List<Key> retList = new();

        // Get released keys off of KeyboardState
        if (currentKeyboardState.HasValue && OldKeyboardState.HasValue)
        {
            KeyboardState oldKeyboardState = OldKeyboardState.Value;
            // Walking last frame's pressed keys finds every release, since a released key must
            // have been in that set.
            Keys[] pressedKeys = oldKeyboardState.GetPressedKeys();

            foreach (Keys pressedKey in pressedKeys)
            {
                if (currentKeyboardState.Value.IsKeyUp(pressedKey))
                    retList.Add(KeyAdapter.ToKey(pressedKey));
            }
        }

        // Get released keys off of GamePadState
        if (currentGamePadState.HasValue && OldGamePadState.HasValue)
        {
            retList.AddRange(ExtractButtonState(OldGamePadState.Value, currentGamePadState.Value, true));
        }

        return retList;
    }

    /// <summary>
    /// Compares two gamepad readings and returns the keys that changed in one direction: with
    /// extractReleased true it finds Pressed-to-Released transitions, otherwise
    /// Released-to-Pressed. Digital buttons use the swapped checkState and setState pair, while
    /// triggers and sticks are analog and need their own comparisons in each branch.
    /// </summary>
    private List<Key> ExtractButtonState(GamePadState oldGamePadState, GamePadState currentGamePadState, bool extractReleased)
    {
        List<Key> retList = new();
        ButtonState checkState = ButtonState.Released;
        ButtonState setState = ButtonState.Pressed;
        if (extractReleased)
        {
            checkState = ButtonState.Pressed;
            setState = ButtonState.Released;
        }

        // Check DPad
        if (oldGamePadState.DPad.Up == checkState)
        {
            if (currentGamePadState.DPad.Up == setState)
                retList.Add(Key.DPadUp);
        }
        if (oldGamePadState.DPad.Down == checkState)
        {
            if (currentGamePadState.DPad.Down == setState)
                retList.Add(Key.DPadDown);
        }
        if (oldGamePadState.DPad.Left == checkState)
        {
            if (currentGamePadState.DPad.Left == setState)
                retList.Add(Key.DPadLeft);
        }
        if (oldGamePadState.DPad.Right == checkState)
        {
            if (currentGamePadState.DPad.Right == setState)
                retList.Add(Key.DPadRight);
        }

        // Check buttons
        if (oldGamePadState.Buttons.A == checkState)
        {
            if (currentGamePadState.Buttons.A == setState)
                retList.Add(Key.ButtonA);
        }
        if (oldGamePadState.Buttons.B == checkState)
        {
            if (currentGamePadState.Buttons.B == setState)
                retList.Add(Key.ButtonB);
        }
        if (oldGamePadState.Buttons.X == checkState)
        {
            if (currentGamePadState.Buttons.X == setState)
                retList.Add(Key.ButtonX);
        }
        if (oldGamePadState.Buttons.Y == checkState)
        {
            if(currentGamePadState.Buttons.Y == setState)
                retList.Add(Key.ButtonY);
        }
        if (oldGamePadState.Buttons.Back == checkState)
        {
            if(currentGamePadState.Buttons.Back == setState)
                retList.Add(Key.ButtonBack);
        }
        // The Start button is reported as Key.ButtonSelect, which the default scheme maps to
        // KeyType.Select.
        if (oldGamePadState.Buttons.Start == checkState)
        {
            if(currentGamePadState.Buttons.Start == setState)
                retList.Add(Key.ButtonSelect);
        }
        if (oldGamePadState.Buttons.LeftShoulder == checkState) 
        {
            if (currentGamePadState.Buttons.LeftShoulder == setState)
                retList.Add(Key.ButtonLeftShoulder);
        }
        if (oldGamePadState.Buttons.RightShoulder == checkState) 
        {
            if (currentGamePadState.Buttons.RightShoulder == setState)
                retList.Add(Key.ButtonRightShoulder);
        }
        if (oldGamePadState.Buttons.LeftStick == checkState)
        {
            if (currentGamePadState.Buttons.LeftStick == setState)
                retList.Add(Key.ButtonLeftStick);
        }
        if (oldGamePadState.Buttons.RightStick == checkState)
        {
            if (currentGamePadState.Buttons.RightStick == setState)
                retList.Add(Key.ButtonRightStick);
        }

        // Release branch for the analog inputs: each test needs the value past its threshold last
        // frame and at or inside it now.
        if (extractReleased)
        {
            // Check triggers
            if (oldGamePadState.Triggers.Left > 0.5)
            {
                // A trigger counts as down above 0.5, so a left trigger moving from 0.7 to 0.5 is
                // a release, because 0.5 is not above the threshold.
                if (currentGamePadState.Triggers.Left <= 0.5)
                    retList.Add(Key.ButtonLeftTrigger);
            }
            if (oldGamePadState.Triggers.Right > 0.5)
            {
                if (currentGamePadState.Triggers.Right <= 0.5)
                    retList.Add(Key.ButtonRightTrigger);
            }

            // The left stick yields the same DPad keys as the pad itself, so moving the stick and
            // the DPad together can put the same key in the list twice.
            if (TreatSticksAsDPad)
            {
                // Get sticks as DPad

                if (oldGamePadState.ThumbSticks.Left.X < -StickDeadZone)
                {
                    // With StickDeadZone 0.25, X going from -0.6 to -0.1 crosses back over -0.25
                    // and reports DPadLeft as released.
                    if (currentGamePadState.ThumbSticks.Left.X >= -StickDeadZone)
                        retList.Add(Key.DPadLeft);
                }
                if (oldGamePadState.ThumbSticks.Left.X > StickDeadZone)
                {
                    if (currentGamePadState.ThumbSticks.Left.X <= StickDeadZone)
                        retList.Add(Key.DPadRight);
                }
                if (oldGamePadState.ThumbSticks.Left.Y < -StickDeadZone)
                {
                    if (currentGamePadState.ThumbSticks.Left.Y >= -StickDeadZone)
                        retList.Add(Key.DPadDown);
                }
                if (oldGamePadState.ThumbSticks.Left.Y > StickDeadZone)
                {
                    if (currentGamePadState.ThumbSticks.Left.Y <= StickDeadZone)
                        retList.Add(Key.DPadUp);
                }
            }
        }
        else
        {
            // Check triggers
            if (oldGamePadState.Triggers.Left <= 0.5)
            {
                // Mirror of the release branch: a left trigger moving from 0.3 to 0.8 crosses
                // above 0.5 and reports a press.
                if (currentGamePadState.Triggers.Left > 0.5)
                    retList.Add(Key.ButtonLeftTrigger);
            }
            if (oldGamePadState.Triggers.Right <= 0.5)
            {
                if (currentGamePadState.Triggers.Right > 0.5)
                    retList.Add(Key.ButtonRightTrigger);
            }

            if (TreatSticksAsDPad)
            {
                // Get sticks as DPad

                if (oldGamePadState.ThumbSticks.Left.X >= -StickDeadZone)
                {
                    if (currentGamePadState.ThumbSticks.Left.X < -StickDeadZone)
                        retList.Add(Key.DPadLeft);
                }
                if (oldGamePadState.ThumbSticks.Left.X <= StickDeadZone)
                {
                    if (currentGamePadState.ThumbSticks.Left.X > StickDeadZone)
                        retList.Add(Key.DPadRight);
                }
                if (oldGamePadState.ThumbSticks.Left.Y >= -StickDeadZone)
                {
                    if (currentGamePadState.ThumbSticks.Left.Y < -StickDeadZone)
                        retList.Add(Key.DPadDown);
                }
                if (oldGamePadState.ThumbSticks.Left.Y <= StickDeadZone)
                {
                    // For presses the stick must move from inside to beyond the dead zone; Y going
                    // from 0.1 to 0.5 reports DPadUp, so positive Y is treated as up.
                    if (currentGamePadState.ThumbSticks.Left.Y > StickDeadZone)
                        retList.Add(Key.DPadUp);
                }
            }
        }

        return retList;
    }

    /// <summary>
    /// Reports keys that are down now but were up last frame, with the same both-readings rule as
    /// GetReleasedKeys; a key held across frames appears only on its first frame.
    /// </summary>
    private IList<Key> GetPressedKeys(KeyboardState? currentKeyboardState, GamePadState? currentGamePadState)
    {
        List<Key> retList = new List<Key>();
        
        // Get pressed keys off of the KeyboardState
        if (currentKeyboardState.HasValue && OldKeyboardState.HasValue)
        {
            KeyboardState newKeyboardState = currentKeyboardState.Value;
            Keys[] pressedKeys = newKeyboardState.GetPressedKeys();
            foreach (Keys pressedKey in pressedKeys)
            {
                if (OldKeyboardState.Value.IsKeyUp(pressedKey))
                    retList.Add(KeyAdapter.ToKey(pressedKey));
            }
        }

        // Get pressed keys off of GamePadState
        if (currentGamePadState.HasValue && OldGamePadState.HasValue)
        {
            var keys = ExtractButtonState(OldGamePadState.Value, currentGamePadState.Value, false);
            retList.AddRange(keys);
        }

        return retList;
    }

    /// <summary>
    /// Builds a path relative to the storage device; slot 3 gives saves and slot3.sav joined with
    /// the platform's separator.
    /// </summary>
    private string GetSaveFilePath(int slot)
    {
        return Path.Combine("saves", $"slot{slot.ToString()}.sav");
    }

    /// <summary>
    /// Only player one is checked; input from other pads is not read anywhere in this class.
    /// </summary>
    private bool HasGamePad()
    {
        return GamePad.GetCapabilities(PlayerIndex.One).IsConnected;
    }

    /// <summary>
    /// Must run before the first Update, since it seeds OldKeyboardState and the default control
    /// scheme; base.Initialize then triggers LoadContent.
    /// </summary>
    protected override void Initialize()
    {
        Window.Title = GameTitle;
        Window.AllowUserResizing = false;
        // Integer milliseconds: 1000 / 30 gives 33 ms, about 30.3 frames per second, and a
        // FrameRate of zero would throw DivideByZeroException.
        TargetElapsedTime = new TimeSpan(0, 0, 0, 0, 1000 / FrameRate);
        IsFixedTimeStep = true;
        IsMouseVisible = true;

        // StorageIdentifier has to be set by now; UnloadContent later disposes the device obtained
        // here.
        StorageDevice = Data.StorageDevice.GetStorageDevice(StorageIdentifier);

        // We use the standard left direction keys
        DefaultControlScheme.Add(Key.W, KeyType.Up);
        DefaultControlScheme.Add(Key.A, KeyType.Left);
        DefaultControlScheme.Add(Key.S, KeyType.Down);
        DefaultControlScheme.Add(Key.D, KeyType.Right);
        // Several keys share one KeyType, so W and the Up arrow both reach views as KeyType.Up.
        DefaultControlScheme.Add(Key.Up, KeyType.Up);
        DefaultControlScheme.Add(Key.Left, KeyType.Left);
        DefaultControlScheme.Add(Key.Down, KeyType.Down);
        DefaultControlScheme.Add(Key.Right, KeyType.Right);
        DefaultControlScheme.Add(Key.Enter, KeyType.Select);
        DefaultControlScheme.Add(Key.Escape, KeyType.Back);

        // We map the NumPad numbers to the numbered buttons
        DefaultControlScheme.Add(Key.NumPad0, KeyType.Button0);
        DefaultControlScheme.Add(Key.NumPad1, KeyType.Button1);
        DefaultControlScheme.Add(Key.NumPad2, KeyType.Button2);
        DefaultControlScheme.Add(Key.NumPad3, KeyType.Button3);
        DefaultControlScheme.Add(Key.NumPad4, KeyType.Button4);
        DefaultControlScheme.Add(Key.NumPad5, KeyType.Button5);
        DefaultControlScheme.Add(Key.NumPad6, KeyType.Button6);
        DefaultControlScheme.Add(Key.NumPad7, KeyType.Button7);
        DefaultControlScheme.Add(Key.NumPad8, KeyType.Button8);
        DefaultControlScheme.Add(Key.NumPad9, KeyType.Button9);

        // We use DPad and the four face buttons of the Xbox controller
        DefaultControlScheme.Add(Key.DPadRight, KeyType.Right);
        DefaultControlScheme.Add(Key.DPadUp, KeyType.Up);
        DefaultControlScheme.Add(Key.DPadLeft, KeyType.Left);
        DefaultControlScheme.Add(Key.DPadDown, KeyType.Down);
        DefaultControlScheme.Add(Key.ButtonA, KeyType.Button0);
        DefaultControlScheme.Add(Key.ButtonB, KeyType.Button1);
        DefaultControlScheme.Add(Key.ButtonY, KeyType.Button2);
        DefaultControlScheme.Add(Key.ButtonX, KeyType.Button3);
        DefaultControlScheme.Add(Key.ButtonSelect, KeyType.Select);
        DefaultControlScheme.Add(Key.ButtonBack, KeyType.Back);

        // Everything else is assigned with less priority
        DefaultControlScheme.Add(Key.ButtonLeftShoulder, KeyType.Button4);
        DefaultControlScheme.Add(Key.ButtonRightShoulder, KeyType.Button5);
        DefaultControlScheme.Add(Key.ButtonLeftTrigger, KeyType.Button6);
        DefaultControlScheme.Add(Key.ButtonRightTrigger, KeyType.Button7);
        DefaultControlScheme.Add(Key.ButtonLeftStick, KeyType.Button8);
        DefaultControlScheme.Add(Key.ButtonRightStick, KeyType.Button9);

        // Assigned only after every mapping above has been added, so View.DefaultControlScheme
        // holds the complete default set.
        View.DefaultControlScheme = DefaultControlScheme;

        // Setup the view control states and handlers
        OldKeyboardState = Keyboard.GetState();
        // Without a connected pad, OldGamePadState stays null and gamepad events begin one frame
        // after a pad is first seen.
        if (HasGamePad())
            OldGamePadState = GamePad.GetState(PlayerIndex.One);

        base.Initialize();
    }

    protected override void LoadContent()
    {
        // LoadContent runs from base.Initialize, so the SpriteBatch and the ActiveViews setup
        // exist before the subclass's Load adds any views.
        SpriteBatch = new SpriteBatch(GraphicsDevice);
        ActiveViews.WithGraphicsDevice(GraphicsDevice);
        ActiveViews.WithGame(this);
        Load();
    }

    #endregion Architecture

    #region XNA

    protected override void Update(GameTime gameTime)
    {
        // Both key lists are computed before the stored states are replaced; doing it the other
        // way round would compare each reading with itself and report nothing.
        var keyState = Keyboard.GetState();
        var gamePadState = HasGamePad() ? (GamePadState?)GamePad.GetState(PlayerIndex.One) : null;
        PressedKeys = GetPressedKeys(keyState, gamePadState);
        ReleasedKeys = GetReleasedKeys(keyState, gamePadState);
        OldKeyboardState = keyState;
        OldGamePadState = gamePadState;

        //
        // Update all active views
        // 

        // Loop through in descending order so that any new views will be pushed into the background
        // after processing the old ones -- the new ones will process next call

        for (var i = ActiveViews.Count - 1; i >= 0; i--)
        {
            // Index Count - 1 is the front view; walking down means RemoveAt(i) only shifts
            // entries already visited, and views appended during this loop sit above i and wait
            // for the next Update.
            var view = ActiveViews.Items[i];
            // Each view turns the shared key lists into KeyType values through its own
            // ControlScheme.
            var viewPressedKeys = KeyAdapter.ToKeyTypeList(view.ControlScheme, PressedKeys);
            var viewReleasedKeys = KeyAdapter.ToKeyTypeList(view.ControlScheme, ReleasedKeys);

            // In view is in the background
            if (i < ActiveViews.Count - 1)
            {
                // Only update views that get updated even if they are in the background
                if (view.UpdateWhenNotFront)
                {
                    // A background view that opts in gets the same input as the front view, and it
                    // is removed at once if it is no longer active afterwards.
                    view.Update(gameTime, viewPressedKeys, viewReleasedKeys);

                    //remove the view if it is no longer active
                    if (!view.IsActive)
                    {
                        ActiveViews.RemoveAt(i);
                    }
                }
                else
                {
                    // Otherwise a background view may store its events; they are replayed through
                    // RunQueuedKeyEvents when a removal leaves it on top.
                    if (view.QueueKeyPressesWhenNotFront)
                    {
                        view.UpdateQueuedKeyEvents(viewPressedKeys, viewReleasedKeys);
                    }
                }
            }
            // If view is in the front then just go ahead an update it directly
            else
            {
                view.Update(gameTime, viewPressedKeys, viewReleasedKeys);
            }

        }

        //
        // Loop back down and remove anything that has completed its action -- this is handled
        // separately from above just in case one view closes another as part of its action
        // 

        for (var i = ActiveViews.Count - 1; i >= 0; i--)
        {
            var view = ActiveViews.Items[i];

            //remove the view if it is no longer active
            if (!view.IsActive)
            {
                ActiveViews.RemoveAt(i);

                if (ActiveViews.Count > 0)
                {
                    // After each removal the new top view replays its queued events; with a stack
                    // of game and alert, closing the alert leaves the game on top and runs what it
                    // queued while covered. This also fires when the removed view was not the top
                    // one.
                    ActiveViews.Items[ActiveViews.Count - 1].RunQueuedKeyEvents(gameTime);
                }
            }
        }

        // Exit this game launcher completely if there are no more views
        base.Update(gameTime);
        // base.Exit is called once the stack is empty, so closing the last view ends the game; the
        // Exit method below only deactivates views and relies on this check.
        if (ActiveViews.Count == 0)
        {
            base.Exit();
        }
    }

    protected override void Draw(GameTime gameTime)
    {
        // BeginDraw comes before Begin, and the camera's ViewTransformationMatrix is passed to
        // Begin so every view's drawing goes through that transform.
        Camera.BeginDraw(GraphicsDevice);
        // Deferred sorting keeps the order of the calls, which is what lets later views paint over
        // earlier ones.
        SpriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null,
                 Camera.ViewTransformationMatrix);

        // Draw views in ascending order so that the most recent views are on top.
        // 0 is at the bottom of stack.

        foreach (IView view in ActiveViews.Items)
            view.Draw(SpriteBatch);

        SpriteBatch.End();
        base.Draw(gameTime);
    }

    protected override void UnloadContent()
    {
        // Assumes Initialize set StorageDevice; after this, SaveGameData throws on the null device
        // and LoadGameData returns GameSaveData.Empty through its catch.
        StorageDevice.Dispose();
        StorageDevice = null;
    }

    #endregion XNA

    #region Utility

    /// <summary>
    /// Lists the files on disk at filePath and loads each through the content manager as
    /// contentPath plus the bare file name, so contentPath needs its own trailing separator:
    /// Textures/ and grass.png give Textures/grass. Two files that differ only in extension give
    /// the same key, and Dictionary.Add then throws ArgumentException.
    /// </summary>
    protected void LoadTexturesInFolder(string filePath, string contentPath, Dictionary<string, Texture2D> textureStore, ContentManager content)
    {
        // Load background textures
        var files = Directory.GetFiles(filePath);
        foreach (var file in files)
        {
            var textureName = Path.GetFileNameWithoutExtension(file);
            textureStore.Add(textureName, content.Load<Texture2D>(contentPath + textureName));
        }
    }

    /// <summary>
    /// Same loading rule for a given list of names; a name already in textureStore, or repeated in
    /// the list, makes Add throw.
    /// </summary>
    protected void LoadTexturesFromList(List<string> textureNames, string contentPath, Dictionary<string, Texture2D> textureStore, ContentManager content) 
    {
        foreach (var textureName in textureNames) 
        {
            string file = contentPath + textureName;
            textureStore.Add(textureName, content.Load<Texture2D>(file));
        }
    }

    #endregion Utility

    #region Control

    /// <summary>
    /// Starts the loop through base.Run, which calls Initialize and then drives Update and Draw.
    /// </summary>
    public void Run()
    {
        base.Run();
    }

    /// <summary>
    /// Hides the base Exit and only deactivates views; the game ends on a later Update, once the
    /// removal passes have emptied ActiveViews and base.Exit is called.
    /// </summary>
    public void Exit()
    {
        foreach (IView v in ActiveViews.Items)
        {
            v.Deactivate();
        }
    }

    #endregion Control

    #region Data

    /// <summary>
    /// FileMode.Create replaces any file already in the slot, and the serializer is requested from
    /// the subclass on each call.
    /// </summary>
    public void SaveGameData(IGameSaveData saveData)
    {
        IGameSaveDataSerializer serializer = GetSaveGameDataSerializer();
        string filePath = GetSaveFilePath(saveData.Slot);

        using (FileStream stream = StorageDevice.OpenFile(filePath, FileMode.Create, FileAccess.Write))
        {
            serializer.Serialize(stream, saveData);
        }
    }

    /// <summary>
    /// Asks for OpenOrCreate so a missing file is not an error. A zero-length stream skips
    /// deserializing, and any exception, including a failing serializer, is swallowed. Each of
    /// these cases, like a null result, yields GameSaveData.Empty, so callers cannot tell a new
    /// slot from an unreadable one.
    /// </summary>
    public IGameSaveData LoadGameData(int slot)
    {
        IGameSaveData retVal = null;

        try
        {
            IGameSaveDataSerializer serializer = GetSaveGameDataSerializer();
            string filePath = GetSaveFilePath(slot);

            using (FileStream stream = StorageDevice.OpenFile(filePath, FileMode.OpenOrCreate, FileAccess.Read))
            {
                if (stream.Length > 0)
                {
                    retVal = serializer.Deserialize(stream);
                }
            }
        }
        catch (Exception)
        {
            // Do nothing here -- we must not have any game data
        }

        return retVal ?? GameSaveData.Empty;
    }

    #endregion

    #region ScreenSize

    /// <summary>
    /// The window and the logical drawing space take the same size, so nothing is scaled.
    /// </summary>
    public void SetScreenSize(int screenWidth, int screenHeight)
    {
        SetScreenSize(screenWidth, screenHeight, screenWidth, screenHeight);
    }

    /// <summary>
    /// The real sizes set the window's back buffer and the other pair sets the logical space;
    /// 1280x720 real with 640x360 logical gives Bounds of 640x360 and a camera that holds both
    /// sizes. Each call forces windowed mode, and ApplyChanges applies the buffer size at once.
    /// </summary>
    public void SetScreenSize(int realScreenWidth, int realScreenHeight, int screenWidth, int screenHeight)
    {
        RealScreenWidth = realScreenWidth;
        RealScreenHeight = realScreenHeight;
        ScreenWidth = screenWidth;
        ScreenHeight = screenHeight;
        Graphics.PreferredBackBufferWidth = RealScreenWidth;
        Graphics.PreferredBackBufferHeight = RealScreenHeight;
        Graphics.IsFullScreen = false;
        Graphics.ApplyChanges();
        // Reading Camera here creates it if needed, so the camera exists after this call even if
        // nothing read it before.
        Camera.SetResolution(new(RealScreenWidth, RealScreenHeight), new(ScreenWidth, ScreenHeight));
        // The camera is centred on the new logical screen, or it keeps the old one's centre.
        Camera.ResetPosition();
    }

    #endregion

    #region Graphics

    public void ClearScreen(SpriteBatch spriteBatch, Color color)
    {
        // Created once, with the device of the sprite batch passed in, then reused for every later
        // call and every instance.
        if(DotTexture == null)
        {
            ResourceProvider rp = new(typeof(Game).Assembly, LogManager.EmptyLogWriter);
            DotTexture = Texture2D.FromStream(spriteBatch.GraphicsDevice, 
                rp.GetStream(ResourceNames.Dot));
        }

        // Stretches the texture's top-left pixel over 0, 0 to ScreenWidth, ScreenHeight in the
        // batch's coordinates, so the call must come between the batch's Begin and End.
        spriteBatch.Draw(DotTexture, new Rectangle(0, 0, ScreenWidth, ScreenHeight), new Rectangle(0, 0, 1, 1), color);
    }

    #endregion

    #region Views

    #region Keyboard

    /// <summary>
    /// Until this is called, every GetKeyboardView overload returns null.
    /// </summary>
    public void WithDefaultKeyboardViewOptions(KeyboardViewOptions options)
    {
        DefaultKeyboardViewOptions = options;
    }

    public KeyboardView GetKeyboardView(Action<string> returnCallback)
    {
        return GetKeyboardView(string.Empty, returnCallback);
    }

    /// <summary>
    /// Passes string.Empty as the placeholder, so this overload only sets the starting text.
    /// </summary>
    public KeyboardView GetKeyboardView(string initialValue, Action<string> returnCallback)
    {
        return GetKeyboardView(string.Empty, initialValue, returnCallback);
    }

    /// <summary>
    /// The view takes its bounds from DefaultKeyboardViewOptions; callers must handle a null result
    /// when no options were set.
    /// </summary>
    public KeyboardView GetKeyboardView(string placeholder, string initialValue, Action<string> returnCallback)
    {
        if (DefaultKeyboardViewOptions == null)
            return null;
        return GetKeyboardView(DefaultKeyboardViewOptions.Bounds, placeholder, initialValue, returnCallback);
    }

    /// <summary>
    /// Unlike ShowAlert, no GetKeyboardView overload pushes the view onto ActiveViews; the caller
    /// adds it.
    /// </summary>
    public KeyboardView GetKeyboardView(Rectangle bounds, string placeholder, string initialValue, Action<string> returnCallback)
    {
        KeyboardView kbv = null;
        if(DefaultKeyboardViewOptions != null)
            kbv = new KeyboardView(bounds, placeholder, initialValue, DefaultKeyboardViewOptions, returnCallback);
        return kbv;
    }
    #endregion

    #region Alert

    /// <summary>
    /// Sets the default parameters for any methods that call ShowAlert
    /// without specifying the parameters.
    /// </summary>
    /// <param name="options"></param>
    public void WithDefaultAlertOptions(Game.AlertOptions options)
    {
        // The values are copied at call time, so later changes to the options object do not change
        // these defaults.
        DefaultAlertFont = options.DefaultAlertFont;
        DefaultAlertTextColor = options.DefaultAlertTextColor;
        DefaultAlertBorderColor = options.DefaultAlertBorderColor;
        DefaultAlertBackgroundColor = options.DefaultAlertBackgroundColor;
        DefaultAlertBounds = options.DefaultAlertBounds;
    }
    /// <summary>
    /// Every shorter ShowAlert overload fills its gaps from the Default properties; without
    /// WithDefaultAlertOptions the font is null, and the colours and bounds are their zero
    /// defaults.
    /// </summary>
    public WindowedTextView ShowAlert(string text)
    {
        return ShowAlert(DefaultAlertFont, DefaultAlertBounds, 
            DefaultAlertTextColor, DefaultAlertBorderColor, 
            DefaultAlertBackgroundColor, text);
    }

    public WindowedTextView ShowAlert(string text, Action completedAction)
    {
        return ShowAlert(DefaultAlertFont, DefaultAlertBounds, DefaultAlertTextColor, 
            DefaultAlertBorderColor, DefaultAlertBackgroundColor, text, completedAction);
    }

    public WindowedTextView ShowAlert(Rectangle bounds, string text)
    {
        return ShowAlert(DefaultAlertFont, bounds, DefaultAlertTextColor, 
            DefaultAlertBorderColor, DefaultAlertBackgroundColor, text);
    }

    public WindowedTextView ShowAlert(Rectangle bounds, string text, Action completedAction)
    {
        return ShowAlert(DefaultAlertFont, bounds, 
            DefaultAlertTextColor, DefaultAlertBorderColor, 
            DefaultAlertBackgroundColor, text, completedAction);
    }

    public WindowedTextView ShowAlert(SpriteFont font, Rectangle bounds, string text)
    {
        return ShowAlert(font, bounds, DefaultAlertTextColor, DefaultAlertBorderColor, DefaultAlertBackgroundColor, text);
    }

    public WindowedTextView ShowAlert(SpriteFont font, Rectangle bounds, string text, Action completedAction)
    {
        return ShowAlert(font, bounds, DefaultAlertTextColor, DefaultAlertBorderColor, DefaultAlertBackgroundColor, 
            text, completedAction);
    }

    public WindowedTextView ShowAlert(SpriteFont font, Rectangle bounds, Color textColor, Color borderColor, 
        Color backgroundColor, string text)
    {
        // Passes a null completedAction, so this alert has no callback.
        return ShowAlert(font, bounds, textColor, borderColor, backgroundColor, text, null);
    }

    public WindowedTextView ShowAlert(SpriteFont font, Rectangle bounds, Color textColor, Color borderColor, 
        Color backgroundColor, string text, Action completedAction)
    {
        // The text goes to the constructor and again to DisplayText before the view is pushed on
        // top of ActiveViews; when called from a view's Update, the alert becomes the front view
        // and gets input from the next frame.
        WindowedTextView textView =
            new WindowedTextView(
                font,
                bounds,
                borderColor,
                backgroundColor,
                textColor,
                completedAction,
                text)
                ;
        textView.DisplayText(text);
        ActiveViews.Add(textView);

        return textView;
    }

    #endregion

    #endregion Views

    /// <summary>
    /// Plain settings holder for WithDefaultAlertOptions; its property names match the Game
    /// properties they are copied into.
    /// </summary>
    public class AlertOptions
    {
        public SpriteFont DefaultAlertFont { get; set; }
        public Color DefaultAlertTextColor { get; set; }
        public Color DefaultAlertBorderColor { get; set; }
        public Color DefaultAlertBackgroundColor { get; set; }
        public Rectangle DefaultAlertBounds { get; set; }
    }
}
