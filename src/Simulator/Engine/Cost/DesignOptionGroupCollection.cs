/*
 * The top-level set of DesignOptionGroups, each keyed by id. The indexer returns the existing
 * group or creates and appends one. The collection offers no removal and no access by position.
 */
using System.Collections;
using Syrofen.Support.Support;
using Syrofen.Support.Library;

namespace Syrofen.Water.Darwin.Designer.Engine.Cost
{
	public class DesignOptionGroupCollection
	{
		#region Members

		private IList m_designOptionGroups;

		#endregion

		#region Constructors

		public DesignOptionGroupCollection()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// A group is created only after the lookup fails, so each id appears at most once. Reading
		/// an unseen id still adds an empty group.
		/// </summary>
		public DesignOptionGroup this[int Id]
		{
			get
			{
				DesignOptionGroup designOptionGroup = GetDesignOptionGroup(Id);
				if (designOptionGroup == null)
				{
					designOptionGroup = new DesignOptionGroup(Id);
					DesignOptionGroups.Add(designOptionGroup);
					return designOptionGroup;
				}
				else
				{
					return designOptionGroup;
				}
			}
		}

		#endregion

		#region Properties

		public int Count
		{
			get
			{
				return DesignOptionGroups.Count;
			}
		}
		/// <summary>
		/// A linear scan in insertion order; the first group with the id is returned, or null.
		/// </summary>
		private DesignOptionGroup GetDesignOptionGroup(int designOptionGroupId)
		{
			for (int i = 0; i < Count; i++)
			{
				if (((DesignOptionGroup)DesignOptionGroups[i]).Id == designOptionGroupId)
				{
					return (DesignOptionGroup)DesignOptionGroups[i];
				}
			}
			return null;
		}
		private IList DesignOptionGroups
		{
			get
			{
				if (m_designOptionGroups == null)
				{
					m_designOptionGroups = new ArrayList();
				}
				return m_designOptionGroups;
			}
		}
		#endregion
	}
}
