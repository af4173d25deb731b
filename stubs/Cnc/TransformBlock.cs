// Stand-in for the CNC math library's transform block, which is not part of this project. The
// host keeps only a pointer to one and reads no field.
namespace Cnc.Math.Transform;

public struct TransformBlock
{
}
