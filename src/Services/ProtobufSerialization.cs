using System.IO;

namespace Services
{
	// Custom Photon types that cross the wire as protocol buffers.
	internal static class ProtobufSerialization
	{
		public static byte[] Serialize(object value)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				ProtoBuf.Serializer.NonGeneric.Serialize(stream, value);
				return stream.ToArray();
			}
		}

		public static object Deserialize<T>(byte[] data)
		{
			using (MemoryStream stream = new MemoryStream(data))
				return ProtoBuf.Serializer.Deserialize<T>(stream);
		}
	}
}
