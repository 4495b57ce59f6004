/*
 * Holds an id, a status id, its latest status date and a modification date.
 */
using System;

namespace ValnoNia.Domain.Dto
{
    public class ShipmentSmcReturn
    {
        public int Id { get; set; }
        public int StatusId { get; set; }
        public DateTime MaxStatusDate { get; set; }
        public DateTime DateModified { get; set; }
    }
}
