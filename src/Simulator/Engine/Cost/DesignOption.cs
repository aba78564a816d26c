/*
 * One candidate pipe choice: material, diameter, roughness and unit cost under an id.
 * DesignOptionGroup selects an option by comparing its Diameter and MaterialName with the group's
 * trial values.
 */
using System;
using Syrofen.Support.Support;
using Syrofen.Support.Library;

namespace Syrofen.Water.Darwin.Designer.Engine.Cost
{
	public class DesignOption
	{
		#region Members

		private int m_Id;
		private string m_materialName;
		private double m_diameter;
		private double m_roughness;
		private double m_unitCost;

		#endregion

		#region Constructors

		/// <summary>
		/// The material starts as an empty string rather than null, so DesignOptionGroup's
		/// MaterialName.Equals call on an option that was never loaded returns false instead of
		/// throwing.
		/// </summary>
		public DesignOption(int Id)
		{
			m_Id = Id;
			m_materialName = String.Empty;
		}

		#endregion

		#region Methods

		public void LoadData(string materialName, double diameter, double roughness, double unitCost)
		{
			m_materialName = materialName;
			m_diameter = diameter;
			m_roughness = roughness;
			m_unitCost = unitCost;
		}

		#endregion

		#region Properties

		public int Id
		{
			get
			{
				return m_Id;
			}
		}
		public string MaterialName
		{
			get
			{
				return m_materialName;
			}
		}
		public double Diameter
		{
			get
			{
				return m_diameter;
			}
		}
		public double Roughness
		{
			get
			{
				return m_roughness;
			}
		}
		public double UnitCost
		{
			get
			{
				return m_unitCost;
			}
		}
		#endregion
	}
}
