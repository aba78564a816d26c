/*
 * A pipe group: a set of DesignPipes keyed by id, plus the group's trial diameter and material
 * name. Pipes are created on demand by the indexer and appended in that order. ResultFileWriter
 * walks the pipes by position with Count and GetItem and writes the group's Id, TrialDiameter,
 * Cost and PersistableMaterialName.
 */
using System;
using System.Collections;
using Syrofen.Support.Support;
using Syrofen.Support.Library;

namespace Syrofen.Water.Darwin.Designer.Engine.Cost
{
	public class DesignGroup
	{
		#region Members

		private int m_Id;
		private float m_trialDiameter;
		private string m_materialName;
		private IList m_designPipes;

		#endregion

		#region Constructors

		public DesignGroup(int Id)
		{
			m_Id = Id;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Lookup is a linear scan by id. An unknown id creates and appends a new pipe, so reading
		/// an unseen id grows Count by one.
		/// </summary>
		public DesignPipe this[int Id]
		{
			get
			{
				DesignPipe designPipe = GetDesignPipe(Id);
				if (designPipe == null)
				{
					designPipe = new DesignPipe(Id);
					DesignPipes.Add(designPipe);
					return designPipe;
				}
				else
				{
					return designPipe;
				}
			}
		}
		public void LoadData(float trialDiameter, string materialName)
		{
			m_trialDiameter = trialDiameter;
			m_materialName = materialName;
		}
		/// <summary>
		/// Position follows insertion order and must lie in 0..Count-1; for example, on an empty
		/// group any index throws.
		/// </summary>
		public DesignPipe GetItem(int index)
		{
			if ((index < 0) || (index >= Count))
			{
				throw new IndexOutOfRangeException();
			}
			else
			{
				return (DesignPipe)DesignPipes[index];
			}
		}
		private DesignPipe GetDesignPipe(int designPipeId)
		{
			for (int i = 0; i < Count; i++)
			{
				if (((DesignPipe)DesignPipes[i]).Id == designPipeId)
				{
					return (DesignPipe)DesignPipes[i];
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
				return DesignPipes.Count;
			}
		}
		public int Id
		{
			get
			{
				return m_Id;
			}
		}
		public float TrialDiameter
		{
			get
			{
				return m_trialDiameter;
			}
		}
		/// <summary>
		/// Spaces become underscores, e.g. "Ductile Iron" gives "Ductile_Iron". LoadData must have
		/// set the name first, since Replace on a null name throws.
		/// </summary>
		public string PersistableMaterialName
		{
			get
			{
				return MaterialName.Replace(" ", "_");
			}
		}
		/// <summary>
		/// Sums the pipe costs in float, so an empty group costs 0.
		/// </summary>
		public float Cost
		{
			get
			{
				float cost = 0.0f;
				for (int i = 0; i < DesignPipes.Count; i++)
				{
					cost += ((DesignPipe)DesignPipes[i]).Cost;
				}
				return cost;
			}
		}
		private string MaterialName
		{
			get
			{
				return m_materialName;
			}
		}
		private IList DesignPipes
		{
			get
			{
				if (m_designPipes == null)
				{
					m_designPipes = new ArrayList();
				}
				return m_designPipes;
			}
		}
		#endregion
	}
}
