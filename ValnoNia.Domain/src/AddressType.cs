/*
 * Holds an address type's name, an IsMultiple flag and the list of addresses of that type. The
 * constructor sets Addresses to an empty ArrayList, so a new instance never reads null there until
 * a caller assigns one.
 */
using System;
using System.Collections;

namespace ValnoNia.Domain
{
	[Serializable()]
	public class AddressType : GenericEntity
	{
		#region Variables
		private string m_Name;
		private bool m_IsMultiple;
		private IList m_Addresses;
		#endregion
		#region Construction
		public AddressType()
		{
			this.m_Addresses = new ArrayList();
		}
		#endregion
		#region Properties
		
		public virtual string Name
		{
			get { return m_Name;}
			set { m_Name = value; }
		}


		public virtual bool IsMultiple
		{
			get { return m_IsMultiple; }
			set { m_IsMultiple = value; }
		}
	
		public virtual IList Addresses
		{
			get { return this.m_Addresses; }
			set { this.m_Addresses = value; }
		}
	
		#endregion
	}
}
