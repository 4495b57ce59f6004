/*
 * Names a carriage payer and keeps an untyped list of its shipments. The constructor starts that
 * list as an empty ArrayList, and both properties are virtual, plain get and set.
 */
using System;
using System.Collections;

namespace ValnoNia.Domain
{
	[Serializable()]
	public class CarriagePayer : GenericEntity
	{
		#region Variables
		
		private string m_Name;

        private IList m_Shipments;
		#endregion
		#region Construction
		public CarriagePayer()
		{
			this.m_Shipments = new ArrayList();
		}
		#endregion
		#region Properties

		public virtual string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}
	

		public virtual IList Shipments
		{
			get { return this.m_Shipments; }
			set { this.m_Shipments = value; }
		}
		#endregion
	}
}
