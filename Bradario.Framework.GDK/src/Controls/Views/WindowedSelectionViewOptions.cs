/*
 * Holds the settings for a windowed selection view: the menu to show, font, bounds, border,
 * background and text colors, pointer texture, and whether to close on back or on select. Every
 * property is settable and stays null or default until assigned.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Bradario.Common.Controls;

namespace Bradario.Framework.GDK.Controls.Views;

using Menu = Bradario.Common.Controls.Menu;

public class WindowedSelectionViewOptions()
{
    public Menu Menu { get; set; }        
    public SpriteFont Font { get; set; }        
    public Rectangle Bounds { get; set; }        
    public Color BorderColor { get; set; }        
    public Color BackgroundColor { get; set; }        
    public Color TextColor { get; set; }        
    public Color SelectedTextColor { get; set; }        
    public bool CloseOnBack { get; set; }        
    public bool CloseOnSelect { get; set; }        
    public Texture2D PointerTexture { get; set; }        
}
