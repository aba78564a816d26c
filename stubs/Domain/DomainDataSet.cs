// Stand-in for the host modeling program's data set: an in-memory model that the host (the example, the tests) fills.
// Values are held in storage units (lengths and diameters in metres, unit costs per metre).
using System;
using System.Collections;
using Syrofen.Support.Support;

namespace Syrofen.Domain
{
	public class DomainDataSet : IDomainDataSet
	{
		#region Members

		private IDictionary m_supportElements = new SortedList();
		private IDictionary m_domainElements = new SortedList();
		private IDictionary m_values = new Hashtable();

		#endregion

		#region Methods

		public void AddSupportElement(string supportElementTypeName, int id)
		{
			m_supportElements[id] = supportElementTypeName;
		}
		public void AddDomainElement(int domainElementTypeId, int id)
		{
			m_domainElements[id] = domainElementTypeId;
		}
		public void SetSupportElementValue(int id, string fieldName, object value)
		{
			m_values[Key("support", id, fieldName)] = value;
		}
		public void SetDomainElementValue(int scenarioId, int id, string fieldName, object value)
		{
			m_values[Key("domain", scenarioId, id, fieldName)] = value;
		}
		public void SetCalculationOptionsValue(int scenarioId, string fieldName, object value)
		{
			m_values[Key("option", scenarioId, fieldName)] = value;
		}
		public void SetResultValue(int scenarioId, int id, string fieldName, double value)
		{
			m_values[Key("result", scenarioId, id, fieldName)] = value;
		}
		private IDictionary Elements(ModelingElementType modelingElementType)
		{
			return (modelingElementType == ModelingElementType.SupportElement) ? m_supportElements : m_domainElements;
		}
		private static string Key(params object[] parts)
		{
			return String.Join("/", parts);
		}

		#endregion

		#region IDomainDataSet Members

		public HmIDCollection GetElementIDs(ModelingElementType modelingElementType, object elementType)
		{
			HmIDCollection ids = new HmIDCollection();
			foreach (DictionaryEntry element in Elements(modelingElementType))
			{
				if (element.Value.Equals(elementType))
				{
					ids.Add(element.Key);
				}
			}
			return ids;
		}
		public bool ContainsElement(ModelingElementType modelingElementType, int id)
		{
			return Elements(modelingElementType).Contains(id);
		}
		public object GetSupportElementValue(int id, string fieldName)
		{
			return m_values[Key("support", id, fieldName)];
		}
		public object GetDomainElementValue(int scenarioId, int id, string fieldName)
		{
			return m_values[Key("domain", scenarioId, id, fieldName)];
		}
		public object GetCalculationOptionsValue(int scenarioId, string fieldName)
		{
			return m_values[Key("option", scenarioId, fieldName)];
		}
		public object GetResultValue(int scenarioId, int id, string fieldName)
		{
			return m_values[Key("result", scenarioId, id, fieldName)];
		}

		#endregion
	}
}
