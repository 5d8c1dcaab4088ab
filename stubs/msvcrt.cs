// Stand-in for msvcrt.dll, the C runtime. The program keeps pointers in 4-byte ints, so the heap is one
// arena mapped below 2 GiB (at 0x10000000) with libc mmap; malloc, free, new and delete serve from it.
// A block is an 8-byte header (its rounded size) and the bytes; freed blocks wait in a list per size.
internal partial class Module
{
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "mmap")]
    static extern nint LibcMmap(nint addr, nuint length, int prot, int flags, int fd, nint offset);

    const int ArenaBase = 0x10000000;
    const int ArenaSize = 0x40000000;
    static int ArenaTop;
    // blocks handed out and not yet freed
    public static int ArenaBlocks;
    static System.Collections.Generic.Dictionary<uint, System.Collections.Generic.Stack<int>> ArenaFree;
    static uint RandSeed = 1;

    public static unsafe void* malloc(uint p0)
    {
        if (ArenaTop == 0)
        {
            // PROT_READ | PROT_WRITE; MAP_PRIVATE | MAP_ANONYMOUS | MAP_NORESERVE | MAP_FIXED_NOREPLACE
            if (LibcMmap(ArenaBase, ArenaSize, 3, 0x02 | 0x20 | 0x4000 | 0x100000, -1, 0) != ArenaBase)
            {
                throw new System.OutOfMemoryException("the arena below 2 GiB could not be mapped");
            }
            ArenaTop = ArenaBase;
            ArenaFree = new System.Collections.Generic.Dictionary<uint, System.Collections.Generic.Stack<int>>();
        }
        var size = (p0 + 8 + 15) & ~15u;
        int block;
        if (ArenaFree.TryGetValue(size, out var list) && list.Count != 0)
        {
            block = list.Pop();
        }
        else
        {
            if ((long) ArenaTop + size > (long) ArenaBase + ArenaSize)
            {
                return null;
            }
            block = ArenaTop;
            ArenaTop += (int) size;
            *(uint *) block = size;
        }
        ArenaBlocks++;
        return (void*) (block + 8);
    }
    public static unsafe void free(void* p0)
    {
        if (p0 == null)
        {
            return;
        }
        var block = (int) p0 - 8;
        var size = *(uint *) block;
        if (!ArenaFree.TryGetValue(size, out var list))
        {
            list = new System.Collections.Generic.Stack<int>();
            ArenaFree[size] = list;
        }
        list.Push(block);
        ArenaBlocks--;
    }
    public static unsafe void* @new(uint p0)
    {
        return malloc(p0);
    }
    public static unsafe void delete(void* p0)
    {
        free(p0);
    }
    public static unsafe void * memcpy(void * p0, void * p1, uint p2)
    {
        System.Buffer.MemoryCopy(p1, p0, p2, p2);
        return p0;
    }
    public static unsafe void * memset(void * p0, int p1, uint p2)
    {
        System.Runtime.CompilerServices.Unsafe.InitBlockUnaligned(p0, (byte) p1, p2);
        return p0;
    }
    public static unsafe uint strlen(sbyte* p0)
    {
        uint length = 0;
        while (p0[length] != 0)
        {
            length++;
        }
        return length;
    }
    public static void srand(uint p0)
    {
        RandSeed = p0;
    }
    // 0 to 32767, from a linear congruential sequence
    public static int rand()
    {
        RandSeed = RandSeed * 1103515245u + 12345u;
        return (int) (RandSeed >> 16 & 32767u);
    }
    public static unsafe int time(int* p0)
    {
        var now = (int) System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        if (p0 != null)
        {
            *p0 = now;
        }
        return now;
    }
    public static double cos(double p0)
    {
        return System.Math.Cos(p0);
    }
    public static double sin(double p0)
    {
        return System.Math.Sin(p0);
    }
    public static double acos(double p0)
    {
        return System.Math.Acos(p0);
    }
    public static double sqrt(double p0)
    {
        return System.Math.Sqrt(p0);
    }
}
