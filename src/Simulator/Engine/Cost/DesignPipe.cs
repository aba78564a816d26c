/*
 * One pipe's roughness, diameter, length and unit cost, all zero until LoadData is called. Cost is
 * unit cost times length.
 */
using Syrofen.Support.Support;

namespace Syrofen.Water.Darwin.Designer.Engine.Cost
{
	public class DesignPipe
	{
		#region Members

		private int m_Id;
		private float m_roughness;
		private float m_diameter;
		private float m_length;
		private float m_unitCost;

		#endregion

		#region Constructors

		public DesignPipe(int Id)
		{
			m_Id = Id;
		}

		#endregion

		#region Methods

		public void LoadData(float roughness, float diameter, float length, float unitCost)
		{
			m_roughness = roughness;
			m_diameter = diameter;
			m_length = length;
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
		public float Roughness
		{
			get
			{
				return m_roughness;
			}
		}
		public float Diameter
		{
			get
			{
				return m_diameter;
			}
		}
		public float Length
		{
			get
			{
				return m_length;
			}
		}
		/// <summary>
		/// For example, a unit cost of 50 and a length of 120 give 6000, computed in float.
		/// </summary>
		public float Cost
		{
			get
			{
				return m_unitCost * m_length;
			}
		}
		#endregion
	}
}
