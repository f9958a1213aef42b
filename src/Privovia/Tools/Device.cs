/*
 * Abstract platform hooks for a device identifier, a description with an optional shorter form,
 * and tablet detection.
 */
namespace Privovia.Tools
{
    public abstract class Device
    {
        public abstract string GetDeviceID();

        public abstract string GetDeviceDescription(bool shorter = false);

        public abstract bool IsTablet();
    }
}
