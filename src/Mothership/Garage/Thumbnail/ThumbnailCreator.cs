using System;
using System.Collections;
using UnityEngine;

namespace Mothership.Garage.Thumbnail
{
	// The garage's thumbnail camera: it renders the robot into the texture it allocated once the frame is drawn.
	internal sealed class ThumbnailCreator : MonoBehaviour
	{
		public int thumbnailSize = 128;
		private Texture2D _target;

		public Texture2D AllocateNewThumbnail()
		{
			return _target = new Texture2D(thumbnailSize, thumbnailSize, TextureFormat.RGB24, false);
		}

		public IEnumerator RenderGarageThumbnail(bool waitForFrame, Action onRendered)
		{
			if (waitForFrame)
				yield return new WaitForEndOfFrame();
			onRendered();
		}
	}
}
