/*
 * Declares a two-member enum; Newest is 0 and Classic is 1 by default order.
 */
namespace Funny_Pictures
{
	public enum DomainType
	{
		Newest,
		Classic
	}
}
