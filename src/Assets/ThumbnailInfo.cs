/*
 * Holds a thumbnail's name together with its thumbnail type, both publicly writable.
 */
using Mothership.Garage.Thumbnail;

internal sealed class ThumbnailInfo
{
    public string thumbnailName;

    public ThumbnailType thumbnailType;
}
