/*
 * Builds a cost summary for a pipe design run from engine input. Design pipe configurations are
 * first loaded into option groups, keyed by option group id and configuration id. Each active
 * pipe-group row of the run then picks an option, either from the row's chosen configuration or
 * from each pipe's own scenario diameter and material. That option's roughness, diameter and unit
 * cost, together with the pipe's length, are loaded into CostResults. A table shared across all
 * rows records every pipe already costed, so a pipe seen a second time is reported.
 */
using System;
using System.Collections;
using Syrofen.Domain;
using Syrofen.Support.Support;
using Syrofen.Support.Library;
using Syrofen.Support.Units;
using Syrofen.Support.User;
using Syrofen.Water.Darwin.Designer.Engine;

namespace Syrofen.Water.Darwin.Designer.Engine.Cost
{
	#region Enumerations

	/// <summary>
	/// The DesignerRunType property casts a stored value to this enum, so member order decides
	/// which stored number means which run type.
	/// </summary>
	public enum DesignerRunType
	{
		Manual,
		Optimized,
		Cost
	}

	/// <summary>
	/// Chooses which roughness field LoadDesignOptionGroups reads; the FrictionMethod property
	/// casts a calculation option to this type, so member order matters.
	/// </summary>
	public enum FrictionMethod
	{
		DarcyWeisbach,
		HazenWilliams,
		Mannings,
	}

	public enum OptionGroupType
	{
		Design = 0,
		Rehab = 1,
	}

	#endregion

	#region CostInputAdapter Class

	/// <summary>
	/// Fills CostResults through GenerateCostResults, the only public entry point besides the
	/// constructor.
	/// </summary>
	public class CostInputAdapter : Water.Darwin.Common.Engine.Loader.GenericInputAdapterBase
	{
		private CostResults m_costResults;
		/// <summary>
		/// Keys are pipe ids already assigned to a design group; the values are never read.
		/// </summary>
		private IDictionary m_pipesAssignedToDesignGroups;
		private DesignOptionGroupCollection m_designOptionGroups;
		private IHmIDToDoubleDictionary m_pipeLengths;
		/// <summary>
		/// Zero means not loaded yet; see ProjectId.
		/// </summary>
		private int m_designerProjectId;
		/// <summary>
		/// Set once in the constructor; picks the per-row costing path in GetDesignGroupCosts.
		/// </summary>
		private bool m_useScenarioDiameters;

		private const string DESIGNER_RUN_NAME = "DesignRun";
		private const string DESIGNER_PIPE_CONFIGURATION_NAME = "DesignPipeConfiguration";
		private const string DESIGNER_OPTION_GROUP_NAME = "OptionGroup";
		private const string DESIGNER_PIPE_GROUP_NAME = "DesignPipeGroup";

		#region Constructors

		public CostInputAdapter(bool useScenarioDiameters, IDomainDataSet domainDataSet, int runId, int scenarioId)
			: base(domainDataSet, runId, scenarioId, true)
		{
			UseScenarioDiameters = useScenarioDiameters;
	}

		#endregion

		/// <summary>
		/// Option groups must be filled before the cost pass, because both costing paths select
		/// options from them. The option groups, results and duplicate table persist on the
		/// instance, so calling this twice would find every pipe already in the table and report
		/// it.
		/// </summary>
		public CostResults GenerateCostResults()
		{
			LoadDesignOptionGroups();
			PopulateCostResults();

			base.AfterLoadData();

			return CostResults;
		}

		/// <summary>
		/// Empty override: no pattern calculator is set up for a cost run.
		/// </summary>
		protected override void InitializePatternCalculator()
		{
		}

		#region Private Methods

