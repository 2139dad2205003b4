/*
 * Declares graphics data holders: a texture record, a pixel-format enumeration, and a struct
 * holding a width, a height and an integer pixel array.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core.Imaging;
using MagicArrows.YT.YTClasses.Defines;

namespace MagicArrows.YT.YTClasses.Graphics
{
	/// <summary>
	/// Links one source image and its file name to arrays of CGRect regions and Texture2D objects,
	/// plus four flags.
	/// </summary>
	public struct TextureData
	{
		public Image pImage;
		public CGRect[] pTextureRectList;
		public Texture2D[] pTextureList;
		public String pFileName;
		public bool bRetinaSize;
		public bool bReleaseLater;
		public bool bFilter;
		public bool bIsReload;
	}
	
	public enum YTTexture2DPixelFormat
	{
		/// <summary>
		/// Explicit values fix each format's numeric code, so reordering the members does not
		/// change them.
		/// </summary>
		kYTTexture2DPixelFormat_RGBA8888	= 0,
		kYTTexture2DPixelFormat_RGB565		= 1,
		kYTTexture2DPixelFormat_A8			= 2
	}
	
	public struct YTTexture2DGraphicData
	{
		int iWidth;
		int iHeight;
		int[] iData;
	}
	
}
