// Stand-in for SteamVR's controller scripts. The devices are not here: the host moves the
// controllers and sets their triggers, and haptic pulses are recorded per device.
using System.Collections.Generic;
using UnityEngine;
using Valve.VR;

public class SteamVR_TrackedObject : MonoBehaviour
{
    public enum EIndex
    {
        Hmd,
        Device1,
        Device2
    }

    public EIndex index;
}

public class SteamVR_TrackedController : MonoBehaviour
{
    /// <summary>Set by the host, as the device's trigger.</summary>
    public bool triggerPressed;
}

public class SteamVR_Controller
{
    public class Device
    {
        public int Pulses { get; private set; }
        public ushort LastPulse { get; private set; }

        public void TriggerHapticPulse(ushort durationMicroSec = 500, EVRButtonId buttonId = EVRButtonId.k_EButton_Axis0)
        {
            Pulses++;
            LastPulse = durationMicroSec;
        }
    }

    static readonly Dictionary<int, Device> devices = new Dictionary<int, Device>();

    public static Device Input(int deviceIndex)
    {
        if (!devices.TryGetValue(deviceIndex, out Device device))
            devices[deviceIndex] = device = new Device();
        return device;
    }
}

namespace Valve.VR
{
    public enum EVRButtonId
    {
        k_EButton_Axis0 = 32
    }

    public enum EVRTrackedCameraFrameType
    {
        Distorted
    }

    public struct TrackedDevicePose_t
    {
    }
}
