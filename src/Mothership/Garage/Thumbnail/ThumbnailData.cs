/*
 * The thumbnail a request carries: its type, its stored file name, its texture.
 */
using UnityEngine;

namespace Mothership.Garage.Thumbnail
{
	internal sealed class ThumbnailData
	{
		public ThumbnailType Type;
		public string UploadFilename;
		public Texture2D Texture;
	}
}
