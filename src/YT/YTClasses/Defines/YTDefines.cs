/*
 * Plain value structs for 2D points, sizes and rectangles, in two sets with identical float
 * layouts. Each rectangle is an origin point plus a size.
 */
namespace MagicArrows.YT.YTClasses.Defines
{
	public struct CGPoint
	{
		public float x;
		public float y;
	}
	
	public struct CGSize
	{
		public float width;
		public float height;
	}
	
	public struct CGRect
	{
		public CGPoint origin;
		public CGSize size;
	}
	
	public struct YTPoint
	{
		public float x;
		public float y;
	}
	
	public struct YTSize
	{
		public float width;
		public float height;
	}
	
	public struct YTRect
	{
		public YTPoint origin;
		public YTSize size;
	}
}
