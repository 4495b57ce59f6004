/*
 * Round-trips transaction details through the compressed binary package. One case packs a shipment
 * the way the senders do and reads it back. A theory compresses a serialized detail in the other
 * two modes. A third case expects reading to refuse a detail holding an entity type from outside
 * the domain assembly. Each case sets the package's compression mode so that GetDetailObject can
 * undo the compression the detail was written with.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ValnoNia.Domain;
using VelroVik.Dorranix.Ca.TransactionData;
using VelroVik.Dorranix.SmartClient;
using VelroVik.Framework.Compression;
using Xunit;

namespace SmartClient.Tests
{
    public class PackageTests
    {
        [Fact]
        public void DetailPackedAsTheSendersDoReadsBackThroughTheCompression()
        {
            Shipment shipment = new Shipment { Id = 7, ClientId = 7 };
            BinaryTransactionPackage package = new BinaryTransactionPackage();
            package.Detail = PreprocessingUtils.GetZippedBinaryDetailTransaction(new List<GenericEntity> { shipment });
            package.CompressionLevel = ConfigurationBuilder.Instance.CompressionLevel;
            package.CompressionMode = ConfigurationBuilder.Instance.CompressionMode;

            BinaryTransactionPackageDetail detail = package.GetDetailObject();

            Assert.Equal(CompressionMode.GZip, package.CompressionMode);
            // 0x1f 0x8b are the two magic bytes that open a GZip stream, so the detail really is
            // GZip-compressed and not only labelled so.
            Assert.Equal(new byte[] { 0x1f, 0x8b }, package.Detail.Take(2));
            Assert.Equal(7, Assert.IsType<Shipment>(Assert.Single(detail.Transactions)).ClientId);
        }

        [Theory]
        [InlineData(CompressionMode.None)]
        [InlineData(CompressionMode.Deflate)]
        public void DetailReadsBackInTheOtherCompressionModes(CompressionMode mode)
        {
            MemoryStream serialized = new MemoryStream();
            new BinaryFormatter().Serialize(serialized, new BinaryTransactionPackageDetail { Transactions = new List<GenericEntity> { new Shipment { ClientId = 8 } } });
            BinaryTransactionPackage package = new BinaryTransactionPackage { CompressionMode = mode, CompressionLevel = CompressionLevel.Fastest };
            package.Detail = new Compressor(mode, CompressionLevel.Fastest).Compress(serialized.ToArray());

            Assert.Equal(8, ((Shipment)Assert.Single(package.GetDetailObject().Transactions)).ClientId);
        }

        /// <summary>
        /// Declared in the test assembly, so serializing it puts a type from outside the domain
        /// into the detail.
        /// </summary>
        [Serializable]
        private class EntityOfAnotherAssembly : GenericEntity
        {
        }

        [Fact]
        public void DetailHoldingATypeFromOutsideTheDomainIsRefused()
        {
            MemoryStream serialized = new MemoryStream();
            new BinaryFormatter().Serialize(serialized, new BinaryTransactionPackageDetail { Transactions = new List<GenericEntity> { new Shipment(), new EntityOfAnotherAssembly() } });
            // With mode None the serialized bytes become the detail unchanged, so the expected
            // failure comes from reading the objects back and not from decompression.
            BinaryTransactionPackage package = new BinaryTransactionPackage { CompressionMode = CompressionMode.None, Detail = serialized.ToArray() };

            Assert.Throws<SerializationException>(() => package.GetDetailObject());
        }
    }
}
