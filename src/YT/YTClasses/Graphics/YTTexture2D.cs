/*
 * Defines a 2D texture type with creation and drawing entry points plus size helpers. The working
 * code checks for powers of two and pads a size up to the next one, and the anchor constants give
 * horizontal and vertical alignment codes.
 */
using MagicArrows.YT.YTClasses.Defines;

namespace MagicArrows.YT.YTClasses.Graphics
{
	public class YTTexture2D
	{
		/// <summary>
		/// Horizontal codes stay below 256 and vertical codes are 0, 256 or 512, so one of each can
		/// be summed into a single anchor value without overlap.
		/// </summary>
		private const int	T2D_DRAW_ANC_L	= 0;
		private const int	T2D_DRAW_ANC_R	= 1;
		private const int	T2D_DRAW_ANC_HC	= 2;
		private const int	T2D_DRAW_ANC_T	= 0;
		private const int	T2D_DRAW_ANC_B	= 256;
		private const int	T2D_DRAW_ANC_VC	= 512;

		//・最大サイズ
		private const int	kMaxTextureSize	= 1024;

		public YTTexture2D()
		{
		}
		
		~YTTexture2D()
		{
		}

		//Usually, this public method to be used
		//QCAR本では、const void*になっていたけどconstつけるなら、パスにしてstring型適用します
		public void initWithData( string data,  YTTexture2DPixelFormat pixel_format, int width, int height, CGSize content_size, bool filter )
		{
		}
		
		public void initWithImage( YTTexture2DGraphicData pImage, bool filter )
		{
		}
		
		public void initWithRect( CGSize dimensions, float c_a, float c_r, float c_g, float c_b )
		{
		}
		
		public void drawAtPoint( CGPoint point )
		{
		}
		
		public void drawAtPoint( CGPoint point, CGRect clip, float rot, float scl, int anchor )
		{
		}
		
		public void drawAtPoint( CGPoint point, CGRect clip, float rot, float sclW, float sclH, int anchor )
		{
		}

		public void drawInRect( CGRect Pos, CGRect clip, float rot, float scl, int anchor )
		{
		}
		
		public void drawInRect( CGRect Pos, CGRect clip, float rot, float sclW, float sclH, int anchor )
		{
		}
		
		public void drawInRect( CGRect Pos, CGRect clip, int anchor, float rot_x, float rot_y, float rot_z )
		{
		}
		
		public bool isPowerOfTwo( int x )
		{
			// A positive power of two has exactly one bit set, so x & (x-1) clears it to 0. For
			// example, 64 passes, 96 gives 64 and fails, and 0 or any negative value fails.
			return ( x > 0 ) && ( 0==(x & (x-1)));
		}
		
		/// <summary>
		/// Takes the larger of width and height and returns it unchanged if it is already a power
		/// of two. Otherwise it returns the smallest power of two above it, so 300 by 200 gives
		/// 512.
		/// </summary>
		public int padToPowerOfTwo( int width, int height )
		{
			//lWidthとlHeightのどちらか大きい方をチェック
			int lDest = 0;
			if( width > height ){
				lDest = width;
			}else{
				lDest = height;
			}
			// Zero or negative sizes give 0.
			if( 0 >= lDest ) return 0;
			
			//どちらか大きいサイズが2の倍数であれば辞める
			int nDest = 0;
			if( isPowerOfTwo(lDest) == false ){			//２の累乗数じゃなかったら、
				// The loop starts at 4, so 3 also gives 4. A size above 1<<30 finishes the loop
				// and returns 1<<30, the last value tried.
				for( int i=2;i<31;i++ ){
					nDest = 1 << i;
					if( nDest > lDest ){
						return nDest;
					}
				}
			}else{
				nDest = lDest;
			}
			return nDest;
		}
	}
}
