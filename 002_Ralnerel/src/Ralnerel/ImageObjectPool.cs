using System.Collections.Generic;
using UnityEngine;

namespace Ralnerel.Util
{
	/// <summary>
	/// Images downloaded once in this run, by image id, so a popup opened again shows them without a download.
	/// </summary>
	public static class ImageObjectPool
	{
		private static Dictionary<string, Texture> images = new Dictionary<string, Texture>();

		public static Texture Get(string id)
		{
			Texture texture;
			return images.TryGetValue(id, out texture) ? texture : null;
		}

		public static void Add(string id, Texture2D texture)
		{
			images[id] = texture;
		}
	}
}
