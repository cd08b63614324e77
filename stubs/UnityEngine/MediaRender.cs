// Stand-in for Unity's rendering side: Renderer, MeshRenderer, SpriteRenderer, Material,
// MaterialPropertyBlock, Texture, Texture2D (blank pixels, real PNG), TextMesh.
// Nothing is drawn; the art is a blank named placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public Material sharedMaterial;
		[NonSerialized] Renderer pMaterialOwner;   // the renderer whose own copy sharedMaterial is (a clone makes its own)

		// Like Unity: the first read makes this renderer's own copy of the shared material.
		public Material material
		{
			get
			{
				if (pMaterialOwner != this)
				{
					sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
					pMaterialOwner = this;
				}
				return sharedMaterial;
			}
		}

		public void SetPropertyBlock(MaterialPropertyBlock aBlock) { }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> pValues = new Dictionary<string, object>();

		public Material() { }
		public Material(Material aSource)
		{
			name = aSource.name;
			foreach (KeyValuePair<string, object> e in aSource.pValues) pValues[e.Key] = e.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public void SetColor(string aName, Color aValue) { pValues[aName] = aValue; }
		public Color GetColor(string aName) { object v; return pValues.TryGetValue(aName, out v) ? (Color)v : Color.white; }
	}

	public class MaterialPropertyBlock
	{
		public void SetTexture(string aName, Texture aValue) { }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture2D : Texture
	{
		public TextureFormat format;
		byte[] pPixels;   // RGBA, row 0 at the bottom as in Unity

		public Texture2D() : this(1, 1) { }
		public Texture2D(int aWidth, int aHeight) : this(aWidth, aHeight, TextureFormat.RGBA32, true) { }
		public Texture2D(int aWidth, int aHeight, TextureFormat aFormat, bool aMipChain)
		{
			width = aWidth;
			height = aHeight;
			format = aFormat;
			pPixels = new byte[aWidth * aHeight * 4];
		}

		// Copies the screen area into the texture; the headless screen is blank (opaque black).
		public void ReadPixels(Rect aSource, int aDestX, int aDestY, bool aRecalculateMipMaps = true)
		{
			int w = (int)aSource.width, h = (int)aSource.height;
			for (int y = Math.Max(aDestY, 0); y < Math.Min(aDestY + h, height); y++)
				for (int x = Math.Max(aDestX, 0); x < Math.Min(aDestX + w, width); x++)
				{
					int i = (y * width + x) * 4;
					pPixels[i] = 0; pPixels[i + 1] = 0; pPixels[i + 2] = 0; pPixels[i + 3] = 255;
				}
		}

		public void Apply() { }

		// A plain PNG: 8-bit RGB (RGB24) or RGBA, zlib stored blocks.
		public byte[] EncodeToPNG()
		{
			bool lAlpha = format != TextureFormat.RGB24;
			int lBpp = lAlpha ? 4 : 3;
			MemoryStream lRaw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(lRaw, CompressionLevel.NoCompression, true))
			{
				byte[] lRow = new byte[1 + width * lBpp];
				for (int r = 0; r < height; r++)
				{
					int y = height - 1 - r;
					for (int x = 0; x < width; x++)
						for (int c = 0; c < lBpp; c++)
							lRow[1 + x * lBpp + c] = pPixels[(y * width + x) * 4 + c];
					z.Write(lRow, 0, lRow.Length);
				}
			}
			MemoryStream lPng = new MemoryStream();
			lPng.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] lHeader = new byte[13];
			mPutInt(lHeader, 0, width);
			mPutInt(lHeader, 4, height);
			lHeader[8] = 8;
			lHeader[9] = (byte)(lAlpha ? 6 : 2);
			mChunk(lPng, "IHDR", lHeader);
			mChunk(lPng, "IDAT", lRaw.ToArray());
			mChunk(lPng, "IEND", new byte[0]);
			return lPng.ToArray();
		}

		static void mPutInt(byte[] aBuf, int aAt, int aValue)
		{
			aBuf[aAt] = (byte)(aValue >> 24); aBuf[aAt + 1] = (byte)(aValue >> 16);
			aBuf[aAt + 2] = (byte)(aValue >> 8); aBuf[aAt + 3] = (byte)aValue;
		}

		static void mChunk(Stream aOut, string aType, byte[] aData)
		{
			byte[] lHead = new byte[8];
			mPutInt(lHead, 0, aData.Length);
			for (int i = 0; i < 4; i++) lHead[4 + i] = (byte)aType[i];
			aOut.Write(lHead, 0, 8);
			aOut.Write(aData, 0, aData.Length);
			uint lCrc = Crc32(lHead, 4, 4, 0xFFFFFFFFu);
			lCrc = Crc32(aData, 0, aData.Length, lCrc) ^ 0xFFFFFFFFu;
			byte[] lTail = new byte[4];
			mPutInt(lTail, 0, (int)lCrc);
			aOut.Write(lTail, 0, 4);
		}

		internal static uint Crc32(byte[] aData, int aAt, int aCount, uint aCrc)
		{
			for (int i = aAt; i < aAt + aCount; i++)
			{
				aCrc ^= aData[i];
				for (int k = 0; k < 8; k++) aCrc = (aCrc & 1) != 0 ? (aCrc >> 1) ^ 0xEDB88320u : aCrc >> 1;
			}
			return aCrc;
		}
	}

	// Not a renderer in Unity: it sits beside a MeshRenderer, which draws its text.
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
