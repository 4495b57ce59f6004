/*
 * Lists the package kinds, with explicit values 1 to 31 and no zero member.
 */
using System;

namespace VelroVik.Dorranix.Ca.TransactionData
{
    [Serializable()]
	public enum PackageType
	{
		/// <summary>
		/// The names appear in PackageIdentification.ToString output, so renaming a member changes
		/// those strings.
		/// </summary>
		SHP = 1,
		CFG = 2,
		USHP = 3,
		STAT = 4,
		VCFG = 5,
		VSHP = 6,
		VSTA = 7,
        ERR = 8,
        RST = 9,
		RTD = 10,
		RDR = 11,
		CMP = 12,
		MBL = 13,
        CHOD = 14,
		LST = 15,
		CANCELCHOD = 16,
		SCA = 17,
		GSRC = 18,
		MRTD = 19,
		MSGN = 20,
		EXP = 21,
        SCAMVS = 22,
        SCSHP = 23,
        SCRD = 24,
        DRQ=25,    
        UREF =26,
        UTRANS =27,
        DPL=28,
        SEXP=29,
		PRST=30,
		Clientversion=31
	}
}
