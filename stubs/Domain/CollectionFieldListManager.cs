// Stand-in for the host modeling program's collection field: an in-memory list of rows, each a field name to value table.
using System.Collections;

namespace Syrofen.Domain
{
	public class CollectionFieldListManager : ICollectionFieldListManager
	{
		#region Members

		private IList m_rows = new ArrayList();

		#endregion

		#region Methods

		public void Add(IDictionary row)
		{
			m_rows.Add(row);
		}

		#endregion

		#region ICollectionFieldListManager Members

		public int Count
		{
			get
			{
				return m_rows.Count;
			}
		}
		public object this[int index, string fieldName]
		{
			get
			{
				return ((IDictionary)m_rows[index])[fieldName];
			}
		}

		#endregion
	}
}
