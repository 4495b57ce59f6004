/*
 * Defines two detail records with the same auto-properties and no logic, one attached to a Package
 * and one to a Shipment. Each holds a string value with a data type code, a name and display name,
 * a group name and group display name, a state, a listing value, and optional row, group and item
 * order numbers.
 */
using System;

namespace ValnoNia.Domain
{
	[Serializable()]
    public class PackageAggregatedDetail : GenericEntity
    {
        public virtual String Value { get; set; }
        public virtual Package Package { get; set; }
        /// <summary>
        /// DataType, State and Listing are plain ints, so an unset value reads 0 and cannot be told
        /// apart from an explicit 0.
        /// </summary>
        public virtual int DataType { get; set; }
        public virtual String GroupName { get; set; }
        public virtual String GroupDisplayName { get; set; }
        public virtual String DisplayName { get; set; }
        public virtual String Name { get; set; }
        public virtual int State { get; set; }
        public virtual int Listing { get; set; }
        /// <summary>
        /// RowNo, GroupOrder and Order are nullable, so a detail may carry no ordering at all.
        /// </summary>
        public virtual int? RowNo { get; set; }
        public virtual int? GroupOrder { get; set; }
        public virtual int? Order { get; set; }
    }

    [Serializable()]
    public class ShipmentAggregatedDetail : GenericEntity
    {
        public virtual String Value { get; set; }
        public virtual Shipment Shipment { get; set; }
        public virtual int DataType { get; set; }
        public virtual String GroupName { get; set; }
        public virtual String GroupDisplayName { get; set; }
        public virtual String DisplayName { get; set; }
        public virtual String Name { get; set; }
        public virtual int State { get; set; }
        public virtual int Listing { get; set; }
        public virtual int? RowNo { get; set; }
        public virtual int? GroupOrder { get; set; }
        public virtual int? Order { get; set; }
    }
}
