using System;
namespace Unity.IO.Compression
{
    internal class CopyEncoder
    {
        /// <summary>
        /// Any input too big for one block is handled by calling again; each call writes a single
        /// block.
        /// </summary>
        private const int PaddingSize = 5; // We need to add enough zeros at the end of our output stream to pad for the max
                                           // block size.  Since the max uncompressed block size is 64K minus 1 and a non-compressed
                                           // block can use 5 padding bytes, we add 5 bytes of padding.
        private const int MaxUncompressedBlockSize = 65536;//Unity Change: max block size is (2^16) per Section 3.2.4 https://www.ietf.org/rfc/rfc1951.txt
        public CopyEncoder() { }

        // GetBlock() : Compress using no compression mode
        // Bits Encoding: 
        // bits 0-2 : 000 or 001 (000 = not final block, 001 = final block)
        // bits 3-8 : zeros
        // bits 9-24 : 16 bit uncompressed byte count
        // bits 25-40 : 16 bit complement of the byte count
        // bits 40+ : the uncompressed bit stream
        //
        // Multiple blocks may be output if the size of the uncompressed input will not fit in a single block.
        //
        public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
        {
            // This stays 0 when the input is null, so a null input writes an empty block with
            // length 0 and complement 0xFFFF.
            int bytesToCopy = 0;              // number of uncompressed bytes that we have to write to output.

            if (input != null)                           // null is used by the calling code to flush remaining buffered data and add an empty block as the finial data
            {
                // input will not fit in one block we copy 65536 - 5 bytes each round.  5 is the
                // amount of padding we need to prepend to align the copied uncompressed bits on a byte boundary.
                bytesToCopy = Math.Min(input.Count, output.FreeBytes - PaddingSize - output.BitsInBuffer);

                // The length must fit in the 16-bit LEN field, so one block carries at most 65531
                // bytes.
                if (bytesToCopy > MaxUncompressedBlockSize - PaddingSize) // max size without padding
                    bytesToCopy = MaxUncompressedBlockSize - PaddingSize;
            }

            // write out bit 0 (final block indicator) and bits 1 and 2 ( compression mode 00)
            if (isFinal)
                output.WriteBits(3, 0x01);
            else
                output.WriteBits(3, 0x00);

            // Stored block data must start on a byte boundary, so the bits after the 3-bit header
            // are padded out.
            output.FlushBits(); // align stream to byte boundary.

            WriteLenNLen((ushort)bytesToCopy, output);                      // write out the length of the uncompressed bits and the complement

            // Copy bytesToCopy bytes into output and advance the input stream by that many bytes.
            if (input != null && bytesToCopy > 0)
            {
                // The input is advanced only after the bytes are written, so the caller can loop
                // until input.Count is 0.
                output.WriteBytes(input.Buffer, input.StartIndex, bytesToCopy);
                input.ConsumeBytes(bytesToCopy);
            }
        }

        private void WriteLenNLen(ushort len, OutputBuffer output)
        {
            output.WriteUInt16(len);
            // NLEN is the ones' complement of LEN; for example, LEN 0x0005 gives 0xFFFA, which
            // decoders check.
            output.WriteUInt16((ushort)~len);
        }
    }
}
