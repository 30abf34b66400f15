/*
 * Declares a generic delegate that takes no arguments and returns a T.
 */
namespace PhotoBook
{
    public delegate T Read<T>();
}
