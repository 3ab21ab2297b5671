namespace Algorithms
{
	/// <summary>
	/// A grid cell, column X and row Y.
	/// </summary>
	public struct Point
	{
		public int X;
		public int Y;

		public Point(int x, int y)
		{
			X = x;
			Y = y;
		}
	}
}