		/// <summary>
		/// Configurations with no option group id are skipped. Diameter is read in inches and unit
		/// cost per length, and the roughness field follows the friction method. For any other
		/// friction value, roughness stays 0.
		/// </summary>
		private void LoadDesignOptionGroups()
		{
			HmIDCollection ids = EngineInput.GetSupportElementIDs(ModelingElementType.SupportElement, DesignPipeConfigurationName);
			foreach (int id in ids)
			{
				object designOptionGroupId = EngineInput.GetSupportElementValue(DesignPipeConfigurationName, "DesignPipeConfiguration_OptionGroupID", id);
				if (designOptionGroupId != null)
				{
					int designOptionGroupIdInt = (int)designOptionGroupId;

					string material = (string)EngineInput.GetSupportElementValue(DesignPipeConfigurationName, "DesignPipeConfiguration_Material", id);
					double diameter = (double)EngineInput.GetSupportElementValue(DesignPipeConfigurationName, "DesignPipeConfiguration_Diameter", id, UnitConversionManager.UnitIndex.Inches);
					double unitCost = (double)EngineInput.GetSupportElementValue(DesignPipeConfigurationName, "DesignPipeConfiguration_UnitCost", id, UnitConversionManager.UnitIndex.CurrencyPerLengthMeasure);

					double roughness = 0.0;
					// The property reads the calculation option again on every configuration.
					switch (FrictionMethod)
					{
						case FrictionMethod.DarcyWeisbach:
							roughness = (double)EngineInput.GetSupportElementValue(DesignPipeConfigurationName, "DesignPipeConfiguration_DarcyWeisbachE", id, UnitConversionManager.UnitIndex.DarcyWeisbachAbsoluteRoughness);
							break;
						case FrictionMethod.HazenWilliams:
							roughness = (double)EngineInput.GetSupportElementValue(DesignPipeConfigurationName, "DesignPipeConfiguration_HazenWilliamsC", id);
							break;
						case FrictionMethod.Mannings:
							roughness = (double)EngineInput.GetSupportElementValue(DesignPipeConfigurationName, "DesignPipeConfiguration_ManningsN", id);
							break;
					}

					DesignOptionGroups[designOptionGroupIdInt][id].LoadData(material, diameter, roughness, unitCost);
				}
			}
		}
		/// <summary>
		/// Rows whose active flag is false add nothing to the results.
		/// </summary>
		private void PopulateCostResults()
		{
			ICollectionFieldListManager designPipeGroupsCollection = (ICollectionFieldListManager)EngineInput.GetSupportElementValue(DesignerRunName, "RunPipeGroupsCollection", RunId);

			for (int i = 0; i < designPipeGroupsCollection.Count; i++)
			{
				if ((bool)GetValueFromCollection(designPipeGroupsCollection, "RunPipeGroupsCollection_IsActive", i))
				{
					GetDesignGroupCosts(designPipeGroupsCollection, i);
				}
			}
		}
		/// <summary>
		/// Both references are resolved with their own message keys for undefined and invalid
		/// cases. A row is costed only when both ids come back positive.
		/// </summary>
		private void GetDesignGroupCosts(ICollectionFieldListManager runPipeGroupsCollection, int collectionIndex)
		{
			int pipeGroupId = GetReferencedValueFromCollection(runPipeGroupsCollection, "RunPipeGroupsCollection_DesignPipeGroupID", collectionIndex, ModelingElementType.SupportElement, RunId, MessageKeys.UndefinedPipeGroupReference, (int)MessageKeys.UndefinedPipeGroupReference, MessageKeys.InvalidPipeGroupReference, (int)MessageKeys.InvalidPipeGroupReference);
			int optionGroupId = GetReferencedValueFromCollection(runPipeGroupsCollection, "RunPipeGroupsCollection_OptionGroupID", collectionIndex, ModelingElementType.SupportElement, RunId, MessageKeys.UndefinedPipeGroupOptionReference, (int)MessageKeys.UndefinedPipeGroupOptionReference, MessageKeys.InvalidPipeGroupOptionReference, (int)MessageKeys.InvalidPipeGroupOptionReference);

			if (pipeGroupId > 0 && optionGroupId > 0)
			{
				if (!UseScenarioDiameters)
				{
					GetDesignGroupManuallyChosenCosts(runPipeGroupsCollection, collectionIndex, pipeGroupId, optionGroupId);
				}
				else
				{
					GetDesignGroupFromScenarioCosts(runPipeGroupsCollection, collectionIndex, pipeGroupId, optionGroupId);
				}
			}
		}
		/// <summary>
		/// The row's chosen configuration supplies a material and diameter, which select one option
		/// in the option group. That single option is then applied to every pipe in the design
		/// group. If no option is selected, the design group is never created in CostResults.
		/// </summary>
		private void GetDesignGroupManuallyChosenCosts(ICollectionFieldListManager runPipeGroupsCollection, int collectionIndex, int designGroupId, int optionGroupId)
		{
			int designPipeConfigurationId = GetReferencedValueFromCollection(runPipeGroupsCollection, "RunPipeGroupsCollection_DesignPipeConfigurationID", collectionIndex, ModelingElementType.SupportElement, RunId, MessageKeys.UndefinedPipeConfigurationReferenceNoDiameter, (int)MessageKeys.UndefinedPipeConfigurationReferenceNoDiameter, MessageKeys.InvalidPipeConfigurationReferenceNoDiameter, (int)MessageKeys.InvalidPipeConfigurationReferenceNoDiameter);
			if (designPipeConfigurationId > 0)
			{			
				//Get the option group's design pipe's data.
				string materialName = (string)EngineInput.GetSupportElementValue(DesignPipeConfigurationName, "DesignPipeConfiguration_Material", designPipeConfigurationId);
				// Inches match the unit the options were loaded with, and the value is narrowed to
				// float for the lookup.
				double diameter = (double)EngineInput.GetSupportElementValue(DesignPipeConfigurationName, "DesignPipeConfiguration_Diameter", designPipeConfigurationId, UnitConversionManager.UnitIndex.Inches);

				//The option group must exist in the option group collection.
				DesignOptionGroups[optionGroupId].LoadData(Convert.ToSingle(diameter), materialName);

				// Null means the option group held no match for this diameter and material.
				DesignOption designOption = DesignOptionGroups[optionGroupId].SelectedDesignOption;
				if (designOption != null)
				{
					//Load the design group with all the data that came from the option group's design pipe.
					CostResults[designGroupId].LoadData(Convert.ToSingle(designOption.Diameter), designOption.MaterialName);

					// The pipe ids that belong to this design group.
					ICollectionFieldListManager pipeGroupCollection = (ICollectionFieldListManager)EngineInput.GetSupportElementValue(DesignerPipeGroupName, "PipeGroupIDs", designGroupId);
					for (int i = 0; i < pipeGroupCollection.Count; i++)
					{
						// Pipe references are domain elements, so no run id is passed.
						int pipeId = GetReferencedValueFromCollection(pipeGroupCollection, "PipeGroupIDs_PipeID", i, ModelingElementType.DomainElement, 0, MessageKeys.UndefPipeRefPipeGroupCollection, (int)MessageKeys.UndefPipeRefPipeGroupCollection, MessageKeys.IncorrectPipeRefPipeGroupCollection, (int)MessageKeys.IncorrectPipeRefPipeGroupCollection);
						if (pipeId > 0)
						{
							// The duplicate check runs before the pipe's costs are loaded into its
							// group.
							CheckDuplicateDesignPipe(pipeId);
							//Add a design pipe to the design group.
							CostResults[designGroupId][pipeId].LoadData(Convert.ToSingle(designOption.Roughness), Convert.ToSingle(designOption.Diameter), Convert.ToSingle(PipeLengths[pipeId]), Convert.ToSingle(designOption.UnitCost));
						}
					}
				}
			}
		}
		/// <summary>
		/// Unlike the manual path, each pipe selects its own option from the diameter and material
		/// it has in the scenario. The design group is created first with diameter 0 and material
		/// "None", so it appears in the results even when no pipe matches.
		/// </summary>
		private void GetDesignGroupFromScenarioCosts(ICollectionFieldListManager runPipeGroupsCollection, int collectionIndex, int designGroupId, int optionGroupId)
		{
			ICollectionFieldListManager pipeGroupCollection = (ICollectionFieldListManager)EngineInput.GetSupportElementValue(DesignerPipeGroupName, "PipeGroupIDs", designGroupId);

			CostResults[designGroupId].LoadData(0f, "None");
	
			//Add all the pipeGroup's pipes to the cost result's pipeGroup
			for (int i = 0; i < pipeGroupCollection.Count; i++)
			{
				int pipeId = GetReferencedValueFromCollection(pipeGroupCollection, "PipeGroupIDs_PipeID", i, ModelingElementType.DomainElement, 0, MessageKeys.UndefPipeRefPipeGroupCollection, (int)MessageKeys.UndefPipeRefPipeGroupCollection, MessageKeys.IncorrectPipeRefPipeGroupCollection, (int)MessageKeys.IncorrectPipeRefPipeGroupCollection);
				if (pipeId > 0)
				{
					//Get the pipe's diameter and material from the domain data set.
					double diameter = (double) EngineInput.GetDomainElementValue("Physical", "IdahoPipe", "Physical_PipeDiameter", pipeId, UnitConversionManager.UnitIndex.Inches);
					// Diameter in inches and material are read per pipe, so pipes in one group can
					// end up with different options.
					string materialName = (string)EngineInput.GetDomainElementValue("Physical", "IdahoPipe", "Physical_PipeMaterial", pipeId);

					//We need to search through the design option groups to find the diameter and material.
					DesignOptionGroups[optionGroupId].LoadData(Convert.ToSingle(diameter), materialName);

					// An exact diameter and material match is tried first; if that fails, a
					// diameter-only match is tried, and if both fail, a mismatch error is raised
					// and the pipe is left out.
					DesignOption designOption = DesignOptionGroups[optionGroupId].SelectedDesignOption;
					if (designOption == null)
					{
						designOption = DesignOptionGroups[optionGroupId].SelectedDesignOptionBasedOnDiameterOnly;
						if (designOption == null)
						{
							//this should never happen since the design pipes in the scenario should have the same values as in the design pipe configuration
							ValidationError(RunId, MessageKeys.PipeDiameterMismatch, (int)MessageKeys.PipeDiameterMismatch);
						}					
					}

					if (designOption != null)
					{
						CheckDuplicateDesignPipe(pipeId);
						//Add a design pipe to the design group.
						CostResults[designGroupId][pipeId].LoadData(Convert.ToSingle(designOption.Roughness), Convert.ToSingle(designOption.Diameter), Convert.ToSingle(PipeLengths[pipeId]), Convert.ToSingle(designOption.UnitCost));
					}
				}
			}
		}
		/// <summary>
		/// Id 0 is ignored. Example: if pipe 12 appears in groups 3 and 5, the first visit adds key
		/// 12 and the second reports an already-assigned error against element 12.
		/// </summary>
		private void CheckDuplicateDesignPipe(int designPipeId)
		{
			//make sure a pipe isn't already assigned to a design group and report a validation error if it is.
			if (designPipeId != 0)
			{
				//check the hash table to determine if this pipe has already been assigned to a design group
				if (!PipesAssignedToDesignGroups.Contains(designPipeId))
				{
					//the pipe has not been assigned yet - add it to the hash table and continue.  We don't need an entry so may as well make it 0
					PipesAssignedToDesignGroups[designPipeId] = 0;
				}
				else
				{
					//this should never happen.
					ValidationError(designPipeId, MessageKeys.PipeAlreadyAssignedDesignGroup, (int)MessageKeys.PipeAlreadyAssignedDesignGroup);
				}
			}		
		}

