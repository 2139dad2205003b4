// Stand-in for the PlayStation Mobile SDK (Sce.PlayStation.Core.Imaging), which can't be had here.
namespace Sce.PlayStation.Core.Imaging
{
	public enum FontAlias { System }
	public enum FontStyle { Bold }

	public class Image
	{
	}

	public class Font
	{
		public Font(FontAlias alias, int size, FontStyle style) { }
	}
}
