using System.Linq;
using Google.Protobuf;
using Xunit;

namespace NorvaBex.Tests
{
    public class ProtocolTests
    {
        // The message classes must match clientMsg.proto's descriptor field by field: reflection
        // (used by the JSON formatter) goes through the descriptor, parsing does not.
        [Fact]
        public void MessageClassesMatchTheClientMsgDescriptor()
        {
            var types = ClientMsgReflection.Descriptor.MessageTypes;
            Assert.Equal(20, types.Count);
            LoadObject load = new LoadObject { ObjectId = ulong.MaxValue - 1, Type = 2, Data = ByteString.CopyFromUtf8("x") };
            LoadObject back = LoadObject.Parser.ParseFrom(load.ToByteArray());
            Assert.Equal(load, back);
            foreach (var md in types)
            {
                IMessage empty = (IMessage)System.Activator.CreateInstance(md.ClrType);
                Assert.Same(md, empty.Descriptor);
                Assert.All(md.Fields.InFieldNumberOrder(), f => f.Accessor.GetValue(empty));
            }
            Assert.Contains("\"objectId\": \"18446744073709551614\"", JsonFormatter.Default.Format(back));
        }

        // SecurityUtils' RSA helpers use a new RSACryptoService each call: the key is the game's own,
        // and text longer than one RSA block survives the round trip.
        [Fact]
        public void RsaTextRoundTripsAcrossInstances()
        {
            string text = new string('密', 100) + "token:" + string.Concat(Enumerable.Range(0, 50));
            string secret = SecurityUtils.Get().Encry_RSA(text);
            Assert.NotEqual(text, secret);
            Assert.Equal(text, SecurityUtils.Get().Decry_RSA(secret));
        }
    }
}
