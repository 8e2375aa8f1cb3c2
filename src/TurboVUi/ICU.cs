/*
 * Defines two identifier types with value equality, plus many plain field classes whose public
 * fields are numbered with FieldOrder from the CustomSerializer library. AudioID and AttachmentID
 * override ==, !=, Equals and GetHashCode so that instances with the same field values compare
 * equal and hash alike, which lets them work as dictionary or set keys. The remaining classes hold
 * fields and have no behaviour: a probe and its response, several requests that each lead with
 * protocol id, protocol version, a destination MAC string and a login password, and a settings
 * read request, read response and write class. ImportSettingGroupAttribute tags response fields
 * with an ImportSettingGroup. The response and the write class number many same-named fields
 * differently, so neither layout can stand in for the other.
 */
using System;
using CustomSerializer;

namespace TurboVUi
{
    /// <summary>
    /// Identifies an audio stream by the triple of MAC, user id and stream id. All three take part
    /// in equality and hashing, but ToString shows only user and stream.
    /// </summary>
    [Serializable]
    public class AudioID
    {
        /// <summary>
        /// FieldOrder gives each field a fixed position number that does not depend on where the
        /// field is declared.
        /// </summary>
        [FieldOrder(0)]
        public ulong SourceMAC;
        [FieldOrder(1)]
        public ulong SourceUserId;
        [FieldOrder(2)]
        public ushort SourceStreamId;

        /// <summary>
        /// Leaves all three fields zero, so IsValid returns false until they are assigned.
        /// </summary>
        public AudioID() { }

        /// <summary>
        /// When SourceUser is null nothing is assigned, not even the stream id and MAC passed in.
        /// The result stays all-zero and IsValid reports false.
        /// </summary>
        public AudioID(User SourceUser, ushort SourceStreamId, ulong SourceMAC)
        {
            if (SourceUser != null)
            {
                // Only the user's id is kept; the User object itself is not stored.
                SourceUserId = SourceUser.id;
                this.SourceStreamId = SourceStreamId;
                this.SourceMAC = SourceMAC;
            }
        }

        public AudioID(ulong SourceUserId, ushort SourceStreamId, ulong SourceMAC)
        {
            this.SourceUserId = SourceUserId;
            this.SourceStreamId = SourceStreamId;
            this.SourceMAC = SourceMAC;
        }

        /// <summary>
        /// Any zero part makes the ID invalid; for example user 5, stream 0, MAC 10 fails because
        /// of the stream id.
        /// </summary>
        public bool IsValid()
        {
            return (SourceMAC != 0) && (SourceUserId != 0) && (SourceStreamId != 0);
        }

        /// <summary>
        /// Same comparison as ==, but it reads the argument's fields directly, so a must not be
        /// null.
        /// </summary>
        public bool IsEqualTo(AudioID a)
        {
            return (a.SourceUserId == SourceUserId) && (a.SourceStreamId == SourceStreamId) && (a.SourceMAC == SourceMAC);
        }

        public static bool operator ==(AudioID a, AudioID b)
        {
            // Casting to object compares references without calling this operator again, which
            // would otherwise recurse without end.
            if (((object)a != null) && ((object)b != null))
            {
                return (a.SourceUserId == b.SourceUserId) && (a.SourceStreamId == b.SourceStreamId) && (a.SourceMAC == b.SourceMAC);
            }
            else
            {
                // Reached when at least one side is null: two nulls give true, and exactly one
                // null gives false.
                return ((object)a != null) == ((object)b != null);
            }
        }

        public static bool operator !=(AudioID a, AudioID b)
        {
            return !(a == b);
        }

        /// <summary>
        /// The is test is false for null and for other types, so Equals(null) returns false and
        /// does not throw.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is AudioID == false)
            {
                return false;
            }

            return (this == (AudioID)obj);
        }

