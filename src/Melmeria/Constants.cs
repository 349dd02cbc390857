/*
 * Shared string constants for one object name and three tags, plus VibrationTime_Max set to the
 * ushort maximum, 65535.
 */
namespace Melmeria
{
    public struct Constants
    {
        public const string Name_CatchPoint = "CatchPoint";
        public const string Tag_Grabbable = "Grabbable";
        public const string Tag_Rotable = "Rotable";
        public const string Tag_Slidable = "Slidable";
        public const ushort VibrationTime_Max = 65535;

    }
}
