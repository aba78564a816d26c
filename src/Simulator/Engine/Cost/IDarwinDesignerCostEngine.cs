/*
 * The contract for a cost engine: Open with the run context, Execute to write one result file,
 * then Close.
 */
using Syrofen.Domain;

namespace Syrofen.Water.Darwin.Designer.Engine.Cost
{
	public interface IDarwinDesignerCostEngine
	{
		void Open(IDarwinDesignerEngineProgressCallbacks progressCallbacks, IDomainDataSet domainDataSet, int designerRunId, int scenarioId);
		void Execute(string outputFileName, bool useScenarioDiameters);
		void Close();
	}
}
