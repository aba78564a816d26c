// Stand-in for the maker's Syrofen.Support.User notification: a problem found in the user's data,
// by source key, message key, message id and the element it concerns.
using System;

namespace Syrofen.Support.User
{
	public class UserNotification
	{
		#region Members

		private string m_sourceKey;
		private Enum m_messageKey;
		private int m_messageId;
		private int m_elementId;

		#endregion

		#region Constructors

		public UserNotification(string sourceKey, Enum messageKey, int messageId, int elementId)
		{
			m_sourceKey = sourceKey;
			m_messageKey = messageKey;
			m_messageId = messageId;
			m_elementId = elementId;
		}

		#endregion

		#region Methods

		public override string ToString()
		{
			return String.Format("{0}: {1} ({2}) on element {3}", m_sourceKey, m_messageKey, m_messageId, m_elementId);
		}

		#endregion
	}
}
