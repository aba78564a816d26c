/*
 * Runs the cost engine the way the host does, through Open, Execute and Close on the example's
 * model, then reads the binary results file back and turns it into lines of text that each test
 * compares. xUnit builds a new instance for each test, so every test gets its own copy of the
 * model, its own message list and its own output file. The class is also the engine's progress
 * callback, so it records each message the engine sends. Dispose deletes the results file after
 * every test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Syrofen.Domain;
using Syrofen.Water.Darwin.Designer.Engine.Cost.Example;
using Xunit;

namespace Syrofen.Water.Darwin.Designer.Engine.Cost.Tests
{
	/// <summary>
	/// Runs the cost engine as the host does, on the example's model (Program.BuildModel), and reads the results file back.
	/// </summary>
	public class DarwinDesignerCostEngineTests : IDarwinDesignerEngineProgressCallbacks, IDisposable
	{
		/// <summary>
		/// Filled only by OnSingleRunFinished; a good run must leave exactly the completion message
		/// here, and a failed run must leave it empty.
		/// </summary>
		private IList m_messages = new ArrayList();
		/// <summary>
		/// A random name keeps tests from sharing or reading another test's results file.
		/// </summary>
		private string m_outputFileName = Path.Combine(Path.GetTempPath(), "cost-test-" + Path.GetRandomFileName());
		private DomainDataSet m_model = Program.BuildModel();

		[Fact]
		public void ChosenConfigurationsPriceEachActiveGroup()
		{
			// 97500 = 210 x (100 + 250) for group 31 in configuration 22, + 120 x (80 + 120) for group 32 in configuration 21.
			Assert.Equal(new string[] {
				"251 251 2 4 97500",
				"31 12 Ductile_Iron 73500 101 130 12 100 21000",
				"31 12 Ductile_Iron 73500 102 130 12 250 52500",
				"32 8 PVC 24000 103 150 8 80 9600",
				"32 8 PVC 24000 104 150 8 120 14400" }, Execute(false));
			Assert.Equal(new object[] { "Cost calculation complete." }, m_messages);
		}

		[Fact]
		public void ScenarioDiametersPriceEachPipeByItsOwnDiameterAndMaterial()
		{
			// Pipe 104 is priced at 12 inches: 120 x 180 = 21600, so group 32 totals 9600 + 21600
			// = 31200 and the run 73500 + 31200 = 104700. The size falls from 251 to 244 because
			// the material names shrink from 12 + 3 to 4 + 4 characters.
			Assert.Equal(new string[] {
				"244 244 2 4 104700",
				"31 0 None 73500 101 130 12 100 21000",
				"31 0 None 73500 102 130 12 250 52500",
				"32 0 None 31200 103 150 8 80 9600",
				"32 0 None 31200 104 150 12 120 21600" }, Execute(true));
			Assert.Equal(new object[] { "Cost calculation complete." }, m_messages);
		}

		[Theory]
		[InlineData("references", false, "UndefinedPipeGroupOptionReference InvalidPipeGroupOptionReference")]
		[InlineData("pipe in two groups", false, "PipeAlreadyAssignedDesignGroup")]
		[InlineData("diameter", true, "PipeDiameterMismatch")]
		public void BadInputStopsTheRunWithoutResults(string mistake, bool useScenarioDiameters, string messageKeys)
		{
			// Each case breaks one part of the model before the run; the third column lists the
			// message keys the exception text must contain.
			switch (mistake)
			{
				case "references":
					CollectionFieldListManager runPipeGroups = new CollectionFieldListManager();
					runPipeGroups.Add(Program.RunPipeGroup(true, 31, null, 22));
					runPipeGroups.Add(Program.RunPipeGroup(true, 32, 99, 21));
					m_model.SetSupportElementValue(Program.RunId, "RunPipeGroupsCollection", runPipeGroups);
					break;
				case "pipe in two groups":
					Program.AddPipeGroup(m_model, 32, 103, 101);
					break;
				case "diameter":
					// 0.1524 m is 6 inches.
					m_model.SetDomainElementValue(Program.ScenarioId, 104, "Physical_PipeDiameter", 0.1524);
					break;
			}

			// A bad run must throw, write no results file and report no progress.
			Exception exception = Assert.ThrowsAny<Exception>(() => Execute(useScenarioDiameters));
			foreach (string messageKey in messageKeys.Split(' '))
			{
				Assert.Contains(messageKey, exception.Message);
			}
			Assert.False(File.Exists(m_outputFileName));
			Assert.Empty(m_messages);
		}

		[Theory]
		[InlineData(FrictionMethod.DarcyWeisbach, "0.00026")]
		[InlineData(FrictionMethod.Mannings, "0.012")]
		public void FrictionMethodPicksTheRoughnessField(FrictionMethod frictionMethod, string roughness)
		{
			// The model's own friction method gives a roughness of 130. Darcy-Weisbach and
			// Mannings each read a different roughness field instead.
			m_model.SetCalculationOptionsValue(Program.ScenarioId, "FrictionMethod", frictionMethod);
			Assert.Contains("31 12 Ductile_Iron 73500 101 " + roughness + " 12 100 21000", Execute(false));
		}

		[Fact]
		public void ScenarioPipeOfAnotherMaterialTakesTheFirstOptionOfItsDiameter()
		{
			// Pipe 104 is priced at 120 x 210 = 25200 with roughness 130, so group 32 costs 9600 +
			// 25200 = 34800.
			m_model.SetDomainElementValue(Program.ScenarioId, 104, "Physical_PipeMaterial", "Cast Iron");
			Assert.Contains("32 0 None 34800 104 130 12 120 25200", Execute(true));
		}

		[Fact]
		public void TheScenarioGivenToOpenIsRead()
		{
			// Scenario 2 differs from Program.ScenarioId in every value read, so the expected line
			// can come only from scenario 2: 8 inches (0.2032 m), PVC under Mannings, 10 m x 120 =
			// 1200 a pipe, and 2400 for group 31's two pipes.
			const int otherScenarioId = 2;
			m_model.SetCalculationOptionsValue(otherScenarioId, "FrictionMethod", FrictionMethod.Mannings);
			foreach (int pipeId in new int[] { 101, 102, 103, 104, 105 })
			{
				m_model.SetDomainElementValue(otherScenarioId, pipeId, "Physical_PipeDiameter", 0.2032);
				m_model.SetDomainElementValue(otherScenarioId, pipeId, "Physical_PipeMaterial", "PVC");
				m_model.SetResultValue(otherScenarioId, pipeId, "IdahoPipeLengthResults_PipeUnifiedLength", 10.0);
			}
			Assert.Contains("31 0 None 2400 101 0.009 8 10 1200", Execute(true, otherScenarioId));
		}

		/// <summary>
		/// The engine gets this instance at Open and reports progress through this method.
		/// </summary>
		void IDarwinDesignerEngineProgressCallbacks.OnSingleRunFinished(string message)
		{
			m_messages.Add(message);
		}
		/// <summary>
		/// File.Delete does not throw when the file is absent, which is the case after the
		/// failing-input tests.
		/// </summary>
		public void Dispose()
		{
			File.Delete(m_outputFileName);
		}

		// The file's size as written at byte 8 and as it is, its group and pipe counts and total cost; then a line a pipe:
		// its group's id, trial diameter, material and cost, and the pipe's id, roughness, diameter, length and cost.
		private List<string> Execute(bool useScenarioDiameters, int scenarioId = Program.ScenarioId)
		{
			IDarwinDesignerCostEngine engine = new DarwinDesignerCostEngine();
			engine.Open(this, m_model, Program.RunId, scenarioId);
			engine.Execute(m_outputFileName, useScenarioDiameters);
			engine.Close();

			List<string> lines = new List<string>();
			using (BinaryReader reader = new BinaryReader(File.OpenRead(m_outputFileName)))
			{
				// The three header ints start at byte 8: the size the engine wrote, then the group
				// count and the pipe count.
				reader.BaseStream.Seek(8, SeekOrigin.Begin);
				int size = reader.ReadInt32(), groupCount = reader.ReadInt32(), pipeCount = reader.ReadInt32();
				reader.BaseStream.Seek(64, SeekOrigin.Begin);		// the solutions summary's cost, after 15 ints and its id
				// The first two numbers match only when the stored size equals the file's real
				// length.
				lines.Add(Line(size, reader.BaseStream.Length, groupCount, pipeCount, reader.ReadSingle()));
				reader.BaseStream.Seek(100, SeekOrigin.Begin);		// the first pipe group, after the summary and the solution
				for (int i = 0; i < groupCount; i++)
				{
					int groupId = reader.ReadInt32(), count = reader.ReadInt32();
					reader.ReadInt64();		// pipe grouping and sorting method
					float trialDiameter = reader.ReadSingle(), groupCost = reader.ReadSingle();
					// The material is an int character count followed by that many characters.
					string material = new string(reader.ReadChars(reader.ReadInt32()));
					for (int j = 0; j < count; j++)
					{
						// C# evaluates arguments left to right, so the pipe's id, roughness,
						// diameter, length and cost are read in file order.
						lines.Add(Line(groupId, trialDiameter, material, groupCost, reader.ReadInt32(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()));
					}
				}
			}
			return lines;
		}
		private static string Line(params object[] values)
		{
			// InvariantCulture makes floats such as 0.00026 print with a dot whatever the
			// machine's culture.
			return String.Join(" ", values.Select(value => Convert.ToString(value, CultureInfo.InvariantCulture)));
		}
	}
}
