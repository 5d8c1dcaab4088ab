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

    public static unsafe void* malloc(uint size)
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
        var blockSize = (size + 8 + 15) & ~15u;
        int block;
        if (ArenaFree.TryGetValue(blockSize, out var list) && list.Count != 0)
        {
            block = list.Pop();
        }
        else
        {
            if (ArenaTop + blockSize > (long) ArenaBase + ArenaSize)
            {
                return null;
            }
            block = ArenaTop;
            ArenaTop += (int) blockSize;
            *(uint *) block = blockSize;
        }
        ArenaBlocks++;
        return (void*) (block + 8);
    }
    public static unsafe void free(void* memblock)
    {
        if (memblock == null)
        {
            return;
        }
        var block = (int) memblock - 8;
        var size = *(uint *) block;
        if (!ArenaFree.TryGetValue(size, out var list))
        {
            list = new System.Collections.Generic.Stack<int>();
            ArenaFree[size] = list;
        }
        list.Push(block);
        ArenaBlocks--;
    }
    public static unsafe void* @new(uint size)
    {
        return malloc(size);
    }
    public static unsafe void delete(void* ptr)
    {
        free(ptr);
    }
    public static unsafe void * memcpy(void * dest, void * src, uint count)
    {
        System.Buffer.MemoryCopy(src, dest, count, count);
        return dest;
    }
    public static unsafe void * memset(void * dest, int c, uint count)
    {
        System.Runtime.CompilerServices.Unsafe.InitBlockUnaligned(dest, (byte) c, count);
        return dest;
    }
    public static unsafe uint strlen(sbyte* str)
    {
        uint length = 0;
        while (str[length] != 0)
        {
            length++;
        }
        return length;
    }
    public static void srand(uint seed)
    {
        RandSeed = seed;
    }
    // 0 to 32767, from a linear congruential sequence
    public static int rand()
    {
        RandSeed = RandSeed * 1103515245u + 12345u;
        return (int) (RandSeed >> 16 & 32767u);
    }
    public static unsafe int time(int* destTime)
    {
        var now = (int) System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        if (destTime != null)
        {
            *destTime = now;
        }
        return now;
    }
    public static double cos(double x)
    {
        return System.Math.Cos(x);
    }
    public static double sin(double x)
    {
        return System.Math.Sin(x);
    }
    public static double acos(double x)
    {
        return System.Math.Acos(x);
    }
    public static double sqrt(double x)
    {
        return System.Math.Sqrt(x);
    }
}
