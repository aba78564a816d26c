// Stand-in for the host modeling program's Syrofen.Domain.ICollectionFieldListManager: the rows of a collection field.
namespace Syrofen.Domain
{
	public interface ICollectionFieldListManager
	{
		int Count { get; }
		object this[int index, string fieldName] { get; }
	}
}
