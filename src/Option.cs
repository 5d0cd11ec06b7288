/// <summary>
/// Holds three boolean settings, named sound, bgm and vibe, each independently toggled.
/// </summary>
public class Option 
{
	public bool sound;
	public bool bgm;
	public bool vibe;
}
