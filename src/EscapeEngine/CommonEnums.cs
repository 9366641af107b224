namespace EscapeEngine
{
	public class CommonEnums
	{
		
	}
}
