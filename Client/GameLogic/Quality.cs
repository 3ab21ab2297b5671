global using ItemQuality = GameLogic.Quality;

namespace GameLogic
{
    /// <summary>
    /// Hero and lottery quality, as in the Quality columns of ShapeInfo.csv and Lottery.csv.
    /// </summary>
    public enum Quality
    {
        Green = 1,
        Blue = 2,
        Purple = 3,
    }
}
