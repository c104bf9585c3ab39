#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

/// <summary>Holder for reflection information generated from clientMsg.proto</summary>
public static class ClientMsgReflection {

  #region Descriptor
  /// <summary>File descriptor for clientMsg.proto</summary>
  public static pbr::FileDescriptor Descriptor {
    // The runtime finishes the static constructor before this getter first runs, so it returns the
    // built descriptor and not null.
    get { return descriptor; }
  }
  /// <summary>
  /// Written once, in the static constructor, and never changed afterward in this class.
  /// </summary>
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// The runtime runs this at most once per application domain, on first use of the class. If it
  /// throws, for example on malformed descriptor data, the class becomes unusable and every later
  /// access throws TypeInitializationException.
  /// </summary>
  static ClientMsgReflection() {
    // The pieces are joined before decoding because they form one base64 string, split only to
    // keep lines short. FromBase64String throws FormatException if the joined text is not valid
    // base64.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "Cg9jbGllbnRNc2cucHJvdG8i5AEKBUxvZ2luEgoKAmlkGAEgASgFEgsKA3Vp",
          "ZBgCIAEoBRINCgV0b2tlbhgDIAEoCRISCgpkZXZpY2VOYW1lGAQgASgJEhAK",
          "CGRldmljZUlkGAUgASgJEg8KB2NsaU5hbWUYBiABKAkSDgoGY2xpVmVyGAcg",
          "ASgJEg8KB21hY0FkZHIYCCABKAkSEgoKcGhvbmVCcmFuZBgJIAEoCRISCgpw",
          "aG9uZU1vZGVsGAogASgJEhUKDWNlcnRpZmljYXRpb24YCyABKAgSCwoDYWdl",
          "GAwgASgFEg8KB3Rlc3RQYXkYDSABKAgiTgoITG9naW5SZXMSDAoEY29kZRgB",
          "IAEoBRILCgN1aWQYAiABKAUSDAoEbmFtZRgDIAEoCRIMCgRoZWFkGAQgASgJ",
          "EgsKA3NleBgFIAEoBSI6CgpMb2FkT2JqZWN0EhAKCG9iamVjdElkGAEgASgE",
          "EgwKBHR5cGUYAiABKAUSDAoEZGF0YRgDIAEoDCIgCgxEZWxldGVPYmplY3QS",
          "EAoIb2JqZWN0SWQYASABKAQiKAoJQ3VzdG9tTXNnEg0KBW1zZ2lkGAEgASgF",
          "EgwKBGRhdGEYAiABKAwiOAoKUmVxdWVzdE1zZxINCgVtc2dpZBgBIAEoBRIN",
          "CgVyZXFpZBgCIAEoBRIMCgRkYXRhGAMgASgMIioKC1Jlc3BvbnNlTXNnEg0K",
          "BXJlcWlkGAEgASgFEgwKBGRhdGEYAiABKAwiPQoMUHJvcGVydHlTeW5jEhAK",
          "CG9iamVjdElkGAEgASgEEg0KBWNvdW50GAIgASgFEgwKBGRhdGEYAyABKAwi",
          "TgoPU3luY09uZVByb3BlcnR5EhAKCG9iamVjdElkGAEgASgEEgwKBG5hbWUY",
          "AiABKAkSDAoEdHlwZRgDIAEoBRINCgV2YWx1ZRgEIAEoCSI9CgtBZGRWaWV3",
          "cG9ydBIOCgZ2aWV3aWQYASABKAUSEAoIb2JqZWN0SWQYAiABKAQSDAoEZGF0",
          "YRgDIAEoDCIgCg5SZW1vdmVWaWV3cG9ydBIOCgZ2aWV3aWQYASABKAUiNwoK",
          "TG9hZFZwaXRlbRIOCgZ2aWV3aWQYASABKAUSCwoDcG9zGAIgASgFEgwKBGRh",
          "dGEYAyABKAwiKwoMUmVtb3ZlVnBpdGVtEg4KBnZpZXdpZBgBIAEoBRILCgNw",
          "b3MYAiABKAUiSQoNU3luY1ZwaXRlbVBybxIOCgZ2aWV3aWQYASABKAUSCwoD",
          "cG9zGAIgASgFEg0KBWNvdW50GAMgASgFEgwKBGRhdGEYBCABKAwiRgoJUmVj",
          "QWRkUm93EhAKCG9iamVjdElkGAEgASgEEgwKBG5hbWUYAiABKAkSCwoDcm93",
          "GAMgASgFEgwKBGRhdGEYBCABKAwiOAoJUmVjRGVsUm93EhAKCG9iamVjdElk",
          "GAEgASgEEgwKBG5hbWUYAiABKAkSCwoDcm93GAMgASgFIlMKCVJlY1NldFZh",
          "bBIQCghvYmplY3RJZBgBIAEoBBIMCgRuYW1lGAIgASgJEgsKA3JvdxgDIAEo",
          "BRILCgNjb2wYBCABKAUSDAoEZGF0YRgFIAEoDCIqCghSZWNDbGVhchIQCghv",
          "YmplY3RJZBgBIAEoBBIMCgRuYW1lGAIgASgJIicKCUFsbG9jR2F0ZRIMCgRh",
          "ZGRyGAEgASgJEgwKBHBvcnQYAiABKAUiFAoES2ljaxIMCgRjb2RlGAEgASgF",
          "QhcKFWZyYW1ld29yay5uZXQubWVzc2FnZWIGcHJvdG8z"));
    // The empty dependency array means the descriptor imports no other proto files. The outer
    // GeneratedClrTypeInfo has null for its type because the file itself is not a message. The
    // inner entries are matched to the descriptor's messages by position, so their order must
    // follow the message order in the data. Each name array must likewise list that message's
    // fields in order. For example, Login names thirteen properties, so its message must declare
    // thirteen fields. The three trailing nulls on each entry mean no oneof names, nested enums or
    // nested messages.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::Login), global::Login.Parser, new[]{ "Id", "Uid", "Token", "DeviceName", "DeviceId", "CliName", "CliVer", "MacAddr", "PhoneBrand", "PhoneModel", "Certification", "Age", "TestPay" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::LoginRes), global::LoginRes.Parser, new[]{ "Code", "Uid", "Name", "Head", "Sex" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::LoadObject), global::LoadObject.Parser, new[]{ "ObjectId", "Type", "Data" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::DeleteObject), global::DeleteObject.Parser, new[]{ "ObjectId" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::CustomMsg), global::CustomMsg.Parser, new[]{ "Msgid", "Data" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RequestMsg), global::RequestMsg.Parser, new[]{ "Msgid", "Reqid", "Data" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::ResponseMsg), global::ResponseMsg.Parser, new[]{ "Reqid", "Data" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::PropertySync), global::PropertySync.Parser, new[]{ "ObjectId", "Count", "Data" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::SyncOneProperty), global::SyncOneProperty.Parser, new[]{ "ObjectId", "Name", "Type", "Value" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::AddViewport), global::AddViewport.Parser, new[]{ "Viewid", "ObjectId", "Data" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RemoveViewport), global::RemoveViewport.Parser, new[]{ "Viewid" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::LoadVpitem), global::LoadVpitem.Parser, new[]{ "Viewid", "Pos", "Data" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RemoveVpitem), global::RemoveVpitem.Parser, new[]{ "Viewid", "Pos" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::SyncVpitemPro), global::SyncVpitemPro.Parser, new[]{ "Viewid", "Pos", "Count", "Data" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RecAddRow), global::RecAddRow.Parser, new[]{ "ObjectId", "Name", "Row", "Data" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RecDelRow), global::RecDelRow.Parser, new[]{ "ObjectId", "Name", "Row" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RecSetVal), global::RecSetVal.Parser, new[]{ "ObjectId", "Name", "Row", "Col", "Data" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RecClear), global::RecClear.Parser, new[]{ "ObjectId", "Name" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::AllocGate), global::AllocGate.Parser, new[]{ "Addr", "Port" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::Kick), global::Kick.Parser, new[]{ "Code" }, null, null, null)
        }));
  }
  #endregion

}

#endregion Designer generated code
