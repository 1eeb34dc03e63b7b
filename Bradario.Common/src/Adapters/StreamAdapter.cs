using System.IO;

namespace Bradario.Common.Adapters
{
  /// <summary>
  /// This static adapter class converts stream types to other stream types.
  /// </summary>
  public static class StreamAdapter
  {
    /// <summary>
    /// Every copy loop reads 32768 bytes at a time.
    /// </summary>
    private const int bufferSizeInBytes = 32768;

    /// <summary>
    /// Copies a stream in 32768 byte chunks.
    /// </summary>
    /// <param name="source">Is a stream.</param>
    /// <param name="target">Is a stream.</param>
    public static void Copy(Stream source, Stream target)
    {
      byte[] buffer = new byte[bufferSizeInBytes];
      int bytesRead = 0;

      // Read returns 0 only at end of stream, so a short read continues the loop.
      while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0)
      {
        target.Write(buffer, 0, bytesRead);
      }
    }
    
    /// <summary>
    /// Converts a stream to a byte array.
    /// </summary>
    /// <param name="stream">Is a stream object.</param>
    /// <returns>Returns a byte array.</returns>
    public static byte[] ToBytes(Stream stream)
    {
      // A MemoryStream argument is returned as is, so ToArray gives its entire contents, whatever
      // its Position.
      return StreamAdapter.ToBytes(StreamAdapter.ToMemoryStream(stream));
    }

    /// <summary>
    /// Converts a stream to a byte array.
    /// </summary>
    /// <param name="stream">Is a stream object.</param>
    /// <returns>Returns a byte array.</returns>
    public static byte[] ToBytes(MemoryStream stream)
    {
      return stream.ToArray();
    }

    /// <summary>
    /// Converts a stream to a MemoryStream.
    /// </summary>
    /// <param name="stream">Is a stream object.</param>
    /// <returns>Returns a MemoryStream.</returns>
    public static MemoryStream ToMemoryStream(Stream stream)
    {
      MemoryStream returnMemoryStream = new MemoryStream();

      // A MemoryStream is returned as the same instance, not copied, so the caller and result
      // share position and data.
      if (stream is System.IO.MemoryStream)
      {
        returnMemoryStream = stream as MemoryStream;
      }
      else
      {
        byte[] buffer = new byte[bufferSizeInBytes];
        int bytesIncrementalAmount = 0;

        // Rewinding makes non-seekable streams throw, and copies from the start even if the caller
        // had advanced.
        stream.Position = 0;
        while ((bytesIncrementalAmount = stream.Read(buffer, 0, buffer.Length)) > 0)
        {
          returnMemoryStream.Write(buffer, 0, bytesIncrementalAmount);
        }

        // The copy is rewound so the caller reads it from the start.
        returnMemoryStream.Position = 0;
      }

      return returnMemoryStream;
    }

    /// <summary>
    /// Converts a StreamObject to a FileInfo.
    /// </summary>
    /// <param name="stream">Is a stream object.</param>
    /// <param name="filePathAndName">Is the path and name of the outbound file.</param>
    /// <returns>Returns a file info object.</returns>
    public static FileInfo ToFile(Stream stream, string filePathAndName)
    {
      using (var fileWriter = new FileStream(filePathAndName, FileMode.Create, FileAccess.Write))
      {
        byte[] buffer = new byte[bufferSizeInBytes];
        int bytesIncrementalAmount = 0;

        // The whole stream is written from the start regardless of its current Position.
        stream.Position = 0;
        while ((bytesIncrementalAmount = stream.Read(buffer, 0, buffer.Length)) > 0)
        {
          fileWriter.Write(buffer, 0, bytesIncrementalAmount);
        }

        // Redundant with the using block's Dispose, but harmless.
        fileWriter.Close();
      }

      // The FileInfo is created after the writer is closed so its size and timestamps reflect the
      // written file.
      return new FileInfo(filePathAndName);
    }

    /// <summary>
    /// Converts a StreamObject to a FileInfo.
    /// </summary>
    /// <param name="stream">Is a stream object.</param>
    /// <param name="filePathAndName">Is the path and name o the oubound file.</param>
    /// <returns>Returns a file info object.</returns>
    public static FileInfo ToFile(MemoryStream stream, string filePathAndName)
    {
      using (var fileWriter = new FileStream(filePathAndName, FileMode.Create, FileAccess.Write))
      {
        // ToArray copies the whole buffer regardless of Position, so no rewind is needed.
        byte[] fileContents = StreamAdapter.ToBytes(stream);
        fileWriter.Write(fileContents, 0, fileContents.Length);
        fileWriter.Close();
      }

      return new FileInfo(filePathAndName);
    }

    /// <summary>
    /// Converts a stream to a string.
    /// </summary>
    /// <param name="stream">Is a binary stream.</param>
    /// <returns>Returns a string.</returns>
    public static string ToString(Stream stream)
    {
      string returnValue = null;
      // The reader detects a byte order mark to choose the encoding, and disposing it also closes
      // the caller's stream.
      using (StreamReader streamReader = new StreamReader(stream, true))
      {
        returnValue = streamReader.ReadToEnd();
      }
      return returnValue;
    }
  }
}
