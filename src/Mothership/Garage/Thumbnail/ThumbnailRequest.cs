/*
 * Two Photon requests share ThumbnailData. The upload sends the file name, the JPG-encoded texture
 * and the type as parameters 1, 2 and 3. The download sends the name and type under the same keys
 * and reads the stored bytes back from parameter 2. Inject must be called before the request is
 * built, because both requests read the injected data only then.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

namespace Mothership.Garage.Thumbnail
{
	// Uploads a thumbnail as a JPG under its file name: op 87.
	internal sealed class ThumbnailRequest : PhotonRequestBase, IServiceRequest<ThumbnailData>
	{
		private ThumbnailData _thumbnail;

		public ThumbnailRequest() : base("strWebServicesError", "strUnableSaveThumbnail", 0)
		{
		}

		public void Inject(ThumbnailData thumbnail)
		{
			_thumbnail = thumbnail;
		}

		protected override byte GetOperationCode()
		{
			return 87;
		}

		protected override OperationRequest CreateOperationRequest()
		{
			// The texture is JPG-encoded each time the request is built, and the type goes as its
			// int value, 0 for Garage.
			return new OperationRequest { Parameters = new Dictionary<byte, object> { { 1, _thumbnail.UploadFilename }, { 2, _thumbnail.Texture.EncodeToJPG() }, { 3, (int)_thumbnail.Type } } };
		}
	}

	// Downloads the thumbnail stored under a file name: op 88, the JPG in parameter 2.
	internal sealed class LoadThumbnailRequest : ServiceQueryBase<byte[]>, IServiceRequest<ThumbnailData>
	{
		private ThumbnailData _thumbnail;

		public LoadThumbnailRequest() : base("strWebServicesError", "strUnableLoadThumbnail", 0)
		{
		}

		public void Inject(ThumbnailData thumbnail)
		{
			_thumbnail = thumbnail;
		}

		protected override byte GetOperationCode()
		{
			return 88;
		}

		protected override OperationRequest CreateOperationRequest()
		{
			return new OperationRequest { Parameters = new Dictionary<byte, object> { { 1, _thumbnail.UploadFilename }, { 3, (int)_thumbnail.Type } } };
		}

		protected override byte[] ParseResponse(OperationResponse response)
		{
			// The cast fails if parameter 2 does not hold a byte array.
			return (byte[])response.Parameters[2];
		}
	}
}
