/*
 * Gives input adapters shared loading and validation. The constructor builds an EngineInput for
 * the scenario, which subclasses use to read the model. GetReferencedValueFromCollection checks an
 * id held in a collection row and records a UserNotification when it is missing or names no
 * element. AfterLoadData turns everything recorded into one exception, so it has to be called
 * after all loading and checking is done. Subclasses supply the source key, project id and pattern
 * calculator setup.
 */
using System;
using System.Collections;
using System.Text;
using Syrofen.Domain;
using Syrofen.Support.User;

namespace Syrofen.Water.Darwin.Common.Engine.Loader
{
	/// <summary>
	/// Base of the Darwin engines' input adapters: reads the run's scenario through EngineInput, checks the references
	/// that collection rows hold and records what is wrong, and ends the run when anything was recorded.
	/// </summary>
	public abstract class GenericInputAdapterBase
	{
		#region Members

		private IDomainDataSet m_domainDataSet;
		private EngineInput m_engineInput;
		private int m_runId;
		/// <summary>
		/// Stays null until the first error is recorded; the Notifications property creates it.
		/// </summary>
		private IList m_notifications;

		#endregion

		#region Constructors

		// isDesignerRun is kept as the adapters pass it; nothing here depends on it.
		protected GenericInputAdapterBase(IDomainDataSet domainDataSet, int runId, int scenarioId, bool isDesignerRun)
		{
			m_domainDataSet = domainDataSet;
			m_engineInput = new EngineInput(domainDataSet, scenarioId);
			m_runId = runId;
		}

		#endregion

		#region Methods

		protected abstract void InitializePatternCalculator();

		/// <summary>
		/// With nothing recorded it returns quietly; otherwise each notification's ToString goes on
		/// its own line of the exception message.
		/// </summary>
		protected void AfterLoadData()
		{
			if (Notifications.Count > 0)
			{
				StringBuilder message = new StringBuilder("The run's data is not valid:");
				foreach (UserNotification notification in Notifications)
				{
					message.Append(Environment.NewLine).Append(notification);
				}
				throw new InvalidOperationException(message.ToString());
			}
		}
		protected object GetValueFromCollection(ICollectionFieldListManager collection, string fieldName, int index)
		{
			return collection[index, fieldName];
		}
		/// <summary>
		/// On failure it records the error against elementId and returns 0, so the load goes on and
		/// every bad reference is reported together. For example, a null cell records undefinedKey
		/// with undefinedId, and an id of 999 that no element has records invalidKey with
		/// invalidId.
		/// </summary>
		protected int GetReferencedValueFromCollection(ICollectionFieldListManager collection, string fieldName, int index, ModelingElementType modelingElementType, int elementId, Enum undefinedKey, int undefinedId, Enum invalidKey, int invalidId)
		{
			object referencedId = GetValueFromCollection(collection, fieldName, index);
			if (referencedId == null)
			{
				ValidationError(elementId, undefinedKey, undefinedId);
				return 0;
			}
			// The cell must hold a boxed int; a value of another type throws here instead of being
			// recorded.
			if (!DomainDataSet.ContainsElement(modelingElementType, (int)referencedId))
			{
				ValidationError(elementId, invalidKey, invalidId);
				return 0;
			}
			return (int)referencedId;
		}
		protected void ValidationError(int elementId, Enum key, int id)
		{
			// Each notification carries the subclass's SourceKey, the message key and id, and the
			// element it is about.
			Notifications.Add(new UserNotification(SourceKey, key, id, elementId));
		}

		#endregion

		#region Properties

		protected abstract string SourceKey { get; }
		protected abstract int ProjectId { get; }

		private IDomainDataSet DomainDataSet
		{
			get
			{
				return m_domainDataSet;
			}
		}
		protected EngineInput EngineInput
		{
			get
			{
				return m_engineInput;
			}
		}
		protected int RunId
		{
			get
			{
				return m_runId;
			}
		}
		private IList Notifications
		{
			get
			{
				if (m_notifications == null)
				{
					m_notifications = new ArrayList();
				}
				return m_notifications;
			}
		}

		#endregion
	}
}
