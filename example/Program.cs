/*
 * Builds a small pipe model in a DomainDataSet, opens the cost engine on it with a console
 * progress callback, runs the engine twice and closes it. The run and scenario ids used to build
 * the model are the same constants passed to Open, so the engine can find the run's pipe group
 * rows and the scenario's values. Open must come before both Execute calls and Close after them.
 * Each run writes to its own temporary file.
 */
using System;
using System.Collections;
using System.IO;
using Syrofen.Domain;

namespace Syrofen.Water.Darwin.Designer.Engine.Cost.Example
{
	/// <summary>
	/// The host's part of a cost run: builds a small model in the stand-in data set, opens the cost engine on it,
	/// executes once with the chosen pipe configurations and once with the scenario's diameters, and closes.
	/// </summary>
	public class Program
	{
		/// <summary>
		/// RunId and ScenarioId share the value 1 but key different things: the run support element
		/// and the scenario's values.
		/// </summary>
		public const int RunId = 1;
		public const int ScenarioId = 1;
		public const int OptionGroupId = 10;
		public const int PipeElementTypeId = 69;

		public static void Main(string[] args)
		{
			IDarwinDesignerCostEngine engine = new DarwinDesignerCostEngine();
			// Open takes the callbacks, the model and the ids that BuildModel wrote under, before
			// any Execute.
			engine.Open(new ConsoleProgressCallbacks(), BuildModel(), RunId, ScenarioId);
			Execute(engine, false, "chosen pipe configurations");
			Execute(engine, true, "scenario diameters");
			engine.Close();
		}
		private static void Execute(IDarwinDesignerCostEngine engine, bool useScenarioDiameters, string description)
		{
			// A random file name keeps the two runs from writing to the same file in the temp
			// folder, and nothing here deletes it.
			string outputFileName = Path.Combine(Path.GetTempPath(), "cost-" + Path.GetRandomFileName() + ".bin");
			Console.WriteLine("Cost run with " + description + ":");
			try
			{
				engine.Execute(outputFileName, useScenarioDiameters);
				Console.WriteLine("Results file: " + outputFileName);
			}
			catch (Exception exception)
			{
				Console.WriteLine("Run failed: " + exception.Message);
			}
		}

		// Two active pipe groups of two pipes and an inactive one, priced from one option group of three configurations.
		// Values are in storage units: metres, and costs per metre.
		public static DomainDataSet BuildModel()
		{
			DomainDataSet model = new DomainDataSet();
			model.AddSupportElement("OptionGroup", OptionGroupId);
			// All three configurations point back to OptionGroupId; 21 and 23 differ only in
			// diameter and cost, and 22 is the one Ductile Iron choice.
			AddConfiguration(model, 21, "PVC", 0.2032, 120.0, 150.0, 0.0000015, 0.009);
			AddConfiguration(model, 22, "Ductile Iron", 0.3048, 210.0, 130.0, 0.00026, 0.012);
			AddConfiguration(model, 23, "PVC", 0.3048, 180.0, 150.0, 0.0000015, 0.009);

			// Pipes 101 and 102 match configuration 22 in diameter and material, and give group 31
			// a total length of 350 m.
			AddPipe(model, 101, 0.3048, "Ductile Iron", 100.0);
			AddPipe(model, 102, 0.3048, "Ductile Iron", 250.0);
			// Group 32 mixes a 0.2032 m pipe and a 0.3048 m pipe, while its row picks
			// configuration 21 at 0.2032 m.
			AddPipe(model, 103, 0.2032, "PVC", 80.0);
			AddPipe(model, 104, 0.3048, "PVC", 120.0);
			AddPipe(model, 105, 0.2032, "PVC", 60.0);
			AddPipeGroup(model, 31, 101, 102);
			AddPipeGroup(model, 32, 103, 104);
			AddPipeGroup(model, 33, 105);

			CollectionFieldListManager runPipeGroups = new CollectionFieldListManager();
			// Each row gives active flag, pipe group, option group and configuration, in that
			// order; group 33's row is inactive.
			runPipeGroups.Add(RunPipeGroup(true, 31, OptionGroupId, 22));
			runPipeGroups.Add(RunPipeGroup(true, 32, OptionGroupId, 21));
			runPipeGroups.Add(RunPipeGroup(false, 33, OptionGroupId, 23));
			model.AddSupportElement("DesignRun", RunId);
			// The rows are stored on the run element under the same name their keys are prefixed
			// with.
			model.SetSupportElementValue(RunId, "RunPipeGroupsCollection", runPipeGroups);

			model.SetCalculationOptionsValue(ScenarioId, "FrictionMethod", FrictionMethod.HazenWilliams);
			return model;
		}
		public static IDictionary RunPipeGroup(bool isActive, object designPipeGroupId, object optionGroupId, object designPipeConfigurationId)
		{
			Hashtable row = new Hashtable();
			row["RunPipeGroupsCollection_IsActive"] = isActive;
			row["RunPipeGroupsCollection_DesignPipeGroupID"] = designPipeGroupId;
			row["RunPipeGroupsCollection_OptionGroupID"] = optionGroupId;
			row["RunPipeGroupsCollection_DesignPipeConfigurationID"] = designPipeConfigurationId;
			return row;
		}
		public static void AddPipe(DomainDataSet model, int id, double diameter, string material, double length)
		{
			// Diameter and material are set as scenario values, but length goes in as a result
			// value, so it is read through the result lookup.
			model.AddDomainElement(PipeElementTypeId, id);
			model.SetDomainElementValue(ScenarioId, id, "Physical_PipeDiameter", diameter);
			model.SetDomainElementValue(ScenarioId, id, "Physical_PipeMaterial", material);
			model.SetResultValue(ScenarioId, id, "IdahoPipeLengthResults_PipeUnifiedLength", length);
		}
		public static void AddPipeGroup(DomainDataSet model, int id, params int[] pipeIds)
		{
			// One row per pipe id; with no ids the group gets an empty collection.
			CollectionFieldListManager pipes = new CollectionFieldListManager();
			foreach (int pipeId in pipeIds)
			{
				Hashtable row = new Hashtable();
				row["PipeGroupIDs_PipeID"] = pipeId;
				pipes.Add(row);
			}
			model.AddSupportElement("DesignPipeGroup", id);
			model.SetSupportElementValue(id, "PipeGroupIDs", pipes);
		}
		private static void AddConfiguration(DomainDataSet model, int id, string material, double diameter, double unitCost, double hazenWilliamsC, double darcyWeisbachE, double manningsN)
		{
			// Each configuration carries a roughness value for each of three friction methods,
			// next to the friction method chosen in the scenario's calculation options.
			model.AddSupportElement("DesignPipeConfiguration", id);
			model.SetSupportElementValue(id, "DesignPipeConfiguration_OptionGroupID", OptionGroupId);
			model.SetSupportElementValue(id, "DesignPipeConfiguration_Material", material);
			model.SetSupportElementValue(id, "DesignPipeConfiguration_Diameter", diameter);
			model.SetSupportElementValue(id, "DesignPipeConfiguration_UnitCost", unitCost);
			model.SetSupportElementValue(id, "DesignPipeConfiguration_HazenWilliamsC", hazenWilliamsC);
			model.SetSupportElementValue(id, "DesignPipeConfiguration_DarcyWeisbachE", darcyWeisbachE);
			model.SetSupportElementValue(id, "DesignPipeConfiguration_ManningsN", manningsN);
		}
	}
}
