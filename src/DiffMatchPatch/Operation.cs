/*
 * Kinds of edit in a diff: deleted, inserted or unchanged text.
 */
namespace DiffMatchPatch
{
    public enum Operation
    {
        DELETE,
        INSERT,
        EQUAL,
    }
}
