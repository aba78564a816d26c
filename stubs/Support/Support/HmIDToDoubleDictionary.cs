// Stand-in for the maker's id to double dictionary, over a Hashtable.
using System.Collections;

namespace Syrofen.Support.Support
{
	public class HmIDToDoubleDictionary : IHmIDToDoubleDictionary
	{
		#region Members

		private IDictionary m_values = new Hashtable();

		#endregion

		#region IHmIDToDoubleDictionary Members

		public double this[int id]
		{
			get
			{
				return (double)m_values[id];
			}
			set
			{
				m_values[id] = value;
			}
		}

		#endregion
	}
}
