/*
 * Declares a callback type that takes no arguments and returns nothing.
 */
namespace RensaNix.SyreTia.Map
{
    public delegate void EndAction();
}
