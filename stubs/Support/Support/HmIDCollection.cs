// Stand-in for the maker's Syrofen.Support.Support.HmIDCollection: a list of element ids, enumerated as int.
using System.Collections;

namespace Syrofen.Support.Support
{
	public class HmIDCollection : ArrayList
	{
	}
}
