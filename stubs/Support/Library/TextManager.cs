// Stand-in for the maker's Syrofen.Support.Library.TextManager: gives the text of a key from the .resources
// that the loaded assemblies embed (the engine's own text resource among them), or the key when none holds it.
using System;
using System.Reflection;
using System.Resources;

namespace Syrofen.Support.Library
{
	public class TextManager
	{
		#region Members

		private static TextManager m_current = new TextManager();

		#endregion

		#region Methods

		public string this[string key]
		{
			get
			{
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					foreach (string resourceName in assembly.GetManifestResourceNames())
					{
						if (resourceName.EndsWith(".resources"))
						{
							string text = new ResourceManager(resourceName.Substring(0, resourceName.Length - ".resources".Length), assembly).GetString(key);
							if (text != null)
							{
								return text;
							}
						}
					}
				}
				return key;
			}
		}

		#endregion

		#region Properties

		public static TextManager Current
		{
			get
			{
				return m_current;
			}
		}

		#endregion
	}
}
