/*
 * Flags are powers of two, so directions combine; for example, Up | Left is 5.
 */
namespace Bradario.Common.Constants
{
  using System;

  [Flags]
  public enum Direction
  {
    None = 0,
    Up = 1,
    Down = 2,
    Left = 4,
    Right = 8
  }
}
