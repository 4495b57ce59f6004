/*
 * Serializable entity with a name, a sort order, a transmit option, a trash flag and an Actor
 * reference; each property is a plain virtual wrapper over a private field with no checks.
 */
using System;

namespace ValnoNia.Domain
{
	[Serializable]
	public class Stack : GenericEntity
	{
		private Actor m_sta_act;
		private string m_sta_name;
		private int m_sta_order;
		private int m_sta_TransmitOption;
		private bool m_sta_Trashed;

		public Stack()
		{
		}

		public virtual string Name
		{
			get
			{
				return m_sta_name;
			}
			set
			{
				m_sta_name = value;
			}
		}

		public virtual int Order
		{
			get
			{
				return m_sta_order;
			}
			set
			{
				m_sta_order = value;
			}
		}

		public virtual int TransmitOption
		{
			get
			{
				return m_sta_TransmitOption;
			}
			set
			{
				m_sta_TransmitOption = value;
			}
		}

		public virtual bool Trashed
		{
			get
			{
				return m_sta_Trashed;
			}
			set
			{
				m_sta_Trashed = value;
			}
		}

		/// <summary>
		/// Wraps m_sta_act; unlike the other properties its name starts in lowercase, so callers
		/// and mappings must use theActor as spelled.
		/// </summary>
		public virtual Actor theActor
		{
			get
			{
				return m_sta_act;
			}
			set
			{
				m_sta_act = value;
			}
		}

	}
}
