// Stand-in for the GRV11 library on Mesa: the code only creates these objects.
namespace GRV11
{
    public class GRMesh
    {
    }

    public class GRTexture
    {
    }
}
