/*
 * The thumbnail kinds; Garage, value zero, is the only one and is sent as 0.
 */
namespace Mothership.Garage.Thumbnail
{
	internal enum ThumbnailType
	{
		Garage
	}
}