		#endregion

		#region Properties

		protected override string SourceKey
		{
			get
			{
				return "DesignerEngineCalcError";
			}
		}
		/// <summary>
		/// The id is cached after the first read, but a stored value of 0 looks unloaded, so it
		/// would be read again on every access.
		/// </summary>
		protected override int ProjectId
		{
			get
			{
				if (m_designerProjectId == 0)
				{
					m_designerProjectId = (int)EngineInput.GetSupportElementValue(DesignerRunName, "DesignRun_ParentStudyID", RunId);
				}
				return m_designerProjectId;
			}
		}
		private FrictionMethod FrictionMethod
		{
			get
			{
				// Not cached: every access queries the calculation options again.
				return (FrictionMethod)EngineInput.GetCalculationOptionsValue("EpaNetEngine", "FrictionMethod");
			}
		}
		private string DesignerRunName
		{
			get
			{
				return DESIGNER_RUN_NAME;
			}
		}
		private string DesignPipeConfigurationName
		{
			get
			{
				return DESIGNER_PIPE_CONFIGURATION_NAME;
			}
		}
		private string DesignOptionGroupName
		{
			get
			{
				return DESIGNER_OPTION_GROUP_NAME;
			}
		}
		private string DesignerPipeGroupName
		{
			get
			{
				return DESIGNER_PIPE_GROUP_NAME;
			}
		}
		private DesignerRunType DesignerRunType
		{
			get
			{
				// Read on each access.
				return (DesignerRunType)EngineInput.GetSupportElementValue(DesignerRunName, "DesignRunType", RunId);
			}
		}
		/// <summary>
		/// Created lazily once per adapter; GenerateCostResults returns this same instance.
		/// </summary>
		private CostResults CostResults
		{
			get
			{
				if (m_costResults == null)
				{
					m_costResults = new CostResults();
				}
				return m_costResults;
			}
		}
		private DesignOptionGroupCollection DesignOptionGroups
		{
			get
			{
				if (m_designOptionGroups == null)
				{
					m_designOptionGroups = new DesignOptionGroupCollection();
				}
				return m_designOptionGroups;
			}
		}
		/// <summary>
		/// All lengths are fetched in one query on first access and kept as meters for later pipe
		/// lookups.
		/// </summary>
		private IHmIDToDoubleDictionary PipeLengths
		{
			get
			{
				if (m_pipeLengths == null)
				{
					HmIDCollection ids = EngineInput.GetElementIDs(ModelingElementType.DomainElement, 69);
					m_pipeLengths = EngineInput.GetResultFieldValues("IdahoPipeLengthResults", "EpaNetEngine", "IdahoPipe", "IdahoPipeLengthResults_PipeUnifiedLength", ids, UnitConversionManager.UnitIndex.Meters);
				}
				return m_pipeLengths;
			}
		}
		private bool UseScenarioDiameters
		{
			get
			{
				return m_useScenarioDiameters;
			}
			set
			{
				m_useScenarioDiameters = value;
			}
		}
		/// <summary>
		/// A Hashtable keyed by boxed pipe ids, created on first use.
		/// </summary>
		private IDictionary PipesAssignedToDesignGroups
		{
			get
			{
				if (m_pipesAssignedToDesignGroups == null)
				{
					m_pipesAssignedToDesignGroups = new Hashtable();
				}
				return m_pipesAssignedToDesignGroups;
			}
		}
		#endregion
	}
	#endregion

