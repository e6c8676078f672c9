/*
 * Holds a static flag shared by the whole process; the private constructor prevents instances.
 */
using System.Windows.Forms;
namespace IxreVio
{
	public class GlobalClass
	{
		private GlobalClass()
		{
		}
		public static bool RunTimeModel = false;
	}
}
