/*
 * Names a kind of amount and lists the Amount objects of that kind. Amounts starts as an empty
 * ArrayList, and its setter accepts any list, including null.
 */
using System;
using System.Collections;

namespace ValnoNia.Domain
{
	[Serializable()]
	public class AmountType : GenericEntity
	{
		#region Variables
		private string m_Name;
		private IList m_Amounts;
		#endregion
		#region Construction
		public AmountType()
		{
			this.m_Amounts = new ArrayList();
		}
		#endregion
		#region Properties
		
		public virtual string Name
		{
			get { return m_Name;}
			set { m_Name = value; }
		}


		public virtual IList Amounts
		{
			get { return this.m_Amounts; }
			set { this.m_Amounts = value; }
		}
	
		#endregion
	}
}
