/*
 * Defines a grid path-finding node struct with cost fields, its coordinates and its parent's
 * coordinates, plus a debug callback delegate.
 */
namespace Algorithms
{
	public delegate void PathFinderDebugHandler(int fromX, int fromY, int x, int y, PathFinderNodeType type, int totalCost, int cost);

	[Author ("Doe, Jan")]
	public struct PathFinderNode
	{
		public int	F;
		public int	G;
		public int	H;  // f = gone + heuristic
		public int	X;
		public int	Y;
		public int	PX; // Parent
		public int	PY;
	}
}
