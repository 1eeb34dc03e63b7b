/*
 * Mutable width and height pair; the parameterless constructor leaves both at zero.
 */
using System;

namespace Bradario.Common.Model
{
    public class Size
    {
        public Size()
        {
        }

        public Size(Int32 width, Int32 height)
        {
            Width = width;
            Height = height;
        }

        public Int32 Width { get; set; }

        public Int32 Height { get; set; }
    }
}
