/*
 * Checks that CopyEncoder writes stored deflate blocks that the framework's DeflateStream inflates
 * back to the exact input, and that a null input writes only the empty final block. Encode feeds
 * one input to GetBlock again and again against a single output buffer, counting the calls until
 * the input is used up, and returns just the bytes written.
 */
using System;
using System.IO;
using System.IO.Compression;
using Unity.IO.Compression;
using Xunit;

public class CopyEncoderTest
{
    static byte[] Encode(byte[] data, out int blocks)
    {
        CopyEncoder encoder = new CopyEncoder();
        OutputBuffer output = new OutputBuffer();
        // Spare room beyond the data holds the block headers, since stored blocks never shrink the
        // input.
        byte[] buffer = new byte[data.Length + 1000];
        output.UpdateBuffer(buffer);
        DeflateInput input = new DeflateInput { Buffer = data, StartIndex = 0, Count = data.Length };
        blocks = 0;
        do
        {
            // The block is marked final once no more than 65531 bytes remain.
            encoder.GetBlock(input, output, input.Count <= 65531);
            blocks++;
        } while (input.Count > 0);
        return buffer[..output.BytesWritten];
    }

    static byte[] Inflate(byte[] deflated)
    {
        using (DeflateStream inflater = new DeflateStream(new MemoryStream(deflated), CompressionMode.Decompress))
        using (MemoryStream result = new MemoryStream())
        {
            inflater.CopyTo(result);
            return result.ToArray();
        }
    }

    [Theory]
    [InlineData(5, 1)]
    [InlineData(150000, 3)]
    public void StoredBlocksInflateToTheInput(int length, int expectedBlocks)
    {
        byte[] data = new byte[length];
        new Random(length).NextBytes(data);
        byte[] deflated = Encode(data, out int blocks);
        Assert.Equal(expectedBlocks, blocks);
        Assert.Equal(data, Inflate(deflated));
    }

    [Fact]
    public void NullInputGivesTheEmptyFinalBlock()
    {
        OutputBuffer output = new OutputBuffer();
        byte[] buffer = new byte[16];
        output.UpdateBuffer(buffer);
        new CopyEncoder().GetBlock(null, output, true);
        byte[] written = buffer[..output.BytesWritten];
        Assert.Equal(new byte[] { 0x01, 0x00, 0x00, 0xFF, 0xFF }, written);
        Assert.Empty(Inflate(written));
    }
}
