/*
 * Maps file kinds to MIME type strings, held in each member's Description attribute. Members take
 * implicit values from their order, Accdb = 0 through Zip = 29. OutputFormat reuses those values,
 * so inserting or reordering members here changes what each OutputFormat member converts to.
 */
using System.ComponentModel;
using Bradario.Common.Enumerations;
using Bradario.Common.Extensions;

namespace Bradario.Common.Constants
{
    public enum MimeType
    {
        [Description("application/msaccess")]
        Accdb,

        /// <summary>
        /// Audit, Log and Txt all carry "text/plain", and Doc/Dot and Xls/Xlt share strings as
        /// well, so a MIME string cannot be mapped back to a single member.
        /// </summary>
        [Description("text/plain")]
        Audit,

        [Description("image/bmp")]
        Bmp,

        [Description("text/css")]
        Css,

        [Description("text/csv")]
        Csv,

        [Description("application/msword")]
        Doc,

        [Description("application/vnd.openxmlformats-officedocument.wordprocessingml.document")]
        Docx,

        [Description("application/msword")]
        Dot,

        [Description("application/vnd.openxmlformats-officedocument.wordprocessingml.template")]
        Dotx,

        [Description("image/gif")]
        Gif,

        [Description("text/html")]
        Html,

        [Description("image/ico")]
        Icon,

        [Description("image/jpeg")]
        Jpeg,

        [Description("text/javascript")]
        Js,

        [Description("text/json")]
        Json,

        [Description("text/plain")]
        Log,

        [Description("application/x-msaccess")]
        Mdb,

        /// <summary>
        /// OctetStream carries the generic binary type rather than one tied to a particular file
        /// kind.
        /// </summary>
        [Description("application/octet-stream")]
        OctetStream,

        [Description("application/pdf")]
        Pdf,

        [Description("image/pjpeg")]
        Pjpeg,

        [Description("image/png")]
        Png,

        [Description("text/rtf")]
        Rtf,

        [Description("image/tiff")]
        Tiff,

        [Description("text/plain")]
        Txt,

        [Description("application/msexcel")]
        Xls,

        [Description("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        Xlsx,

        [Description("application/msexcel")]
        Xlt,

        [Description("application/vnd.openxmlformats-officedocument.spreadsheetml.template")]
        Xltx,

        [Description("text/xml")]
        Xml,

        [Description("application/zip")]
        Zip
    }
}
