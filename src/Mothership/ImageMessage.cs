/*
 * Carries image bytes and their format as a protobuf message. Field 1 holds the bytes and field 2
 * the format, and Jpg is the default format when none is given.
 */
using System;

[ProtoBuf.ProtoContract]
internal sealed class ImageMessage
{
    byte[] imageBytes;
    ImageFormat imageType;

    [Obsolete("Used only by Protobuf")]
    public ImageMessage() { }
    public ImageMessage(byte[] imageBytes, ImageFormat imageType = ImageFormat.Jpg)
    {
        this.imageBytes = imageBytes;
        this.imageType = imageType;
    }

    [ProtoBuf.ProtoMember(1)]
    public byte[] Data
    {
        get { return imageBytes; }
        set { imageBytes = value; }
    }

    [ProtoBuf.ProtoMember(2)]
    public ImageFormat Format
    {
        get { return imageType; }
        set { imageType = value; }
    }
}
