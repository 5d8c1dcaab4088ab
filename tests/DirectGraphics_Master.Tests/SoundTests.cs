/*
 * Builds a small RIFF WAVE file on disk and checks that the wave reader reports its format, size
 * and samples, and that it rejects bad files and fills its fields on an in-memory open. A second
 * test creates a sound device and a three-copy sound buffer from that wave, plays it four times
 * and checks each copy's 3D values and samples. It also checks that releasing everything brings
 * the allocation count back to one block over its starting value.
 */
using Xunit;

public unsafe class SoundTests
{
    // a RIFF WAVE file: 8-bit mono PCM at 8000 Hz, a LIST chunk to pass over, then six bytes of data
    static string Wave()
    {
        // The chunks go fmt, then LIST, then data, so a reader that stops at the first chunk after
        // fmt would not find the samples.
        var wave = new System.IO.MemoryStream();
        var writer = new System.IO.BinaryWriter(wave);
        writer.Write("RIFF"u8);
        // The RIFF size counts everything after this field: 4 for "WAVE", 24 for fmt (8-byte
        // header plus 16), 12 for LIST (8 plus 3 bytes padded to 4) and 14 for data (8 plus 6),
        // giving 54.
        writer.Write(4 + 24 + 12 + 14);
        writer.Write("WAVEfmt "u8);
        writer.Write(16);
        writer.Write((short) 1);
        writer.Write((short) 1);
        writer.Write(8000);
        writer.Write(8000);
        writer.Write((short) 1);
        writer.Write((short) 8);
        writer.Write("LIST"u8);
        // The odd size 3 is followed by one pad byte, as RIFF keeps chunks on even sizes, so the
        // reader must round 3 up to 4 to land on "data".
        writer.Write(3);
        writer.Write("abc\0"u8);
        writer.Write("data"u8);
        writer.Write(6);
        writer.Write(new byte[] { 1, 2, 3, 4, 5, 6 });
        var path = System.IO.Path.Combine(Helpers.Dir, "sound.wav");
        System.IO.Directory.CreateDirectory(Helpers.Dir);
        System.IO.File.WriteAllBytes(path, wave.ToArray());
        return path;
    }

    [Fact]
    public void AWaveFileOpensWithItsFormatAndSize()
    {
        var wave = Module.CWaveFileCtor((CWaveFile*) Module.malloc(148u));
        // The numbers are read at the standard PCM format offsets: tag at 0, channels at 2, rate
        // at 4 and bits per sample at 14.
        Assert.Equal(0, Module.CWaveFileOpen(wave, Helpers.Str(Wave()), null, 1u));
        var format = (byte*) Module.CWaveFileGetFormat(wave);
        Assert.Equal(new[] { 1, 1, 8000, 8 }, new int[] { *(short*) format, *(short*) (format + 2), *(int*) (format + 4), *(short*) (format + 14) });
        Assert.Equal(6u, Module.CWaveFileGetSize(wave));
        var data = stackalloc byte[8];
        uint read;
        // Eight bytes are asked for but only six exist, so the read count must stop at the data
        // size; data[5] is the last sample written.
        Module.CWaveFileRead(wave, data, 8u, &read);
        Assert.Equal(6u, read);
        Assert.Equal(6, data[5]);
        Module.CWaveFileDtor(wave);
        var missing = Module.CWaveFileCtor((CWaveFile*) Module.malloc(148u));
        Assert.True(Module.CWaveFileOpen(missing, Helpers.Str(Helpers.Dir + "/missing.wav"), null, 1u) < 0);
        Assert.True(Module.CWaveFileOpen(missing, Helpers.Str(Helpers.Write("text.wav", "RIFF but not a wave")), null, 1u) < 0);
        // Both failed opens must leave the field at offset 4 at zero.
        Assert.Equal(0, Helpers.IntAt(missing, 4));
        Assert.Equal(0, Module.CWaveFileOpenFromMemory(missing, data, 6u, null, 1u));
        // After the in-memory open, offset 140 holds the length 6, and offsets 132 and 136 both
        // hold the caller's buffer address.
        Assert.Equal(new[] { 1, 6, (int) data, (int) data }, new[] { Helpers.IntAt(missing, 128), Helpers.IntAt(missing, 140), Helpers.IntAt(missing, 132), Helpers.IntAt(missing, 136) });
        // The same buffer opened with flag 2 instead of 1 must return this exact error code.
        Assert.Equal(-2147467263, Module.CWaveFileOpenFromMemory(missing, data, 6u, null, 2u));
    }

    [Fact]
    public void ThreeCopiesPlayInTurnAndEverythingIsFreed()
    {
        var before = Module.ArenaBlocks;
        var sound = Module.DirectSoundCtor((DirectSound*) Module.malloc(16u));
        Assert.True(Module.DirectSoundCreate(sound, null));
        var wave = Module.CWaveFileCtor((CWaveFile*) Module.malloc(148u));
        Module.CWaveFileOpen(wave, Helpers.Str(Wave()), null, 1u);
        var copies = Module.DSoundBufferEXCtor((DSoundBufferEX*) Module.malloc(16u));
        Assert.True(Module.DSoundBufferEXCreate(copies, sound, wave, 3, true));
        // Four calls over three copies make the fourth call, passing 3, land back on copy 0 and
        // overwrite the 0 it was given.
        for (var i = 0; i < 4; i++)
        {
            Module.DSoundBufferEXPlay3D(copies, i, 2f, 3f, 4f, 5f, 6f);
        }
        Module.DSoundBufferEXSetDistance(copies, 5f, 50f);
        var buffers = (DSoundBuffer*) Helpers.IntAt(copies, 0);
        for (var i = 0; i < 3; i++)
        {
            // Copies sit in one array at a stride of 44 bytes, starting at the pointer held at
            // offset 0.
            var buffer = (void*) *(int*) Module.DSoundBufferGetBuffer((DSoundBuffer*) ((nint) buffers + i * 44));
            var buffer3D = (void*) *(int*) Module.DSoundBufferGet3DBuffer((DSoundBuffer*) ((nint) buffers + i * 44));
            Assert.Equal(new[] { 1, 0 }, new[] { Helpers.IntAt(buffer, 16), Helpers.IntAt(buffer, 20) });
            Assert.Equal(new[] { i == 0 ? 3f : i, 2f, 3f, 4f, 5f, 6f, 5f, 50f }, new[] { Helpers.FloatAt(buffer3D, 4), Helpers.FloatAt(buffer3D, 8), Helpers.FloatAt(buffer3D, 12), Helpers.FloatAt(buffer3D, 16), Helpers.FloatAt(buffer3D, 20), Helpers.FloatAt(buffer3D, 24), Helpers.FloatAt(buffer3D, 28), Helpers.FloatAt(buffer3D, 32) });
            // Each copy holds its own sample bytes, and the sixth byte is the 6 from the file.
            Assert.Equal(6, *((byte*) Helpers.IntAt(buffer, 4) + 4 + 5));
        }
        // Offset 12 reads 1, which matches four turns over three copies wrapping once.
        Assert.Equal(1, Helpers.IntAt(copies, 12));
        Module.DSoundBufferEXRelease(copies);
        Module.DirectSoundDtor(sound);
        Module.CWaveFileDtor(wave);
        Module.free(copies);
        Module.free(wave);
        Module.free(sound);
        // The copies are released before the device is destroyed, and exactly one block more than
        // at the start may remain.
        Assert.Equal(before + 1, Module.ArenaBlocks);
    }
}
