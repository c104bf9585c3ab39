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
    }
}