	#region CostResults Class

	/// <summary>
	/// Holds design groups in insertion order. Lookup by id is a linear scan, and the indexer
	/// creates any group that is missing.
	/// </summary>
	public class CostResults
	{
		#region Members

		private IList m_designGroups;

		#endregion

		#region Constructors

		public CostResults()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Get-or-create: reading an unknown id appends a new group, so just reading the indexer
		/// grows Count.
		/// </summary>
		public DesignGroup this[int Id]
		{
			get
			{
				DesignGroup designGroup = GetDesignGroup(Id);
				if (designGroup == null)
				{
					designGroup = new DesignGroup(Id);
					DesignGroups.Add(designGroup);
					return designGroup;
				}
				else
				{
					return designGroup;
				}
			}
		}
		/// <summary>
		/// Positional access, unlike the id-based indexer. For example, with 2 groups, index 2
		/// throws IndexOutOfRangeException.
		/// </summary>
		public DesignGroup GetItem(int index)
		{
			if ((index < 0) || (index >= Count))
			{
				throw new IndexOutOfRangeException();
			}
			else
			{
				return (DesignGroup)DesignGroups[index];
			}
		}
		/// <summary>
		/// Returns the first group with a matching id, or null; the indexer relies on null to know
		/// when to create a group.
		/// </summary>
		private DesignGroup GetDesignGroup(int designGroupId)
		{
			for (int i = 0; i < Count; i++)
			{
				if (((DesignGroup)DesignGroups[i]).Id == designGroupId)
				{
					return (DesignGroup)DesignGroups[i];
				}
			}
			return null;
		}

