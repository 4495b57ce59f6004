/*
 * Carries one status reading for a barcode, with its client, status id, time, upload flag and key,
 * as settable properties.
 */
using System;

namespace ValnoNia.Domain.Dto
{
    public class CheckedStatusDto
    {
        public int ClientId { get; set; }
        public string Barcode { get; set; }
        public int MivenixStatusId { get; set; }
        public DateTime StatusTime { get; set; }
        public int ShiId { get; set; }
        public bool IsUploaded { get; set; }
        public string VirtualKey { get; set; }
    }
}
