/*
 * Fixed 8-byte value type laid out in field order for native interop; Release hands its pointer to
 * GAFNative.ClearString.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MeltaTor;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct UtString
{
    private long data;

    [SpecialName]
    public static unsafe void Release(UtString* target)
    {
        GAFNative.ClearString(target);
    }
}
