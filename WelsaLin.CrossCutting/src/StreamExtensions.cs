using System.IO;

namespace WelsaLin.CrossCutting
{
    public static class StreamExtensions
    {
        /// <summary>
        /// Reads the stream from its current position to the end into a byte array.
        /// </summary>
        public static byte[] AsByteArray(this Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
