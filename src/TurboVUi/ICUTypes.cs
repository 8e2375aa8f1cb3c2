/*
 * Declares the TurboVUi enums and classes used across the libraries; the two state enums are what
 * the streamers and the recorder report to their state-change handlers.
 */
namespace TurboVUi
{
    /// <summary>
    /// The example and the tests treat STREAMING as the start of a job and IDLE as its end.
    /// </summary>
    public enum FILESTREAMERSTATE { IDLE, STREAMING }

    public enum RECORDERSTATE { IDLE, RECORDING }

    /// <summary>
    /// ICUTests reads these values from ImportSettingGroupAttribute, for example ZonesChannels on
    /// the Zones field.
    /// </summary>
    public enum ImportSettingGroup { Ignore, General, UserAccounts, ZonesChannels, RadioAliases, EnhancedUI }

    public class NetworkInfo { }

    public class Zone { }

    public class GenericZone { }

    public class ICUUserAccount { }

    public class EnhancedUIScanGroup { }

    public enum RadioConnectionType { }

    public enum ICU_ERROR { }

    public enum GPS_MODE { }

    public enum IOActiveState { Low }

    public enum RepeaterSlot { Slot1 }

    public enum HyteraRepeaterSlotType { SingleSlot }

    public enum HyteraRepeaterType { Digital }

    public enum HyteraCallType { Group }

    public enum RTPEncodingType { GSM }

    public enum ICURadioAliasType { }

    public enum MobileMappingMode { }

    public enum MultiSpeakVersion { }

    public enum SystemType { }

    public enum MobileViewMode { }
}
