/*
 * Maps a fixed virtual resolution onto the physical screen at the same aspect ratio, and supplies
 * a view matrix for panning, rotating and zooming within it. SetResolution derives a uniform scale
 * matrix and a centered viewport from the two sizes. The Position, Rotation and Zoom setters and
 * SetResolution mark the view matrix dirty, and the matrix getter rebuilds it from all of them.
 * BeginDraw clears the whole screen with the letterboxing color, then leaves the device on the
 * virtual viewport for the drawing that follows.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Common.Model;

namespace Bradario.Framework.GDK.Architecture
{
    public class Camera2D
    {
        #region _00_ DEPENDENCIES

        #endregion

        #region _01_ FIELDS, PROPERTIES

        private Matrix _viewTransformationMatrix;
        private float _zoom;
        private float _rotation;
        private Vector2 _position;

        public Color LetterboxingColor { get; set; } = Color.Black;

        private bool IsViewTransformationDirty { get; set; }
        private Size ScreenResolution { get; set; }
        private Size VirtualResolution { get; set; }
        private Viewport NativeResolutionViewport { get; set; }
        private Viewport VirtualResolutionViewport { get; set; }
        private Matrix ResolutionScaleMatrix { get; set; }

        public Matrix ViewTransformationMatrix
        {
            get
            {
                // When the flag is set, the matrix is rebuilt from the current position, rotation,
                // zoom and resolution scale.
                if (IsViewTransformationDirty)
                {
                    _viewTransformationMatrix = GenerateViewTransformationMatrix();
                }
                return _viewTransformationMatrix;
            }
        }

        public float Zoom
        {
            get => _zoom;
            set
            {
                _zoom = value;
                // Values below 0.1 are clamped, so a zero or negative zoom can't collapse or
                // mirror the scale; for example 0 or -2 become 0.1.
                if (_zoom < 0.1f)
                {
                    _zoom = 0.1f;
                }
                IsViewTransformationDirty = true;
            }
        }

        public float Rotation
        {
            get => _rotation;
            set
            {
                _rotation = value;
                IsViewTransformationDirty = true;
            }
        }

        public Vector2 Position
        {
            get => _position;
            set
            {
                _position = value;
                IsViewTransformationDirty = true;
            }
        }

        #endregion

        #region _02_ CONSTRUCTORS

        private Camera2D()
        {
        }

        public Camera2D(Size screenResolution, Size virtualResolution)
        {
            _zoom = 1.0f;
            _rotation = 0.0f;
            // SetResolution must run first, because ResetPosition reads VirtualResolution.
            SetResolution(screenResolution, virtualResolution);
            ResetPosition();
        }

        #endregion

        #region _03_ FINALIZER

        #endregion

        #region _04_ METHODS_08_INTERFACE_OVERRIDE_09_GAME_STATE_LOGIC

        #endregion

        #region _05_ METHODS_PUBLIC

        #endregion

        #region __06_ METHODS_PUBLIC_PROPERTIES

        #endregion

        #region _09_ METHODS_PRIVATE
        private Matrix GenerateViewTransformationMatrix()
        {
            // XNA matrices use row vectors, so the factors apply left to right: offset by
            // Position, rotate, zoom, move the origin to the virtual center, then scale to the
            // screen. With a 320x180 virtual size and the reset Position (-160,-90), world point
            // (160,90) reaches the origin and ends at the center, so rotation and zoom pivot
            // there.
            return
            Matrix.CreateTranslation(new Vector3(Position.X, Position.Y, 0)) *
            Matrix.CreateRotationZ(Rotation) *
            Matrix.CreateScale(new Vector3(Zoom, Zoom, 1)) *
            Matrix.CreateTranslation(new Vector3(VirtualResolution.Width / 2f, VirtualResolution.Height / 2f, 0)) *
            ResolutionScaleMatrix;
        }

        private Viewport GenerateVirtualResolutionViewport()
        {
            var targetAspectRatio = (float)VirtualResolution.Width / (float)VirtualResolution.Height;
            // figure out the largest area that fits in this resolution at the desired aspect ratio
            var width = ScreenResolution.Width;
            // Full screen width is tried first, and adding 0.5 before the int cast rounds to
            // nearest. For a 1920x1200 screen and a 320x180 virtual size, the height is 1080,
            // which fits, giving a 1920x1080 viewport at (0,60) with bars above and below.
            var height = (int)(width / targetAspectRatio + .5f);

            // The page is too tall, so it is fitted to the height instead: a 2560x1080 screen
            // first gives a height of 1440, so the width becomes 1920, placed at x 320 with bars
            // on the sides.
            if (height > ScreenResolution.Height)
            {
                //It doesn't fit vertically, change to fit vertically
                height = ScreenResolution.Height;
                width = (int)(height * targetAspectRatio + .5f);
            }

            // set up the new viewport centered on the backbuffer
            return new Viewport(
                ScreenResolution.Width / 2 - width / 2,
                ScreenResolution.Height / 2 - height / 2,
                width,
                height);
        }
        #endregion

        #region _10_ METHODS_PUBLIC_SINGLETONS_AND_THREAD_SAFE
        public void SetResolution(Size screenResolution, Size virtualResolution)
        {
            ScreenResolution = screenResolution;
            VirtualResolution = virtualResolution;

            // The smaller axis ratio keeps the scaled virtual screen inside the physical one:
            // 1920x1200 over 320x180 gives min(6, 6.67) = 6, matching the 1920x1080 viewport.
            var scale = Math.Min((float)ScreenResolution.Width / (float)VirtualResolution.Width, (float)ScreenResolution.Height / (float)VirtualResolution.Height);
            ResolutionScaleMatrix = Matrix.CreateScale(scale, scale, 1);
            NativeResolutionViewport = new Viewport(0, 0, ScreenResolution.Width, ScreenResolution.Height);
            VirtualResolutionViewport = GenerateVirtualResolutionViewport();
            IsViewTransformationDirty = true;
        }

        public void BeginDraw(GraphicsDevice device)
        {
            // set to native res to clean the letterboxing
            device.Viewport = NativeResolutionViewport;
            device.Clear(LetterboxingColor);

            // set viewport to virtual resolution
            device.Viewport = VirtualResolutionViewport;
        }

        /// <summary>
        /// sets the cameras position to the center of the virtual screen.
        /// </summary>
        public void ResetPosition()
        {
            // The half-size is negated so that the view matrix maps world point (width/2,
            // height/2) to the virtual center.
            Position = new Vector2(-VirtualResolution.Width / 2f, -VirtualResolution.Height / 2f);
        }
        #endregion
    }
}
