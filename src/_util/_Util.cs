namespace _util
{
	public class _Util
	{
		/// <summary>The value at time on the line from (startTime, from) to (endTime, to).</summary>
		public static float Liner( float startTime, float endTime, float time, float from, float to )
		{
			return from + ( to - from ) * ( time - startTime ) / ( endTime - startTime );
		}
	}
}
