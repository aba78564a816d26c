/*
 * Candidate DesignOptions for one group, keyed by id and created on demand by the indexer.
 * LoadData sets the group's trial diameter and material. The two selection properties then find
 * the first option whose diameter matches the trial diameter within 0.00001, either with the same
 * material name or ignoring the material.
 */
using System;
using System.Collections;
using Syrofen.Support.Support;
using Syrofen.Support.Library;

namespace Syrofen.Water.Darwin.Designer.Engine.Cost
{
	public class DesignOptionGroup
	{
		#region Members

		private int m_Id;
		private float m_trialDiameter;
		private string m_materialName;
		private IList m_designOptions;

		#endregion

		#region Constructors

		public DesignOptionGroup(int Id)
		{
			m_Id = Id;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Lookup is a linear scan by id. An unknown id creates and appends an empty option, so
		/// reading an unseen id grows Count.
		/// </summary>
		public DesignOption this[int Id]
		{
			get
			{
				DesignOption designOption = GetDesignOption(Id);
				if (designOption == null)
				{
					designOption = new DesignOption(Id);
					DesignOptions.Add(designOption);
					return designOption;
				}
				else
				{
					return designOption;
				}
			}
		}
		public void LoadData(float trialDiameter, string materialName)
		{
			m_trialDiameter = trialDiameter;
			m_materialName = materialName;
		}
		private DesignOption GetDesignOption(int designOptionId)
		{
			for (int i = 0; i < Count; i++)
			{
				if (((DesignOption)DesignOptions[i]).Id == designOptionId)
				{
					return (DesignOption)DesignOptions[i];
				}
			}
			return null;
		}
		/// <summary>
		/// Options are tried in insertion order and the first match wins; null means no match. The
		/// float trial diameter is widened to double, and the tolerance absorbs the rounding: 0.1f
		/// becomes 0.10000000149..., about 1.5e-9 from 0.1. The material test is ordinal and
		/// case-sensitive, so "PVC" does not match "pvc".
		/// </summary>
		private DesignOption DesignOptionFor(double trialDiameter, string materialName)
		{
			foreach (DesignOption designOption in DesignOptions)
			{
				if ((MathLibrary.EqualsWithinAbsoluteTolerance(trialDiameter, designOption.Diameter, 0.00001))
                    && (designOption.MaterialName.Equals(materialName)))
				{
					return designOption;
				}
			}
			return null;
		}
		/// <summary>
		/// The same diameter match without the material test, so an option of any material can be
		/// returned.
		/// </summary>
		private DesignOption DesignOptionFor(double trialDiameter)
		{
			foreach (DesignOption designOption in DesignOptions)
			{
				if (MathLibrary.EqualsWithinAbsoluteTolerance(trialDiameter, designOption.Diameter, 0.00001))
				{
					return designOption;
				}
			}
			return null;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Returns null when nothing matches, including when LoadData was never called, because
		/// Equals against a null material is false.
		/// </summary>
		public DesignOption SelectedDesignOption
		{
			get
			{
				return DesignOptionFor(TrialDiameter, MaterialName);
			}
		}
		public DesignOption SelectedDesignOptionBasedOnDiameterOnly
		{
			get
			{
				return DesignOptionFor(TrialDiameter);
			}
		}
		public int Count
		{
			get
			{
				return DesignOptions.Count;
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
		public string MaterialName
		{
			get
			{
				return m_materialName;
			}
		}
		private IList DesignOptions
		{
			get
			{
				if (m_designOptions == null)
				{
					m_designOptions = new ArrayList();
				}
				return m_designOptions;
			}
		}
		#endregion
	}
}
