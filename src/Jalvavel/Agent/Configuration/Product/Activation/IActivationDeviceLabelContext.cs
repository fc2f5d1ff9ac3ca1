/*
 * Context given to a device label policy, which can read the current label and set a new one.
 */
namespace Jalvavel.Agent.Configuration.Product.Activation
{
    using Jalvavel.Agent.Internal;


    public interface IActivationDeviceLabelContext : IHideObjectMembers
    {
        string DeviceLabel { get; }

        void SetDeviceLabel(string deviceLabel);
    }
}
