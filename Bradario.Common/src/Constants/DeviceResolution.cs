/*
 * Lists screen sizes. Each DefaultValue holds "width x height" as a string. The portrait members
 * repeat the landscape sizes with width and height swapped.
 */
namespace Bradario.Common.Constants
{

  using System.ComponentModel;

  public enum DeviceResolution
  {
    /// <summary>
    /// Default is the first member, value 0. Its "0x0" string marks "no min/max", according to its
    /// Description.
    /// </summary>
    [DefaultValue("0x0")]
    [Description("Default (no min/max)")]
    Default,
    [DefaultValue("480x320")]
    [Description("Landscape (480 x 320)")]
    Landscape480x320,
    [DefaultValue("960x640")]
    [Description("Landscape (960x640)")]
    Landscape960x640,
    [DefaultValue("1024x768")]
    [Description("Landscape (1024 x 768)")]
    Landscape1024x768,
    [DefaultValue("2048x1536")]
    [Description("Landscape (2048 x 1536)")]
    Landscape2048x1536,
    [DefaultValue("320x480")]
    [Description("Portrait (320 x 480)")]
    Portrait320x480,
    [DefaultValue("640x960")]
    [Description("Portrait (640 x 960)")]
    Portrait640x960,
    [DefaultValue("768x1024")]
    [Description("Portrait (768 x 1024)")]
    Portrait768x1024,
    [DefaultValue("1536x2048")]
    [Description("Portrait (1536 x 2048)")]
    Portrait1536x2048
  };

}
