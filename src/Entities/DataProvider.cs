/*
 * Keeps bytes for FileHelpers in an in-memory stream that grows by appending and is read at
 * absolute positions. Each read sets the stream position first, so earlier reads or writes never
 * shift later ones.
 */
using System;
using System.IO;
using FileHelpers;

namespace FTRestore.Entities
{
    internal class DataProvider : AbstractDataProvider
    {
        public override byte ReadByte(int position)
        {
            _buf.Position = position;
            return (byte)_buf.ReadByte();
        }

        public override byte[] ReadBytes(int position, int count)
        {
            // A start at or past the end gives null rather than an empty array.
            if (position >= _buf.Length)
                return null;

            // Clamps the count to the bytes left: with length 10, position 8 and count 5, two
            // bytes are returned.
            count = Math.Min(count, (int)(_buf.Length - position));
            var bytes = new byte[count];
            _buf.Position = position;
            _buf.Read(bytes, 0, count);
            return bytes;
        }

        public override int GetLength()
        {
            return (int)(_buf.Length);
        }

        protected override void AppendBytes(byte[] bytes)
        {
            AppendBytes(bytes, 0, bytes.Length);
        }

        protected override void AppendBytes(byte[] bytes, int offset, int count)
        {
            // Moves to the end first, because reads leave Position elsewhere and writing there
            // would overwrite data.
            _buf.Position = _buf.Length;
            _buf.Write(bytes, offset, count);
        }

        protected override void ClearBytes()
        {
            // Replaces the stream with a new empty one instead of truncating the old one.
            _buf = new MemoryStream();
        }

        private MemoryStream _buf = new MemoryStream();
    }
}
