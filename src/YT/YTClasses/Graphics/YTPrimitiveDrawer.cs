/*
 * Packs colour fractions into one ARGB value kept in a static field for rectangle drawing, behind
 * a lazily set-up shared instance.
 */
namespace MagicArrows.YT.YTClasses.Graphics
{
	public class YTPrimitiveDrawer
	{
		public static bool bInitialized = false;

		private YTPrimitiveDrawer()
		{
		}

		public static YTPrimitiveDrawer GetSharedInstance()
		{
			if( bInitialized == false ){
				SharedInstance.InitMembers();
				bInitialized = true;
			}
			return SharedInstance;
		}

		public static YTPrimitiveDrawer SharedInstance = new YTPrimitiveDrawer();
		
		public static void SetColor( float red_per, float green_per, float blue_per, float alpha_per )
		{
			// Each fraction from 0 to 1 is scaled to 0..255 and truncated, so 0.2 gives 51. Values
			// above 1 need more than 8 bits and spill into the next channel's bits.
			uint r = (uint)(red_per*255.0f);
			uint g = (uint)(green_per*255.0f);
			uint b = (uint)(blue_per*255.0f);
			uint a = (uint)(alpha_per*255.0f);
			
			// Alpha takes the top byte, then red, green and blue, so (1, 0, 0, 1) packs to
			// 0xFFFF0000.
			current_color = (a<<24) | (r<<16) | (g<<8) | (b);
		}

		public static void RenderRect( float pos_x, float pos_y, float size_width, float size_height )
		{
		}

		protected void InitMembers()
		{
		}

		private static uint current_color;
	}
}
