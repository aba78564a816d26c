/*
 * Serializes one CostResults into a binary file in a fixed field order that readers depend on. It
 * writes a header, placeholder words, one solution summary, then the solution data with each group
 * followed by its pipes. Last, it seeks back and patches the total size into the header. The file
 * is opened lazily on the first Write through the Writer property.
 */
using System;
using System.IO;

namespace Syrofen.Water.Darwin.Designer.Engine.Cost
{
	public class ResultFileWriter
	{
		#region Members

		private string m_resultsFileName;
		private CostResults m_costResults;
		private BinaryWriter m_binaryWriter;

		#endregion

		#region Constructors

		public ResultFileWriter(string resultsFileName, CostResults costResults)
		{
			m_resultsFileName = resultsFileName;
			m_costResults = costResults;
		}

		#endregion

		#region Methods

		/// <summary>
		/// WriteFinalFileSize must stay last: it takes the current position as the total length
		/// before seeking back to patch the header.
		/// </summary>
		public void WriteResultsFile()
		{
			WriteResultsHeader();
			WriteOptimizationType();
			WriteStartTime();
			WriteEndTime();
			WriteSolutionsSummary();
			WriteSolutionData();
			WriteFinalFileSize();

			//close the BinaryWriter
			Writer.Close();
		}
		/// <summary>
		/// BinaryWriter writes each int as 4 little-endian bytes, so the third zero here sits at
		/// byte offset 8. That is the slot WriteFinalFileSize overwrites with the file length.
		/// </summary>
		private void WriteResultsHeader()
		{
			Writer.Write(2001);
			Writer.Write(0);
			Writer.Write(0);
			Writer.Write(Results.NumberOfPipeGroups);
			Writer.Write(Results.NumberOfDesignPipes);
			Writer.Write(0);
			Writer.Write(0);
			Writer.Write(0);
			Writer.Write(0);
			Writer.Write(0);
			Writer.Write(0);
			Writer.Write(Results.NumberOfSolutions);
		}
		private void WriteOptimizationType()
		{
			Writer.Write(0);
		}
		private void WriteStartTime()
		{
			Writer.Write(0);
		}
		private void WriteEndTime()
		{
			Writer.Write(0);
		}
		private void WriteSolutionsSummary()
		{
			Writer.Write(0);				// ID
			Writer.Write(Results.Cost);		// Cost
			Writer.Write(0.0f);		// Max Velocity
			Writer.Write(0.0f);		// Min Pressure
		}
		private void WriteSolutionData()
		{
			//Begin writing Solution Data
			Writer.Write(0);			// ID
			Writer.Write(Results.Cost);		// Cost
			Writer.Write(0.0f);		// Max Velocity
			Writer.Write(0.0f);		// Min Pressure
			Writer.Write(0.0f);		// Max Headloss
			Writer.Write(0.0f);		// Miming Criteria Data

			// Each group record is followed directly by its own pipe records, Count of them, so a
			// reader uses the written pipe count to find where the next group starts.
			for (int i = 0; i < Results.Count; i++)
			{
				DesignGroup designGroup = Results.GetItem(i);
				//Begin writing Pipe Group Data
				Writer.Write(designGroup.Id);					// ID
				Writer.Write(designGroup.Count);				// Pipe Count in Group
				Writer.Write(0);								// Pipe Grouping
				Writer.Write(0);								// Sorting Method
				Writer.Write(designGroup.TrialDiameter);			// Pipe Diameter
				Writer.Write(designGroup.Cost);					// Pipe Cost

				//The length is written before the material name.
				Writer.Write(designGroup.PersistableMaterialName.Length);
				char[] chars = designGroup.PersistableMaterialName.ToCharArray();
				foreach (char ch in chars)
				{
					Writer.Write(ch);
				}
			
				for (int j = 0; j < designGroup.Count; j++)
				{
					DesignPipe designPipe = designGroup.GetItem(j);

				//Begin writing Pipe Data
					Writer.Write(designPipe.Id);					// ID
					Writer.Write(designPipe.Roughness);				// Roughness
					Writer.Write(designPipe.Diameter);				// New Diameter
					Writer.Write(designPipe.Length);				// Pipe Length
					Writer.Write(designPipe.Cost);					// Pipe Cost
				}
			}
		}
		/// <summary>
		/// After all data is written, the stream position equals the file length. It is stored as
		/// an int at offset 8, and the stream is left there, since Close follows.
		/// </summary>
		private void WriteFinalFileSize()
		{
			int fileSize = (int)Writer.BaseStream.Position;
			Writer.BaseStream.Seek(8, SeekOrigin.Begin);
			Writer.Write(fileSize);
		}

		#endregion

		#region Properties

		private string ResultsFileName
		{
			get
			{
				return m_resultsFileName;
			}
		}
        private CostResults Results
        {
            get
            {
                return m_costResults;
            }
        }

		private BinaryWriter Writer
		{
			get
			{
				if (m_binaryWriter == null)
				{
					// FileMode.CreateNew throws an IOException if the file already exists, so each
					// run needs a fresh output name.
					FileStream fStream = new FileStream(ResultsFileName, FileMode.CreateNew);
					m_binaryWriter = new BinaryWriter(fStream);
				}
				return m_binaryWriter;
			}
		}
		#endregion
	}
}
