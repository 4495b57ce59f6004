/*
 * Checks two copying rules of the domain's Clone methods on in-memory objects, with no database. A
 * shipment's copy carries its message links, and the source message's Id shows up as the ClientId
 * of the copied message while the source message stays unchanged. A copy of dangerous goods keeps
 * the Id and number of its order line.
 */
using ValnoNia.Domain;
using Xunit;

namespace SmartClient.Tests
{
    /// <summary>
    /// The copies the domain makes of a shipment's parts for upload.
    /// </summary>
    public class DomainCloneTests
    {
        [Fact]
        public void AClonedShipmentCopiesItsMessagesAndLeavesTheSourceMessageAsItIs()
        {
            MivenixMessage message = new MivenixMessage { Id = 9 };
            // The actor gets a location because, as Database.AddShipmentThatFailsToUpload notes,
            // cloning a shipment whose actor has none throws.
            Shipment shipment = new Shipment { Id = 1, theStack = new Stack { theActor = new Actor { Id = 1, ItsLocation = new Location { Id = 1 } } }, TheProduct = new Product { Id = 1 } };
            shipment.Messages.Add(new ShipmentMessage { Message = message, Shipment = shipment });
            // The second link has no message, so the copy must carry a null there rather than
            // fail.
            shipment.Messages.Add(new ShipmentMessage { Shipment = shipment });

            Shipment copy = (Shipment)shipment.Clone();

            // The source's ClientId stays at its default 0, while the copied message carries 9,
            // the source message's Id, as its ClientId.
            Assert.Equal(0, message.ClientId);
            Assert.Equal(9, ((ShipmentMessage)copy.Messages[0]).Message.ClientId);
            Assert.Null(((ShipmentMessage)copy.Messages[1]).Message);
        }

        [Fact]
        public void ClonedDangerousGoodsKeepTheIdOfTheirLine()
        {
            DangerousGoods goods = new DangerousGoods { Id = 3, ItsLine = new OrderLine { Id = 12, LineNo = 2 } };

            DangerousGoods copy = (DangerousGoods)goods.Clone();

            Assert.Equal(12, copy.ItsLine.Id);
            Assert.Equal(2, copy.ItsLine.LineNo);
            // Goods with no line clone to goods with no line.
            Assert.Null(((DangerousGoods)new DangerousGoods { Id = 4 }.Clone()).ItsLine);
        }
    }
}
