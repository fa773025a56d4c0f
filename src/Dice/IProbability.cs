/*
 * Numbers four dice loaders 0 to 3 and exposes a read-only probability.
 */
namespace RensaNix.SyreTia.Dice
{
    public enum DiceLoaderType
    {
        First, Second, Thrid, Fourth
    }
    public interface IProbability
    {
        float Probability { get; }
    }
}
