// Stand-in for the host modeling program's Syrofen.Domain.ModelingElementType: the kinds of element a model holds.
namespace Syrofen.Domain
{
	public enum ModelingElementType
	{
		DomainElement,
		SupportElement
	}
}
