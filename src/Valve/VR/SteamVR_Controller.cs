using System;
using UnityEngine;

namespace Valve.VR
{ 
    /// <summary>
    /// These structs mirror OpenVR native structs for interop. Field order and types define the
    /// memory layout, so do not reorder or retype them.
    /// </summary>
    public struct AppOverrideKeys_t
    {
        public IntPtr pchKey;
        public IntPtr pchValue;
    }

    /// <summary>
    /// Each field holds a native interface pointer.
    /// </summary>
    public struct COpenVRContext
    {
        public IntPtr m_pVRSystem;
        public IntPtr m_pVRChaperone;
        public IntPtr m_pVRChaperoneSetup;
        public IntPtr m_pVRCompositor;
        public IntPtr m_pVROverlay;
        public IntPtr m_pVRResources;
        public IntPtr m_pVRRenderModels;
        public IntPtr m_pVRExtendedDisplay;
        public IntPtr m_pVRSettings;
        public IntPtr m_pVRApplications;
        public IntPtr m_pVRTrackedCamera;
        public IntPtr m_pVRScreenshots;
        public IntPtr m_pVRDriverManager;
    }

    public struct CameraVideoStreamFrameHeader_t
    {
        /// <summary>
        /// Frame size in bytes is nWidth * nHeight * nBytesPerPixel, for example 640 * 480 * 3 =
        /// 921,600.
        /// </summary>
        public EVRTrackedCameraFrameType eFrameType;

        public uint nWidth;
        public uint nHeight;
        public uint nBytesPerPixel;
        public uint nFrameSequence;

        public TrackedDevicePose_t standingTrackedDevicePose;
    }

    public struct D3D12TextureData_t
    {
        public IntPtr m_pResource;
        public IntPtr m_pCommandQueue;
        public uint m_nNodeMask;
    }

    public struct DistortionCoordinates_t
    {
        public float rfRed0;
        public float rfRed1;
        public float rfGreen0;
        public float rfGreen1;
        public float rfBlue0;
        public float rfBlue1;
    }

    public struct DriverDirectMode_FrameTiming
    {
        public uint m_nSize;
        public uint m_nNumFramePresents;     // number of times this frame was presented
        public uint m_nNumMisPresented;      // number of times this frame was presented on a vsync other than it was originally predicted to
        public uint m_nNumDroppedFrames;     // number of additional times previous frame was scanned out
        public uint m_nReprojectionFlags;
    }
    /// <summary>
    /// Enum values cross to the native runtime as plain numbers, so every explicit value must stay
    /// as it is.
    /// </summary>
    public enum EChaperoneConfigFile
    {
        Live = 1,     // The live chaperone config, used by most applications and games
        Temp = 2,     // The temporary chaperone config, used to live-preview collision bounds
    }
    public enum EChaperoneImportFlags
    {
        /// <summary>
        /// A bit flag, to be combined with bitwise OR.
        /// </summary>
        EChaperoneImport_BoundsOnly = 0x0001,
    }
    public enum ECollisionBoundsStyle
    {
        /// <summary>
        /// COLLISION_BOUNDS_STYLE_COUNT equals the number of styles before it (5) and is not itself
        /// a style.
        /// </summary>
        COLLISION_BOUNDS_STYLE_BEGINNER = 0, COLLISION_BOUNDS_STYLE_INTERMEDIATE, COLLISION_BOUNDS_STYLE_SQUARES, COLLISION_BOUNDS_STYLE_ADVANCED, COLLISION_BOUNDS_STYLE_NONE, COLLISION_BOUNDS_STYLE_COUNT
    }
    public enum EColorSpace
    {
        Auto = 0,
        Gamma = 1,
        Linear = 2,
    }
    public enum EDeviceActivityLevel
    {
        /// <summary>
        /// -1 marks an unknown level, below every real one.
        /// </summary>
        k_EDeviceActivityLevel_Unknown = -1,
        k_EDeviceActivityLevel_Idle = 0,
        k_EDeviceActivityLevel_UserInteraction = 1,
        k_EDeviceActivityLevel_UserInteraction_Timeout = 2,
        k_EDeviceActivityLevel_Standby = 3,
    }
    public enum EDualAnalogWhich
    {
        k_EDualAnalog_Left = 0,
        k_EDualAnalog_Right = 1,
    }
    public enum EGamepadTextInputLineMode
    {
        k_EGamepadTextInputLineModeSingleLine = 0,
        k_EGamepadTextInputLineModeMultipleLines = 1
    }

    public enum EGamepadTextInputMode
    {
        k_EGamepadTextInputModeNormal = 0,
        k_EGamepadTextInputModePassword = 1,
        k_EGamepadTextInputModeSubmit = 2
    }
    public enum EHiddenAreaMeshType
    {
        k_eHiddenAreaMesh_Standard = 0,
        k_eHiddenAreaMesh_Inverse = 1,
        k_eHiddenAreaMesh_LineLoop = 2,

        /// <summary>
        /// Equals the number of mesh types above; it is not a type itself.
        /// </summary>
        k_eHiddenAreaMesh_Max = 3,
    }
    public enum EOverlayDirection
    {
        Up = 0,
        Down = 1,
        Left = 2,
        Right = 3,

        /// <summary>
        /// The number of directions, not a direction.
        /// </summary>
        Count = 4,
    }
    public enum ETextureType
    {
        DirectX = 0,    // Handle has been returned from ID3D11Texture2D::GetSharedHandle
        OpenGL = 1,     // OpenGL texture handle, cast to void*
        Vulkan = 2,     // Use VRVulkanTextureData_t structure
        IOSurface = 3,

        DirectX12 = 4,  // Pointer to a D3D12TextureData_t structure
    }

    public enum ETrackedControllerRole
    {
        Invalid = 0,        // Invalid value for controller type
        LeftHand = 1, // Tracked device associated with the left hand
        RightHand = 2, // Tracked device associated with the right hand
    }
    public enum ETrackedDeviceClass
    {
        Invalid = 0,            // the ID was not valid.
        HMD = 1,                // Head-Mounted Displays
        Controller = 2,         // Tracked controllers
        GenericTracker = 3,     // Generic trackers, similar to controllers
        TrackingReference = 4,  // Camera and base stations that serve as tracking reference points
        DisplayRedirect = 5, // Accessories that aren't necessarily tracked themselves, but may redirect video output from other tracked devices
    }
}
