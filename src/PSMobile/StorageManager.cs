/*
 * Declares an empty class that holds no state and no methods.
 */
using Sce.PlayStation.Core;

namespace MagicArrows.PSMobile
{
	public class StorageManager
	{
	}
}
