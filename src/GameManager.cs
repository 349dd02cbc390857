/*
 * Keeps the most recently awakened manager as a static instance and sends haptic pulses to the
 * tracked controllers. The static overload pulses one given controller. The instance overload
 * picks controllers from the Controllers array by side, finding right and left through the object
 * names.
 */
using System;
using UnityEngine;
using Melmeria;
using Valve.VR;

public class GameManager : MonoBehaviour
{
    private static GameManager instance;
    public bool TurnOnGameScreen = true;

    private void Awake()
    {
        // Each Awake overwrites the static field, so with several managers the last one to awaken
        // wins.
        instance = this;

    }

    public static GameManager Instance
    {
        // If no manager has awoken, each get returns a new object that is not stored, and its
        // Controllers array holds two empty slots.
        get { return instance ?? new GameManager(); }

    }

    public SteamVR_TrackedObject[] Controllers = new SteamVR_TrackedObject[2];

    /// <summary>
    /// The value is the pulse length for TriggerHapticPulse. VibrationTime_Max is the largest
    /// value a ushort can hold.
    /// </summary>
    public static void ControllerVibration(SteamVR_TrackedObject controller ,ushort value = Constants.VibrationTime_Max)
    {
        SteamVR_Controller.Input((int)controller.index).TriggerHapticPulse(value, EVRButtonId.k_EButton_Axis0);

    }

    public void ControllerVibration(ControllerSide side = ControllerSide.Both ,ushort value = Constants.VibrationTime_Max)
    {
        switch (side)
        {
            case ControllerSide.Right:
                foreach (var controller in Controllers)
                {
                    // Contains is case-sensitive, so a controller named with "Right" does not
                    // match here.
                    if (controller.gameObject.name.Contains("right"))
                    {
                        SteamVR_Controller.Input((int)controller.index).TriggerHapticPulse(value, EVRButtonId.k_EButton_Axis0);
                    }
                }
                break;
            case ControllerSide.Left:
                foreach (var controller in Controllers)
                {
                    if (controller.gameObject.name.Contains("left"))
                    {
                        SteamVR_Controller.Input((int)controller.index).TriggerHapticPulse(value, EVRButtonId.k_EButton_Axis0);
                    }
                }
                break;
            case ControllerSide.Both:
                foreach (var controller in Controllers)
                {
                    SteamVR_Controller.Input((int)controller.index).TriggerHapticPulse(value, EVRButtonId.k_EButton_Axis0);
                }
                break;
            // None pulses every controller, and pulses a second time each one whose child CatchMe
            // holds a slider; each controller needs a CatchMe child for this.
            case ControllerSide.None:
                foreach (var controller in Controllers)
                {
                    CatchMe c = controller.GetComponentInChildren<CatchMe>();
                    SteamVR_Controller.Input((int)controller.index).TriggerHapticPulse(value, EVRButtonId.k_EButton_Axis0);
                    if (c.SliderGrabed)
                    {
                        SteamVR_Controller.Input((int)controller.index).TriggerHapticPulse(value, EVRButtonId.k_EButton_Axis0);
                    }
                }
                break;
            default:
                break;
        }
    }


}
