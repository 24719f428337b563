/*
 * Reports debug mode, which is set to false on first read.
 */
namespace Temper.ValneTix
{
	public class DebugInfo
	{
		private static bool? m_isDebug;

		public static bool IsDebug
		{
			get
			{
				if (!m_isDebug.HasValue)
				{
					m_isDebug = false;
				}
				return m_isDebug.Value;
			}
		}
	}
}
