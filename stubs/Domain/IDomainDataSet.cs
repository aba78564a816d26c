// Stand-in for the host modeling program's Syrofen.Domain.IDomainDataSet: the model that the host hands the engine.
// Element ids are unique within their kind; support elements are shared by all scenarios, the rest is kept per scenario.
using Syrofen.Support.Support;

namespace Syrofen.Domain
{
	public interface IDomainDataSet
	{
		HmIDCollection GetElementIDs(ModelingElementType modelingElementType, object elementType);
		bool ContainsElement(ModelingElementType modelingElementType, int id);
		object GetSupportElementValue(int id, string fieldName);
		object GetDomainElementValue(int scenarioId, int id, string fieldName);
		object GetCalculationOptionsValue(int scenarioId, string fieldName);
		object GetResultValue(int scenarioId, int id, string fieldName);
	}
}
