/*
 * Holds shipment data keyed by server and client ids; the constructors set the ids and optionally
 * a submission date, and setters fill the rest.
 */
using System;

namespace ValnoNia.Domain.Dto
{
    public class ShipmentDto
    {
        public ShipmentDto()
        {
        }

        /// <summary>
        /// SubmittedDate and ShipmentNumber stay null here.
        /// </summary>
        public ShipmentDto(int serverId, int clientId)
        {
            ServerId = serverId;
            ClientId = clientId;
        }

        public ShipmentDto(int serverId, int clientId, DateTime? submittedDate)
        {
            ServerId = serverId;
            ClientId = clientId;
            SubmittedDate = submittedDate;
        }

        public int ServerId { get; set; }
        public int ClientId { get; set; }
        public string ShipmentNumber { get; set; }

        public DateTime? SubmittedDate { get; set; }
    }
}
