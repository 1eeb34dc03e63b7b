/*
 * Output formats whose values equal MimeType members, so a cast yields the MIME kind: Excel = 25
 * casts to MimeType.Xlsx.
 */
using Bradario.Common.Enumerations;
using Bradario.Common.Extensions;

namespace Bradario.Common.Constants
{
    public enum OutputFormat
    {
        Csv = MimeType.Csv,
        Excel = MimeType.Xlsx,
        Html = MimeType.Html,
        PlainText = MimeType.Txt,
        RichText = MimeType.Rtf,
        Word = MimeType.Docx
    }
}
