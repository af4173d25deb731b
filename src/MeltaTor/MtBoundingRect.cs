using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MeltaTor;

/// <summary>
/// Native bounding rectangle of a model's initial view. Size must stay 32 bytes (four doubles) to
/// match the native layout; the host keeps only a pointer to one and reads no field.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct MtBoundingRect
{
    private long data;
}
