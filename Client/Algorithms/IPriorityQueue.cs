/*
 * Declares a generic priority queue contract in the Algorithms namespace.
 */
namespace Algorithms
{
	[Author ("Doe, Jan")]
	public interface IPriorityQueue<T>
	{
		int Push (T item);
		T Pop ();
		T Peek ();
		void Update (int i);
	}
}
