using System;
using System.Collections.Generic;
using ValnoNia.Domain;
using ValnoNia.Domain.Dto;
using VelroVik.Dorranix.SmartClient;
using VelroVik.Dorranix.SmartClient.Configuration;
using Xunit;

namespace SmartClient.Tests
{
    /// <summary>
    /// The rules the senders rest on: the status triggers of the configuration, the time zone
    /// conversion of a shipment before it is queued and the installation key of a logged error.
    /// </summary>
    public class SenderRuleTests
    {
        [Fact]
        public void WithoutTheTriggerAttributeNoStatusTriggersAnUpload()
        {
            Assert.Empty(new ClientConfig().GetStatuses);
        }

        [Fact]
        public void AShipmentWhoseActorHasAnUnknownTimeZoneIsNotQueuedUnconverted()
        {
            Shipment shipment = new Shipment { SubmitDate = new DateTime(2026, 12, 1, 9, 0, 0), theStack = new Stack { theActor = new Actor { Id = 1 } } };
            PreprocessingUtils utils = new PreprocessingUtils { ActorTimeZoneList = new List<ActorTimeZone> { new ActorTimeZone { ActorClientId = 1, TimeZoneId = "Nowhere Standard Time" } } };

            Assert.Throws<TimeZoneNotFoundException>(() => utils.Enqueue(shipment));
            Assert.Empty(utils.Result());
        }

        [Fact]
        public void AnErrorArrivesUnderTheInstallationKeyItWasLoggedWith()
        {
            GatewayStandIn.Start();

            ExceptionLogger.Instance.AddError(new InvalidOperationException("Failed in " + Guid.NewGuid()), "5001");
            ExceptionLogger.Instance.Process();

            Assert.Contains("GatewayAsyncRequestService ERR 5001 1 ", GatewayStandIn.ReceivedLog);
        }
    }
}
