/*
 * Lists package sources, numbered 1 to 5 with no zero member.
 */
namespace VelroVik.Dorranix.Ca.TransactionData
{
    public enum Origin
    {
        Customer=1,
        TemporaryStorage=2,
        Quarantine=3,
        ReturnData=4,
        ScanApp=5

    };

}
