using System;
namespace Unity.IO.Compression
{
    /// <summary>
    /// Writes bits, least significant first as deflate packs them, and whole bytes into the buffer
    /// handed to UpdateBuffer.
    /// </summary>
    internal class OutputBuffer
    {
        private byte[] byteBuffer;
        private int pos;
        private uint bitBuf;
        private int bitCount;

        internal void UpdateBuffer(byte[] output)
        {
            byteBuffer = output;
            pos = 0;
        }

        internal int BytesWritten { get { return pos; } }

        internal int FreeBytes { get { return byteBuffer.Length - pos; } }

        internal int BitsInBuffer { get { return bitCount; } }

        internal void WriteBits(int n, uint bits)
        {
            bitBuf |= bits << bitCount;
            bitCount += n;
            while (bitCount >= 8)
            {
                byteBuffer[pos++] = (byte)bitBuf;
                bitBuf >>= 8;
                bitCount -= 8;
            }
        }

        // Writes out the bits still held, padded with zeros to a whole byte.
        internal void FlushBits()
        {
            if (bitCount > 0)
            {
                WriteBits(8 - bitCount, 0);
            }
        }

        internal void WriteUInt16(ushort value)
        {
            byteBuffer[pos++] = (byte)value;
            byteBuffer[pos++] = (byte)(value >> 8);
        }

        internal void WriteBytes(byte[] bytes, int offset, int count)
        {
            Array.Copy(bytes, offset, byteBuffer, pos, count);
            pos += count;
        }
    }
}
