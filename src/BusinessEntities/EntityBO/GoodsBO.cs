/*
 * Declares an empty internal class, visible only within its own assembly.
 */
namespace BusinessEntities.EntityBO
{
    internal class GoodsBO
    {
    }
}
