/*
 * Defines path-finder node type values as powers of two, and the options for the heuristic
 * formula.
 */
namespace Algorithms
{
	[Author ("Doe, Jan")]
	public enum PathFinderNodeType : int
	{
		Start        = 1,
		End          = 2,
		Open         = 4,
		Close        = 8,
		Current      = 16,
		Path         = 32
	}

	public enum HeuristicFormula
	{
		Manhattan = 1,
		MaxDXDY = 2,
		DiagonalShortCut = 3,
		Euclidean = 4,
		EuclideanNoSQR = 5,
		Custom1 = 6
	}
}
