/*
 * Enumerates file types. Each member's DefaultValue and Description both hold the lowercase
 * extension with its leading dot. Members take implicit values from 0 in declaration order, so
 * Accdb is 0 and is also default(FileExtension). Apart from Icon, a member name is its extension
 * without the dot, capitalized. That lets a case-insensitive parse of text like "pdf" find the
 * member.
 */
namespace Bradario.Common.Constants
{
  using System.ComponentModel;

  public enum FileExtension
  {
    [DefaultValue(".accdb")]
    [Description(".accdb")]
    Accdb,
    [DefaultValue(".audit")]
    [Description(".audit")]
    Audit,
    [DefaultValue(".bmp")]
    [Description(".bmp")]
    Bmp,
    [DefaultValue(".css")]
    [Description(".css")]
    Css,
    [DefaultValue(".csv")]
    [Description(".csv")]
    Csv,
    [DefaultValue(".doc")]
    [Description(".doc")]
    Doc,
    [DefaultValue(".docx")]
    [Description(".docx")]
    Docx,
    [DefaultValue(".dot")]
    [Description(".dot")]
    Dot,
    [DefaultValue(".dotx")]
    [Description(".dotx")]
    Dotx,
    [DefaultValue(".emf")]
    [Description(".emf")]
    Emf,
    [DefaultValue(".exif")]
    [Description(".exif")]
    Exif,
    [DefaultValue(".gif")]
    [Description(".gif")]
    Gif,
    /// <summary>
    /// Htm and Html are separate members with separate values (12 and 13), as are Jpeg/Jpg and
    /// Tif/Tiff. Code that compares members must list both spellings.
    /// </summary>
    [DefaultValue(".htm")]
    [Description(".htm")]
    Htm,
    [DefaultValue(".html")]
    [Description(".html")]
    Html,
    /// <summary>
    /// The name Icon does not match the extension "ico", so parsing "ico" as a member name fails.
    /// Mapping from the extension must go through the attribute instead.
    /// </summary>
    [DefaultValue(".ico")]
    [Description(".ico")]
    Icon,
    [DefaultValue(".jpeg")]
    [Description(".jpeg")]
    Jpeg,
    [DefaultValue(".jpg")]
    [Description(".jpg")]
    Jpg,
    [DefaultValue(".log")]
    [Description(".log")]
    Log,
    [DefaultValue(".mdb")]
    [Description(".mdb")]
    Mdb,
    [DefaultValue(".mpp")]
    [Description(".mpp")]
    Mpp,
    [DefaultValue(".mppx")]
    [Description(".mppx")]
    Mppx,
    [DefaultValue(".out")]
    [Description(".out")]
    Out,
    [DefaultValue(".pdf")]
    [Description(".pdf")]
    Pdf,
    [DefaultValue(".png")]
    [Description(".png")]
    Png,
    [DefaultValue(".ppt")]
    [Description(".ppt")]
    Ppt,
    [DefaultValue(".pptx")]
    [Description(".pptx")]
    Pptx,
    [DefaultValue(".tif")]
    [Description(".tif")]
    Tif,
    [DefaultValue(".tiff")]
    [Description(".tiff")]
    Tiff,
    [DefaultValue(".trace")]
    [Description(".trace")]
    Trace,
    [DefaultValue(".txt")]
    [Description(".txt")]
    Txt,
    [DefaultValue(".vsd")]
    [Description(".vsd")]
    Vsd,
    [DefaultValue(".vsdx")]
    [Description(".vsdx")]
    Vsdx,
    [DefaultValue(".xls")]
    [Description(".xls")]
    Xls,
    [DefaultValue(".xlsx")]
    [Description(".xlsx")]
    Xlsx,
    [DefaultValue(".xlt")]
    [Description(".xlt")]
    Xlt,
    [DefaultValue(".xltx")]
    [Description(".xltx")]
    Xltx,
    [DefaultValue(".xml")]
    [Description(".xml")]
    Xml,
    /// <summary>
    /// Wmf is declared after Xml, so it is 37 and Zip is 38. Inserting a member earlier in the list
    /// renumbers everything after it.
    /// </summary>
    [DefaultValue(".wmf")]
    [Description(".wmf")]
    Wmf,
    [DefaultValue(".zip")]
    [Description(".zip")]
    Zip
  }
}