        /// <summary>
        /// Adds the three parts as ulong, so equal IDs always give equal hashes, as == requires.
        /// Different IDs can collide: user 5, stream 2, MAC 10 and user 7, stream 0, MAC 10 both
        /// sum to 17. Overflow wraps in the default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            return (SourceUserId + SourceStreamId + SourceMAC).GetHashCode();
        }

        public override string ToString()
        {
            // The MAC is left out, so IDs that differ only in MAC print the same text, e.g. "5_2".
            return SourceUserId.ToString() + "_" + SourceStreamId.ToString();
        }
    }

    /// <summary>
    /// Identifies an attachment by numeric id and file name; both drive equality and hashing.
    /// </summary>
    [Serializable]
    public class AttachmentID
    {
        [FieldOrder(0)]
        public uint id;
        [FieldOrder(1)]
        public string filename = "";

        /// <summary>
        /// Leaves id 0 and filename "", so isValid is false until a name is set.
        /// </summary>
        public AttachmentID() { }

        public AttachmentID(uint id, string filename)
        {
            this.id = id;
            this.filename = filename;
        }

        /// <summary>
        /// Only the file name decides validity; an id of 0 with a non-empty name counts as valid.
        /// </summary>
        public bool isValid()
        {
            return !String.IsNullOrEmpty(filename);
        }

        public static bool operator ==(AttachmentID a, AttachmentID b)
        {
            if (((object)a != null) && ((object)b != null))
            {
                // String == compares content ordinally, so names that differ only in letter case
                // are different attachments.
                return (a.id == b.id) && (a.filename == b.filename);
            }
            // Same null handling as AudioID: two nulls are equal, and exactly one null is not.
            return ((object)a != null) == ((object)b != null);
        }

        public static bool operator !=(AttachmentID a, AttachmentID b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            if (obj is AttachmentID == false)
            {
                return false;
            }

            return (this == (AttachmentID)obj);
        }

        public override int GetHashCode()
        {
            // Hashes the same "id_filename" text that ToString returns, so equal attachments hash
            // alike; id 7 with "a.png" hashes the string "7_a.png".
            return (id.ToString() + "_" + filename).GetHashCode();
        }

        public override string ToString()
        {
            return id.ToString() + "_" + filename;
        }
    }

    /// <summary>
    /// Carries only protocol id and version. The response below repeats these two fields at the
    /// same indices 0 and 1.
    /// </summary>
    public class ICUProbe
    {
        [FieldOrder(0)]
        public UInt16 CTIProtocolId;

        [FieldOrder(1)]
        public byte CTIProtocolVersion;
    }

    /// <summary>
    /// Besides protocol id and version it carries name, network info, software version, server port
    /// and radio connection type. The initializers keep the strings non-null and NetworkInfo
    /// allocated when a sender leaves them unset.
    /// </summary>
    public class ICUProbeResponse
    {
        [FieldOrder(0)]
        public UInt16 CTIProtocolId;
        [FieldOrder(1)]
        public byte CTIProtocolVersion;
        [FieldOrder(2)]
        public string Name = "";
        [FieldOrder(3)]
        public NetworkInfo NetworkInfo = new NetworkInfo();
        [FieldOrder(4)]
        public string SoftwareVersion = "";
        [FieldOrder(5)]
        public UInt16 ServerPort = 48222;
        [FieldOrder(6)]
        public RadioConnectionType RadioType;
    }

    /// <summary>
    /// The restart, Samba and file web server requests share the same four fields at the same
    /// indices and differ only in their class.
    /// </summary>
    public class ICURestartGatewayRequest
    {
        [FieldOrder(0)]
        public UInt16 CTIProtocolId;
        [FieldOrder(1)]
        public byte CTIProtocolVersion;
        /// <summary>
        /// The MAC is a string here, whereas AudioID holds a MAC as a ulong.
        /// </summary>
        [FieldOrder(2)]
        public string DestMac;
        [FieldOrder(3)]
        public string LoginPassword = "";
    }

    public class ICUStartSambaRequest
    {
        [FieldOrder(0)]
        public UInt16 CTIProtocolId;
        [FieldOrder(1)]
        public byte CTIProtocolVersion;
        [FieldOrder(2)]
        public string DestMac;
        [FieldOrder(3)]
        public string LoginPassword = "";
    }

    public class ICUStartFileWebServerRequest
    {
        [FieldOrder(0)]
        public UInt16 CTIProtocolId;
        [FieldOrder(1)]
        public byte CTIProtocolVersion;
        [FieldOrder(2)]
        public string DestMac;
        [FieldOrder(3)]
        public string LoginPassword = "";
    }

    /// <summary>
    /// Same four leading fields as the requests above, plus RefreshLicenseStatus at index 4.
    /// </summary>
    public class ICUGetSettings
    {
        [FieldOrder(0)]
        public UInt16 CTIProtocolId;
        [FieldOrder(1)]
        public byte CTIProtocolVersion;
        [FieldOrder(2)]
        public string DestMac;
        [FieldOrder(3)]
        public string LoginPassword = "";
        [FieldOrder(4)]
        public bool RefreshLicenseStatus;
    }

    /// <summary>
    /// Tags a field with an ImportSettingGroup. The group is set once in the constructor, and the
    /// private setter keeps it fixed afterwards.
    /// </summary>
    public class ImportSettingGroupAttribute : Attribute
    {
        public ImportSettingGroup SettingsGroup { get; private set; }

        public ImportSettingGroupAttribute(ImportSettingGroup group)
        {
            this.SettingsGroup = group;
        }
    }

    /// <summary>
    /// Settings snapshot with indices 0 through 110. Every reference-type field has an initializer
    /// ("" for strings, empty arrays, new objects), so a freshly built instance holds no null
    /// fields. Fields without ImportSettingGroup carry no group.
    /// </summary>
    public class ICUGetSettingsResponse
    {
        [FieldOrder(0), ImportSettingGroup(ImportSettingGroup.Ignore)]
        public UInt16 CTIProtocolId;
        [FieldOrder(1), ImportSettingGroup(ImportSettingGroup.Ignore)]
        public byte CTIProtocolVersion;
        [FieldOrder(2), ImportSettingGroup(ImportSettingGroup.General)]
        public string Name = "";
        [FieldOrder(3), ImportSettingGroup(ImportSettingGroup.General)]
        public NetworkInfo NetworkInfo = new NetworkInfo();
        [FieldOrder(4), ImportSettingGroup(ImportSettingGroup.General)]
        public string NTPServer = "";
        [FieldOrder(5), ImportSettingGroup(ImportSettingGroup.Ignore)]
        public string SoftwareVersion = "";
        [FieldOrder(6), ImportSettingGroup(ImportSettingGroup.Ignore)]
        public ushort RandomId;
        [FieldOrder(7), ImportSettingGroup(ImportSettingGroup.UserAccounts)]
        public string UserPassword = "";
        /// <summary>
        /// RadioId through TMSPort, like many later fields, have no ImportSettingGroup tag.
        /// </summary>
        [FieldOrder(8)]
        public UInt32 RadioId;
        [FieldOrder(9)]
        public byte CAINetwork;
        [FieldOrder(10)]
        public byte CAIGroupNetwork;
        [FieldOrder(11)]
        public UInt16 ARSPort;
        [FieldOrder(12)]
        public UInt16 TMSPort;
        /// <summary>
        /// Zones and NexedgeZones both belong to the ZonesChannels group.
        /// </summary>
        [FieldOrder(13), ImportSettingGroup(ImportSettingGroup.ZonesChannels)]
        public Zone[] Zones = new Zone[0];
        [FieldOrder(14)]
        public ICU_ERROR error;
        [FieldOrder(15)]
        public bool GPSEnabled;
        [FieldOrder(16)]
        public GPS_MODE GPSMode;
        [FieldOrder(17)]
        public UInt32[] GPSPollList = new UInt32[0];
        [FieldOrder(18), ImportSettingGroup(ImportSettingGroup.Ignore)]
        public DateTime time;
        [FieldOrder(19)]
        public bool Analog4WireMode;
        [FieldOrder(20)]
        public UInt16 Analog4WireTOT = 60;
        [FieldOrder(21)]
        public byte ARSRefreshRate = 1;
        [FieldOrder(22)]
        public UInt16 GPSMinPollRate = 10;
        [FieldOrder(23), ImportSettingGroup(ImportSettingGroup.General)]
        public UInt16 ServerPort = 48222;
        [FieldOrder(24), ImportSettingGroup(ImportSettingGroup.Ignore)]
        public RadioConnectionType RadioType;
        [FieldOrder(25)]
        public int OwnAnalogFleet = 100;
        [FieldOrder(26)]
        public int OwnAnalogId = 1001;
        [FieldOrder(27)]
        public int OwnDigitalId = 1;
        [FieldOrder(28)]
        public int FleetsyncResetTimer = 10;
        [FieldOrder(29)]
        public int NxdnResetTimer = 10;
        [FieldOrder(30)]
        public int DigitalOnlineStatus = 10;
        [FieldOrder(31)]
        public int DigitalOfflineStatus = 11;
        [FieldOrder(32)]
        public int AnalogOnlineStatus = 10;
        [FieldOrder(33)]
        public int AnalogOfflineStatus = 11;
        [FieldOrder(34)]
        public int DigitalHornAlertStatus = 70;
        [FieldOrder(35), ImportSettingGroup(ImportSettingGroup.ZonesChannels)]
        public GenericZone[] NexedgeZones = new GenericZone[0];
        [FieldOrder(36), ImportSettingGroup(ImportSettingGroup.Ignore)]
        public string LicenseKey = "";
        /// <summary>
        /// Accounts shares the UserAccounts group with UserPassword at index 7.
        /// </summary>
        [FieldOrder(37), ImportSettingGroup(ImportSettingGroup.UserAccounts)]
        public ICUUserAccount[] Accounts = new ICUUserAccount[0];
        [FieldOrder(38)]
        public IOActiveState TxActiveState = IOActiveState.Low;
        [FieldOrder(39)]
        public IOActiveState RxActiveState = IOActiveState.Low;
        [FieldOrder(40), ImportSettingGroup(ImportSettingGroup.Ignore)]
        public bool hasSoloLicensesParam;
        [FieldOrder(41), ImportSettingGroup(ImportSettingGroup.Ignore)]
        public int SoloLicenses;
        [FieldOrder(42)]
        public uint Reserved;
        [FieldOrder(43)]
        public uint HyteraRepeaterGpsReportDistanceMeters = 100;
        [FieldOrder(44)]
        public uint HyteraRepeaterId = 1;
        [FieldOrder(45)]
        public string HyteraRepeaterIpAddress = "";
        [FieldOrder(46)]
        public string HyteraRepeaterSecondGwIpAddress = "";
        [FieldOrder(47)]
        public RepeaterSlot HyteraRepeaterSlot = RepeaterSlot.Slot1;
        [FieldOrder(48)]
        public HyteraRepeaterSlotType HyteraRepeaterGwSlotType = HyteraRepeaterSlotType.SingleSlot;
        [FieldOrder(49)]
        public HyteraRepeaterType HyteraRepeaterType = HyteraRepeaterType.Digital;
        [FieldOrder(50)]
        public byte HyteraRepeaterCaiNetworkId = 10;
        [FieldOrder(51)]
        public uint HyteraRepeaterDefaultCallId = 10;
        [FieldOrder(52)]
        public HyteraCallType HyteraRepeaterDefaultCallType = HyteraCallType.Group;
        [FieldOrder(53)]
        public uint HyteraMobileId = 1;
        [FieldOrder(54)]
        public byte HyteraMobileCaiNetworkId = 10;
        [FieldOrder(55)]
        public byte HyteraMobileCaiGroupId = 225;
        [FieldOrder(56)]
        public RTPSettings RTPSettings = new RTPSettings();
        [FieldOrder(57), ImportSettingGroup(ImportSettingGroup.Ignore)]
        public bool CanConfigRadioAliases;
        [FieldOrder(58), ImportSettingGroup(ImportSettingGroup.RadioAliases)]
        public ICURadioAlias[] RadioAliases = new ICURadioAlias[0];
        [FieldOrder(59), ImportSettingGroup(ImportSettingGroup.Ignore)]
        public bool HasMultiSpeakOption;
        [FieldOrder(60)]
        public bool MultiSpeakEnabled;
        [FieldOrder(61)]
        public string MultiSpeakUrl = "";
        [FieldOrder(62)]
        public string MultiSpeakUserId = "";
        [FieldOrder(63)]
        public string MultiSpeakPass = "";
        [FieldOrder(64)]
        public bool BasicRxTx_TransmitInterrupt;
        /// <summary>
        /// HasRTPOption carries index 66 although it is declared before GatewaySerialNumber at 65.
        /// FieldOrder records the index, not the declaration position.
        /// </summary>
        [FieldOrder(66), ImportSettingGroup(ImportSettingGroup.Ignore)]
        public bool HasRTPOption;
        [FieldOrder(65), ImportSettingGroup(ImportSettingGroup.Ignore)]
        public string GatewaySerialNumber = "";
        [FieldOrder(67), ImportSettingGroup(ImportSettingGroup.Ignore)]
        public bool HasPermPatchFeature;
        [FieldOrder(68)]
        public string[] PermPatchConnections = new string[0];
        [FieldOrder(69)]
        public bool mobileMappingOptionAvailable;
        [FieldOrder(70)]
        public bool mobileMappingLicensed;
        [FieldOrder(71)]
        public MobileMappingMode MobileMappingMode;
        [FieldOrder(72)]
        public int ReceivePttIdWaitTimeoutMs = 500;
        [FieldOrder(73)]
        public string WUState = "";
        [FieldOrder(74)]
        public DateTime WULastInstallationSuccessDate;
        [FieldOrder(75)]
        public DateTime WULastSearchSuccessDate;
        [FieldOrder(76)]
        public bool WUServiceEnabled;
        [FieldOrder(77)]
        public int WUAvailableUpdates;
        [FieldOrder(78)]
        public bool HasVOXOption;
        [FieldOrder(79)]
        public bool EnableVOX;
        [FieldOrder(80)]
        public int VOXActicationLevel = -20;
        [FieldOrder(81)]
        public int VOXDeactivationHangtime = 1000;
        [FieldOrder(82)]
        public MultiSpeakVersion MultiSpeakVersion;
        [FieldOrder(83)]
        public bool HasMultiSpeakV4Feature;
        [FieldOrder(84)]
        public string OsLicenseStatus = "";
        [FieldOrder(85)]
        public string OsProductName = "";
        [FieldOrder(86)]
        public string OsVersion = "";
        [FieldOrder(87)]
        public string MotherboardProduct = "";
        [FieldOrder(88)]
        public string MotherboardVersion = "";
        [FieldOrder(89)]
        public string[] PermPatchStatuses = new string[0];
        [FieldOrder(90)]
        public SystemType SystemType;
        [FieldOrder(91)]
        public bool SupportsTimeoutTimerSettings;
        [FieldOrder(92)]
        public int TransmitTimeout = 180;
        [FieldOrder(93)]
        public bool CorTimeoutTimerEnabled;
        [FieldOrder(94)]
        public int CorTimeoutTimerSeconds = 60;
        [FieldOrder(95)]
        public bool PttTimeoutTimerEnabled = true;
        [FieldOrder(96)]
        public int PttTimeoutTimerSeconds = 60;
        /// <summary>
        /// The EnhancedUI group covers title, scan groups, view mode, several mobile button flags
        /// and the attachment id; the Available/Licensed flags around them are untagged.
        /// </summary>
        [FieldOrder(97), ImportSettingGroup(ImportSettingGroup.EnhancedUI)]
        public string EnhancedUITitle = "Enhanced Scan UI";
        [FieldOrder(98), ImportSettingGroup(ImportSettingGroup.EnhancedUI)]
        public EnhancedUIScanGroup[] EnhancedUIScanGroups = new EnhancedUIScanGroup[0];
        [FieldOrder(99), ImportSettingGroup(ImportSettingGroup.EnhancedUI)]
        public MobileViewMode MobileViewMode;
        [FieldOrder(100)]
        public bool EnhancedUIAvailable;
        [FieldOrder(101)]
        public bool EnhancedUILicensed;
        [FieldOrder(102)]
        public bool MobileChannelScanAvailable;
        [FieldOrder(103)]
        public bool MobileChannelScanLicensed;
        [FieldOrder(104), ImportSettingGroup(ImportSettingGroup.EnhancedUI)]
        public bool MobileShowChannelScanButton;
        [FieldOrder(105)]
        public bool PictureAttachmentsAvailable;
        [FieldOrder(106)]
        public bool PictureAttachmentsLicensed;
        [FieldOrder(107), ImportSettingGroup(ImportSettingGroup.EnhancedUI)]
        public bool MobileHidePttButton;
        [FieldOrder(108), ImportSettingGroup(ImportSettingGroup.EnhancedUI)]
        public bool MobileHideMessagesButton;
        /// <summary>
        /// Starts as an empty AttachmentID, whose isValid is false until a file name is set.
        /// </summary>
        [FieldOrder(109), ImportSettingGroup(ImportSettingGroup.EnhancedUI)]
        public AttachmentID EnhancedUIAttachmentId = new AttachmentID();
        [FieldOrder(110), ImportSettingGroup(ImportSettingGroup.EnhancedUI)]
        public bool MobileEnhancedScanChannelsClickable = false;
    }

    /// <summary>
    /// Alias entry keyed by radio id, with a type and alias text; Reserved defaults to "".
    /// </summary>
    public class ICURadioAlias
    {
        [FieldOrder(0)]
        public uint RadioId;
        [FieldOrder(1)]
        public ICURadioAliasType Type;
        [FieldOrder(2)]
        public string Alias = "";
        [FieldOrder(3)]
        public string Reserved = "";
    }

    /// <summary>
    /// Settings to write, numbered independently of the response: for example RTPSettings is 56
    /// there and 54 here. LoginPassword and DestMac sit at 2 and 3, the reverse of the request
    /// classes above. AdminPassword, WUDownloadAndInstallUpdates and RestartGateway appear only
    /// here, and the response's read-only status and Has/Available flags are absent.
    /// </summary>
    public class ICUSetSettings
    {
        [FieldOrder(0)]
        public UInt16 CTIProtocolId;
        [FieldOrder(1)]
        public byte CTIProtocolVersion;
        /// <summary>
        /// LoginPassword, DestMac, Name, AdminPassword, UserPassword and NTPServer have no
        /// initializer, so they stay null unless assigned, unlike the "" defaults in the response.
        /// </summary>
        [FieldOrder(2)]
        public string LoginPassword;
        [FieldOrder(3)]
        public string DestMac;

        [FieldOrder(4)]
        public string Name;
        [FieldOrder(5)]
        public string AdminPassword;
        [FieldOrder(6)]
        public string UserPassword;
        [FieldOrder(7)]
        public NetworkInfo NetworkInfo = new NetworkInfo();
        [FieldOrder(8)]
        public string NTPServer;
        [FieldOrder(9)]
        public UInt32 RadioId;
        [FieldOrder(10)]
        public byte CAINetwork;
        [FieldOrder(11)]
        public byte CAIGroupNetwork;
        [FieldOrder(12)]
        public UInt16 ARSPort;
        [FieldOrder(13)]
        public UInt16 TMSPort;
        [FieldOrder(14)]
        public Zone[] Zones = new Zone[0];
        [FieldOrder(15)]
        public bool GPSEnabled;
        [FieldOrder(16)]
        public GPS_MODE GPSMode;
        [FieldOrder(17)]
        public UInt32[] GPSPollList = new UInt32[0];
        [FieldOrder(18)]
        public DateTime time;
        [FieldOrder(19)]
        public bool Analog4WireMode;
        [FieldOrder(20)]
        public UInt16 Analog4WireTOT = 60;
        [FieldOrder(21)]
        public byte ARSRefreshRate = 1;
        [FieldOrder(22)]
        public UInt16 GPSMinPollRate = 10;
        [FieldOrder(23)]
        public UInt16 ServerPort = 48222;
        [FieldOrder(24)]
        public RadioConnectionType RadioType;
        [FieldOrder(25)]
        public int OwnAnalogFleet = 100;
        [FieldOrder(26)]
        public int OwnAnalogId = 1001;
        [FieldOrder(27)]
        public int OwnDigitalId = 1;
        [FieldOrder(28)]
        public int FleetsyncResetTimer = 10;
        [FieldOrder(29)]
        public int NxdnResetTimer = 10;
        [FieldOrder(30)]
        public int DigitalOnlineStatus = 10;
        [FieldOrder(31)]
        public int DigitalOfflineStatus = 11;
        [FieldOrder(32)]
        public int AnalogOnlineStatus = 10;
        [FieldOrder(33)]
        public int AnalogOfflineStatus = 11;
        [FieldOrder(34)]
        public int DigitalHornAlertStatus = 70;
        [FieldOrder(35)]
        public GenericZone[] NexedgeZones = new GenericZone[0];
        [FieldOrder(36)]
        public string LicenseKey = "";
        [FieldOrder(37)]
        public ICUUserAccount[] Accounts = new ICUUserAccount[0];
        [FieldOrder(38)]
        public IOActiveState TxActiveState = IOActiveState.Low;
        [FieldOrder(39)]
        public IOActiveState RxActiveState = IOActiveState.Low;
        [FieldOrder(40)]
        public uint Reserved;
        [FieldOrder(41)]
        public uint HyteraRepeaterGpsReportDistanceMeters = 100;
        [FieldOrder(42)]
        public uint HyteraRepeaterId = 1;
        /// <summary>
        /// HyteraRepeaterGwSlotType is 43 here but 48 in the response, and the default call type
        /// and id swap places (49/50 here, 52/51 there). Copying by index between the two classes
        /// would therefore pair the wrong fields.
        /// </summary>
        [FieldOrder(43)]
        public HyteraRepeaterSlotType HyteraRepeaterGwSlotType = HyteraRepeaterSlotType.SingleSlot;
        [FieldOrder(44)]
        public string HyteraRepeaterIpAddress = "";
        [FieldOrder(45)]
        public string HyteraRepeaterSecondGwIpAddress = "";
        [FieldOrder(46)]
        public RepeaterSlot HyteraRepeaterSlot = RepeaterSlot.Slot1;
        [FieldOrder(47)]
        public HyteraRepeaterType HyteraRepeaterType = HyteraRepeaterType.Digital;
        [FieldOrder(48)]
        public byte HyteraRepeaterCaiNetworkId = 10;
        [FieldOrder(49)]
        public HyteraCallType HyteraRepeaterDefaultCallType = HyteraCallType.Group;
        [FieldOrder(50)]
        public uint HyteraRepeaterDefaultCallId = 10;
        [FieldOrder(51)]
        public uint HyteraMobileId = 1;
        [FieldOrder(52)]
        public byte HyteraMobileCaiNetworkId = 10;
        [FieldOrder(53)]
        public byte HyteraMobileCaiGroupId = 225;
        [FieldOrder(54)]
        public RTPSettings RTPSettings = new RTPSettings();
        [FieldOrder(55)]
        public bool CanConfigRadioAliases;
        [FieldOrder(56)]
        public ICURadioAlias[] RadioAliases = new ICURadioAlias[0];
        [FieldOrder(57)]
        public bool MultiSpeakEnabled;
        [FieldOrder(58)]
        public string MultiSpeakUrl = "";
        [FieldOrder(59)]
        public string MultiSpeakUserId = "";
        [FieldOrder(60)]
        public string MultiSpeakPass = "";
        [FieldOrder(61)]
        public bool BasicRxTx_TransmitInterrupt;
        [FieldOrder(62)]
        public string[] PermPatchConnections = new string[0];
        [FieldOrder(63)]
        public MobileMappingMode MobileMappingMode;
        [FieldOrder(64)]
        public int ReceivePttIdWaitTimeoutMs = 500;
        [FieldOrder(65)]
        public bool WUDownloadAndInstallUpdates;
        /// <summary>
        /// RestartGateway and WUDownloadAndInstallUpdates have no counterpart in the response.
        /// </summary>
        [FieldOrder(66)]
        public bool RestartGateway;
        [FieldOrder(67)]
        public bool EnableVOX;
        [FieldOrder(68)]
        public int VOXActicationLevel = -20;
        [FieldOrder(69)]
        public int VOXDeactivationHangtime = 1000;
        [FieldOrder(70)]
        public MultiSpeakVersion MultiSpeakVersion;
        [FieldOrder(71)]
        public bool SupportsTimeoutTimerSettings;
        [FieldOrder(72)]
        public int TransmitTimeout = 180;
        [FieldOrder(73)]
        public bool CorTimeoutTimerEnabled;
        [FieldOrder(74)]
        public int CorTimeoutTimerSeconds = 60;
        [FieldOrder(75)]
        public bool PttTimeoutTimerEnabled = true;
        [FieldOrder(76)]
        public int PttTimeoutTimerSeconds = 60;
        [FieldOrder(77)]
        public string EnhancedUITitle = "Enhanced Scan UI";
        [FieldOrder(78)]
        public EnhancedUIScanGroup[] EnhancedUIScanGroups = new EnhancedUIScanGroup[0];
        [FieldOrder(79)]
        public MobileViewMode MobileViewMode;
        [FieldOrder(80)]
        public bool MobileShowChannelScanButton;
        [FieldOrder(81)]
        public bool MobileHideMessagesButton;
        [FieldOrder(82)]
        public bool MobileHidePttButton;
        [FieldOrder(83)]
        public AttachmentID EnhancedUIAttachmentId = new AttachmentID();
        [FieldOrder(84)]
        public bool MobileEnhancedScanChannelsClickable = false;
    }

    /// <summary>
    /// Holds whether RTP output is on and its destination list, which starts empty rather than
    /// null.
    /// </summary>
    public class RTPSettings
    {
        [FieldOrder(0)]
        public bool RTPEnabled = false;
        [FieldOrder(1)]
        public RTPDestination[] Desintations = new RTPDestination[0];
    }

    /// <summary>
    /// One RTP target: address-and-port text plus encoding, with five reserved fields that default
    /// to "" or 0.
    /// </summary>
    public class RTPDestination
    {
        [FieldOrder(0)]
        public string DestinationIPAndPort = "";
        [FieldOrder(1)]
        public RTPEncodingType EncodingType = RTPEncodingType.GSM;
        [FieldOrder(2)]
        public string Reserved1 = "";
        [FieldOrder(3)]
        public string Reserved2 = "";
        [FieldOrder(4)]
        public int Reserved3 = 0;
        [FieldOrder(5)]
        public int Reserved4 = 0;
        [FieldOrder(6)]
        public int Reserved5 = 0;

        /// <summary>
        /// Chains to the two-argument constructor with "" and GSM, the same values the field
        /// initializers already set, so a default instance ends up with those values either way.
        /// </summary>
        public RTPDestination()
            : this("", RTPEncodingType.GSM)
        {

        }

        /// <summary>
        /// Field initializers run before this body, so these arguments overwrite the defaults; a
        /// null ipAndPort is stored as null.
        /// </summary>
        public RTPDestination(string ipAndPort, RTPEncodingType encoding)
        {
            this.DestinationIPAndPort = ipAndPort;
            this.EncodingType = encoding;
        }
    }
}
