/*
 * Holds one nullable flag, so an unset value stays distinct from true and false.
 */
namespace VelroVik.Dorranix.SmartClient.Settings
{
    public class SenderSettings
    {

        public bool? ShouldUseStrategyOne { get; set; }
    }
}
