/*
 * Abstract platform hook that reports whether the device currently has network connectivity.
 */
namespace Privovia.Tools
{
    public abstract class Connectivity
    {
        public abstract bool HasConnectivity();
    }
}
