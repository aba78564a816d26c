/*
 * Runs one cost calculation for a designer run. Open stores the progress callbacks, data set, run
 * id and scenario id, and Execute reads them back through private properties, so Open must be
 * called first. Execute has CostInputAdapter build CostResults from those values and hands the
 * results to ResultFileWriter, which writes the named output file. Close releases nothing.
 */
using Syrofen.Domain;
using Syrofen.Support.Library;
using Syrofen.Support.Support;
using Syrofen.Support.Units;

namespace Syrofen.Water.Darwin.Designer.Engine.Cost
{
	public class DarwinDesignerCostEngine : IDarwinDesignerCostEngine
	{
		private IDarwinDesignerEngineProgressCallbacks m_engineCallbacks;
		private IDomainDataSet m_domainDataSet;
		private int m_designerRunId = 0;
		private int m_scenarioId = 0;

		public DarwinDesignerCostEngine()
		{
		}

		#region IDarwinDesignerCostEngine Members

		/// <summary>
		/// Execute reads these four values as they are stored here; before Open, the data set and
		/// callbacks are null and both ids are 0.
		/// </summary>
		public void Open(IDarwinDesignerEngineProgressCallbacks engineCallbacks, IDomainDataSet domainDataSet, int designerRunId, int scenarioId)
		{
			m_engineCallbacks = engineCallbacks;
			m_domainDataSet = domainDataSet;
			m_designerRunId = designerRunId;
			m_scenarioId = scenarioId;
		}
		public void Execute(string outputFileName, bool useScenarioDiameters)
		{
			CostResults results = null;

			try
			{
				CostInputAdapter inputAdapter = new CostInputAdapter(useScenarioDiameters, DomainDataSet, DesignerRunId, ScenarioId);
				results = inputAdapter.GenerateCostResults();

				ResultFileWriter resultFileWriter = new ResultFileWriter(outputFileName, results);
				resultFileWriter.WriteResultsFile();
			}
			finally
			{
				// The completion message is sent whenever results were produced, even if writing
				// the file then throws; the exception still leaves Execute after this block. Null
				// callbacks are skipped.
				if ((results != null) && (EngineCallbacks != null))
				{
					EngineCallbacks.OnSingleRunFinished(TextManager.Current["hwddec.costCalculationComplete"]);
				}
			}
		}
		public void Close()
		{
		}
		#endregion

		private IDarwinDesignerEngineProgressCallbacks EngineCallbacks
		{
			get
			{
				return m_engineCallbacks;
			}
		}
		private IDomainDataSet DomainDataSet
		{
			get
			{
				return m_domainDataSet;
			}
		}
		private int DesignerRunId
		{
			get
			{
				return m_designerRunId;
			}
		}
		private int ScenarioId
		{
			get
			{
				return m_scenarioId;
			}
		}
	}
}
