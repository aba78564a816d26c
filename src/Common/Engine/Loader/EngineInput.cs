/*
 * Gives the loader lookups on one data set for the scenario fixed at construction. Every value
 * lookup keys only on element id and field name, and the element type, alternative, engine and
 * result record name arguments are not used. Domain, calculation option and result values are read
 * for the stored scenario. The overloads that take a unit index cast the stored value to double
 * and convert it from storage units.
 */
using Syrofen.Domain;
using Syrofen.Support.Support;
using Syrofen.Support.Units;

namespace Syrofen.Water.Darwin.Common.Engine.Loader
{
	/// <summary>
	/// The loader's view of the data set for one scenario. Element ids and field names are unique in the model,
	/// so the element type, alternative, engine and result record names only say where a field stands.
	/// </summary>
	public class EngineInput
	{
		#region Members

		private IDomainDataSet m_domainDataSet;
		private int m_scenarioId;

		#endregion

		#region Constructors

		/// <summary>
		/// Neither argument is checked; a null data set fails on the first lookup.
		/// </summary>
		public EngineInput(IDomainDataSet domainDataSet, int scenarioId)
		{
			m_domainDataSet = domainDataSet;
			m_scenarioId = scenarioId;
		}

		#endregion

		#region Methods

		public HmIDCollection GetSupportElementIDs(ModelingElementType modelingElementType, string supportElementTypeName)
		{
			// Both the modeling element type and the support element type name are passed on to
			// the data set.
			return DomainDataSet.GetElementIDs(modelingElementType, supportElementTypeName);
		}
		public HmIDCollection GetElementIDs(ModelingElementType modelingElementType, int elementTypeId)
		{
			return DomainDataSet.GetElementIDs(modelingElementType, elementTypeId);
		}
		public object GetSupportElementValue(string supportElementTypeName, string fieldName, int id)
		{
			return DomainDataSet.GetSupportElementValue(id, fieldName);
		}
		public object GetSupportElementValue(string supportElementTypeName, string fieldName, int id, UnitConversionManager.UnitIndex unitIndex)
		{
			// The stored value must be a boxed double; a null value throws a
			// NullReferenceException on unboxing, and any other type throws an
			// InvalidCastException.
			return UnitConversionManager.ConvertFromStorage((double)GetSupportElementValue(supportElementTypeName, fieldName, id), unitIndex);
		}
		public object GetDomainElementValue(string alternativeName, string elementTypeName, string fieldName, int id)
		{
			return DomainDataSet.GetDomainElementValue(ScenarioId, id, fieldName);
		}
		public object GetDomainElementValue(string alternativeName, string elementTypeName, string fieldName, int id, UnitConversionManager.UnitIndex unitIndex)
		{
			// Same cast as the support overload, so a pipe's diameter converts but its material
			// string would not.
			return UnitConversionManager.ConvertFromStorage((double)GetDomainElementValue(alternativeName, elementTypeName, fieldName, id), unitIndex);
		}
		public object GetCalculationOptionsValue(string engineName, string fieldName)
		{
			return DomainDataSet.GetCalculationOptionsValue(ScenarioId, fieldName);
		}
		/// <summary>
		/// Returns a new dictionary on each call with one entry per id, converted from storage
		/// units; an empty id collection gives an empty dictionary.
		/// </summary>
		public IHmIDToDoubleDictionary GetResultFieldValues(string resultRecordName, string engineName, string elementTypeName, string fieldName, HmIDCollection ids, UnitConversionManager.UnitIndex unitIndex)
		{
			HmIDToDoubleDictionary values = new HmIDToDoubleDictionary();
			foreach (int id in ids)
			{
				values[id] = UnitConversionManager.ConvertFromStorage((double)DomainDataSet.GetResultValue(ScenarioId, id, fieldName), unitIndex);
			}
			return values;
		}

		#endregion

		#region Properties

		private IDomainDataSet DomainDataSet
		{
			get
			{
				return m_domainDataSet;
			}
		}
		private int ScenarioId
		{
			get
			{
				return m_scenarioId;
			}
		}

		#endregion
	}
}
