namespace Privovia.Droid
{
	/// <summary>
	/// Marks the Privovia fragments, which AndroidContainer.RenderView routes into a container of
	/// the current FragmentActivity.
	/// </summary>
	public interface FragmentInterface
	{
	}
}