		#endregion

		#region Properties

		public int Count
		{
			get
			{
				return DesignGroups.Count;
			}
		}
		/// <summary>
		/// A cost run yields exactly one solution.
		/// </summary>
		public int NumberOfSolutions
		{
			get
			{
				return 1;
			}
		}
		public int NumberOfPipeGroups
		{
			get
			{
				return Count;
			}
		}
		/// <summary>
		/// Sums pipe counts across groups; groups of 3 and 4 pipes give 7.
		/// </summary>
		public int NumberOfDesignPipes
		{
			get
			{
				int count = 0;
				for (int i = 0; i < DesignGroups.Count; i++)
				{
					count += GetItem(i).Count;
				}
				return count;
			}
		}
		/// <summary>
		/// Sums group costs as float; groups costing 100.5 and 20.25 give 120.75.
		/// </summary>
		public float Cost
		{
			get
			{
				float cost = 0.0f;
				for (int i = 0; i < DesignGroups.Count; i++)
				{
					cost += GetItem(i).Cost;
				}
				return cost;
			}
		}
		/// <summary>
		/// Created lazily, so Count is 0 before any group is added.
		/// </summary>
		private IList DesignGroups
		{
			get
			{
				if (m_designGroups == null)
				{
					m_designGroups = new ArrayList();
				}
				return m_designGroups;
			}
		}
		#endregion
	}

	#endregion
}
