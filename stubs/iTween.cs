// Stand-in for iTween, an animation plug-in: only what Button.cs names.
public class iTween
{
	/// <summary>
	/// This stub's EaseType has no values, unlike iTween's.
	/// </summary>
	public enum EaseType { }
}
