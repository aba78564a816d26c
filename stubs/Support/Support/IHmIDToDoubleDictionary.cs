// Stand-in for the maker's Syrofen.Support.Support.IHmIDToDoubleDictionary: a double by element id.
namespace Syrofen.Support.Support
{
	public interface IHmIDToDoubleDictionary
	{
		double this[int id] { get; }
	}
}
