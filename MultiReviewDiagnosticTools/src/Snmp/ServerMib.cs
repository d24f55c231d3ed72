using System;

namespace MultiReviewDiagnosticTools.Snmp
{
    /// <summary>
    /// Status identifier strings for the server. Constants ending in "." are column prefixes, and
    /// the row index must be appended before a query; constants ending in ".0" are scalar instances
    /// that can be queried as they are.
    /// </summary>
    class ServerMib
    {
             // Root Etlement
            public static string S_OIDRootElementSrvMib = "1.3.6.1.4.1.5353.3.2.1.";

            //---- File : lsm-srv.my <SERVER ENTERPRISE MIB DEFINITIONS>
	        //---- Version : 5, 16-apr-2015 16:43:45
            //-- Object definitions ----

	        public static string S_OIDSrvHardware = S_OIDRootElementSrvMib + "1.";
	        /// <summary>
	        /// The identifiers are built by chaining prefixes, so changing a prefix moves every
	        /// identifier derived from it; for example, this one resolves to
	        /// 1.3.6.1.4.1.5353.3.2.1.1.2.0.
	        /// </summary>
	        public static string S_OIDHardRedundantPsu = S_OIDSrvHardware + "2.0";		//R0 RedundantPsu, INTEGER{INVALID_PSU(-1), FAILED_PSU(0), OPERATING_PSU(1)}, 

            public static string S_OIDSrvConnections = S_OIDRootElementSrvMib + "2.";
	        /// <summary>
	        /// This prefix is S_OIDSrvConnections + "1.1.", so an interface row n is read at
	        /// 1.3.6.1.4.1.5353.3.2.1.2.1.1.2.n.
	        /// </summary>
	        public static string S_OIDConIpAddress = S_OIDSrvConnections + "1.1.2.";		//R3 Ip Address, OCTET STRING, 
            public static string S_OIDConIpMask = S_OIDSrvConnections + "1.1.3.";		//R4 Ip Mask, OCTET STRING, 
            public static string S_OIDConDefGateway = S_OIDSrvConnections + "1.1.4.";		//R5 Default Gateway, OCTET STRING, 
	        public static string S_OIDConEthOperStatus = S_OIDSrvConnections + "1.1.5.";		//R6 Eth Oper Status, INTEGER{down(0), up(1), lowerLayerDown(2)}, 
	        public static string S_OIDConEthPhysIfType = S_OIDSrvConnections + "1.1.6.";		//R7 Eth Physical Interface Type, TYPE INTEGER{UNKNOWN_INTERFACE(0), COPPER(1), FIBER(2)}, 
	        public static string S_OIDConIfPhysAddress = S_OIDSrvConnections + "1.1.7.";		//R8 Physical Address (MAC), OCTET STRING, 
	        public static string S_OIDConIfPhysRedundancy = S_OIDSrvConnections + "1.1.8.";		//R9 Physical Redundancy, INTEGER{primary(1), secondary(2)}, 
	        public static string S_OIDConIfIdentifier = S_OIDSrvConnections + "1.1.9.";		//10 IPv6 Interface Identifier, OCTET STRING, 
	        public static string S_OIDConIfIpMode = S_OIDSrvConnections + "1.1.10.";		//11 IP configuration mode, INTEGER{Manual(0),Automatic(1)}, 
	        /// <summary>
	        /// Controller rows use sub-table 2.1 under connections, and their index sequence is
	        /// separate from the interface table above.
	        /// </summary>
	        public static string S_OIDConType = S_OIDSrvConnections + "2.1.2.";		//12 Controller/Driver Type, INTEGER{Ddm(1), Dam(2), Gencam(3), Hdm(4), Stg(5), Sih(6), Pbid(7), Osi(8), Sgc(9), Itgp(10), Bsm(11), SenxMac(12), PbidATM(13)}, 
	        public static string S_OIDConCtrNumber = S_OIDSrvConnections + "2.1.3.";		//13 Controller/Driver Capacity, (string), 
	        public static string S_OIDConController = S_OIDSrvConnections + "2.1.4.";		//14 Controller, OCTET STRING, 
	        public static string S_OIDConState = S_OIDSrvConnections + "2.1.5.";		//15 Controller/Driver State, INTEGER{Available(1), Reserved(2), Busy(3)}, 
	        /// <summary>
	        /// Signal rows use sub-table 3.1, and they are indexed by signal rather than by
	        /// controller.
	        /// </summary>
	        public static string S_OIDSignalAlias = S_OIDSrvConnections + "3.1.2.";		//16 Signal Alias, (string), 
	        public static string S_OIDSignalType = S_OIDSrvConnections + "3.1.3.";		//17 Signal Type, INTEGER   {SDI(0), AES_1(1),AES_2(2),AES_1_2(3),AES_3(4),AES_4(5),AES_3_4(6),AES_1_2_3_4(7),ANALOG(8),SDI_1_2(9),SDI_1_2_OUT_OF_SERVICE(10),SDI_1_OUT_OF_SERVICE(11),SDI_2_OUT_OF_SERVICE(12),AES_1_2_3_4_BYPASS(13),SDI_2_OUT_OF_SERVICE_ROUTABLE(14), SDI_1_2_OUT_OF_SERVICE_ROUTABLE(15), SDI_1_OUT_OF_SERVICE_ROUTABLE(16), AES_1_2_3_4_OUT_OF_SERVICE(17)}, 
	        public static string S_OIDSignalState = S_OIDSrvConnections + "3.1.4.";		//18 Signal State, INTEGER{Available(1), Reserved(2), Busy(3)}, 

            public static string S_OIDSrvAudioVideo = S_OIDRootElementSrvMib + "3.";
	        /// <summary>
	        /// This is the same identifier as the "Nb In Channel" default in CategoriesManager,
	        /// 1.3.6.1.4.1.5353.3.2.1.3.1.0.
	        /// </summary>
	        public static string S_OIDAvNbInChannel = S_OIDSrvAudioVideo + "1.0";		//19 Channel In Number, INTEGER (0..2147483647), 
	        /// <summary>
	        /// This matches the "Nb Out Channel" default query, which ends in 3.2.0.
	        /// </summary>
	        public static string S_OIDAvNbOutChannel = S_OIDSrvAudioVideo + "2.0";		//20 Channel Out Number, INTEGER (0..2147483647), 
	        public static string S_OIDAvNbAudioChannel = S_OIDSrvAudioVideo + "3.0";		//21 Audio Out Channel Number, INTEGER (0..2147483647), 

	        //---- Channel Description and Configuration 
            public static string S_OIDAvChnDescr = S_OIDSrvAudioVideo + "4.1.2.";		//22 Channel Description, OCTET STRING, 
            /// <summary>
            /// Channel rows use table 4.1 under audio/video, and every column from here down to the
            /// twin-recording column takes the channel index as a suffix.
            /// </summary>
            public static string S_OIDAvChnCfg = S_OIDSrvAudioVideo + "4.1.3.";		//23 Channel Configuration, INTEGER{ChannelNotConfigured(1),Clip(2),Timeline(3),Server(4),Automatic(5),Output(6),Input(7),Network(8)}, 
            public static string S_OIDChnIntraVideoCodec = S_OIDSrvAudioVideo + "4.1.4.";		//24 Intra Video Codec Type, INTEGER{IntraSdi(1),Imx30(2),Imx40(3),Imx50(4),ImxN(5),Mpeg2Ex(6),Lossless(7),H264_TIIP2P(8),L264_TIIP2PTSM(9),SDIEMB(10),Avc_H264_iFrame_QSV(11),Avc_H264LongGOP_QSV(12),Avc_H264LongGOP_OldQSV(13),Dv100 (14),Dv25(15),Dv50(16),H264_RealBase(17),H265_RealBase(20),Avc_H264_iFrame_Nvenc(21),Avc_H264_iFrame_LowLatency_Nvenc(22),Xavc_Intra_Class100_1080_Nvenc(23),Avc_H264LongGOP_Nvenc(24),Avc_H264LongGOP_LowLatency_Nvenc(25),Avc_H265LongGOP_Nvenc(26),Avc_H265LongGOP_LowLatency_Nvenc(27),Avc_H264_iFrame_HighRes_Nvenc(28),Avc_H264_iFrame_HighRes_LowLatency_Nvenc(29),Avc_H265LongGOP_HighRes_Nvenc(30),Avc_H265LongGOP_HighRes_LowLatency_Nvenc(31)}, 
	        public static string S_OIDChnVideoEncodBitDepth = S_OIDSrvAudioVideo + "4.1.5.";		//25 Intra bit depth, INTEGER{BitDepth8(1),BitDepth10(2)}, 
	        public static string S_OIDChnIntraVideoBitRate = S_OIDSrvAudioVideo + "4.1.6.";		//26 Intra Video bitrate, INTEGER{VBR(1),V45MB(2),V50MB(3),V102MB(4),V120MB(5),V123MB(6),V147MB(7),V180MB(8),V184MB(9),V220MB(10),V300MB(11),V400MB(12)}, 
	        public static string S_OIDChnVideoStandard = S_OIDSrvAudioVideo + "4.1.7.";		//27 Video Standard, INTEGER{SD576I(4),HD1080I(6),HD720P(7),HD1080P(8),HD720PHDV(9),HDV1080I(10),SD_Auto(18),SD523I(19),SD583I(20),HD1080I_25(22),HD1080I_299(23),HD1080I_5994(24),HD1080PSF_2398(25),HD1080PSF_2997(26),HD720P_2398(27),HD720P_50(28),HD720P_5994(29),HD1080P_2398(30),HD1080P_2997(31),HD1080P_50(32),HD1080P_5994(33),UHD_3840x2160_2398(34),UHD_3840x2160_2997(35),UHD_3840x2160_25(36),UHD_3840x2160_50(37),UHD_3840x2160_5994(38),UHD_4Kx2160_2398(39),UHD_4Kx2160_2997(40),UHD_4Kx2160_25(41),UHD_4Kx2160_50(42),UHD_4Kx2160_5994(43),HD_Auto(44),UHD_Auto(45),UHD_3840x2160_24_Global(46),UHD_3840x2160_25_Global(47),UHD_3840x2160_2997_Global(48),UHD_3840x2160_3000_Global(49),UHD_3840x2160_50_Global(50),UHD_3840x2160_5994_Global(51),UHD_3840x2160_60_Global(52)}, 
	        public static string S_OIDChnInterlaced = S_OIDSrvAudioVideo + "4.1.8.";		//28 Interlaced or progressive, INTEGER{Interlaced(1),Progressive(2),SegmentedFrame(3)}, 
	        public static string S_OIDChnVideoSystem = S_OIDSrvAudioVideo + "4.1.9.";		//29 Video System, INTEGER{NTSC(1),PAL(2),HDNTSC(3),HDPAL(4),BT709(5),BT2020(10),BT2100HLG(11),BT2100PQ(12)}, 
	        public static string S_OIDChnRecTimeToDiskFull = S_OIDSrvAudioVideo + "4.1.10.";		//30 RecTimeToDiskFull, (string), 
	        public static string S_OIDChnLtcTimeCode = S_OIDSrvAudioVideo + "4.1.11.";		//31 LTC TimeCode, OCTET STRING, 
	        public static string S_OIDChnUserTimeCode = S_OIDSrvAudioVideo + "4.1.12.";		//32 User TimeCode, OCTET STRING, 
	        public static string S_OIDChnState = S_OIDSrvAudioVideo + "4.1.13.";		//33 Channel State, INTEGER{ChannelAvailable(5),ChannelReserved(6),ChannelBusy(7),ChannelError(8)}, 
	        public static string S_OIDChnPrimaryCtrl = S_OIDSrvAudioVideo + "4.1.14.";		//34 Primary Controller Instance, OCTET STRING, 
	        public static string S_OIDChnSecondaryCtrl = S_OIDSrvAudioVideo + "4.1.15.";		//35 Secondary Controller Instance, OCTET STRING, 
	        public static string S_OIDChnCtrlMode = S_OIDSrvAudioVideo + "4.1.16.";		//36 Primary/Secondary Controller Mode, INTEGER{PrimaryChainFailed(1),PrimaryChainOk(2),SecondaryChainFailed(3),SecondaryChainOk(4)}, 
	        public static string S_OIDChnOsdCtrl = S_OIDSrvAudioVideo + "4.1.17.";		//37 OSD State, INTEGER{PrimaryEnabled(1),Disabled(2),SecondaryEnabled(3)}, 
	        public static string S_OIDChnRecShare = S_OIDSrvAudioVideo + "4.1.18.";		//38 RecShare Fields, INTEGER (0..65535), 
	        /// <summary>
	        /// Column number 19 is skipped here: the long GOP codec is at 20 and its bitrate at 21.
	        /// </summary>
	        public static string S_OIDChnLongGopVideoCodec = S_OIDSrvAudioVideo + "4.1.20.";		//39 Long GOP Video Codec Type, INTEGER{LongGopNone(0),L264(1),Mpeg2Ex(7),L264Tiip2pTsm(9),IFrameQsvAvc(11),LongGopQsvAvc(12),OldLongGopQsvAvc(13),H264RealBase(17),H265RealBase(20),IFrameNvencAvc(21),LowLatencyIFrameNvencAvc(22),Xavc_Intra_Class100_1080_Nvenc(23),LongGopNvencAvc(24),LowLatencyLongGopNvencAvc(25),LongGopNvencHevc(26),LowLatencyLongGopNvencHevc(27),HighResIFrameNvencAvc(28),HighResLowLatencyIFrameNvencAvc(29),HighResLongGopNvencHevc(30),HighResLowLatencyLongGopNvencHevc(31)}, 
	        public static string S_OIDChnLongGopVideoBitRate = S_OIDSrvAudioVideo + "4.1.21.";		//40 Long GOP Video bitrate, INTEGER, 
	        /// <summary>
	        /// Columns 22, 25 and 26 are absent, so the low-resolution columns sit at 23 and 24 and
	        /// the channel type at 27.
	        /// </summary>
	        public static string S_OIDChnLowResVideoCodec = S_OIDSrvAudioVideo + "4.1.23.";		//41 Low resolution video Codec Type, INTEGER{LowResNone(0),MpegEH264(1),IFrameQsvAvc(11),LongGopQsvAvc(12),OldLongGopQsvAvc(13),H264RealBase(17),H265RealBase(20),IFrameNvencAvc(21),LowLatencyIFrameNvencAvc(22),Xavc_Intra_Class100_1080_Nvenc(23),LongGopNvencAvc(24),LowLatencyLongGopNvencAvc(25),LongGopNvencHevc(26),LowLatencyLongGopNvencHevc(27),HighResIFrameNvencAvc(28),HighResLowLatencyIFrameNvencAvc(29),HighResLongGopNvencHevc(30),HighResLowLatencyLongGopNvencHevc(31)}, 
	        public static string S_OIDChnLowResVideoBitRate = S_OIDSrvAudioVideo + "4.1.24.";		//42 Low resolution video bitrate, INTEGER{LowResRate25(4),LowResRate34(5),LowResRate50(6),LowResRate75(7),LowResRate100(8),LowResRate150(9)}, 
	        public static string S_OIDChnType = S_OIDSrvAudioVideo + "4.1.27.";		//43 Channel type, INTEGER{Sdi(0),Analog(1),Aes(2)}, 
	        public static string S_OIDChnWiringType = S_OIDSrvAudioVideo + "4.1.28.";		//44 Channel wiring, INTEGER, 
	        public static string S_OIDChn3DUsage = S_OIDSrvAudioVideo + "4.1.29.";		//45 3D usage for input channel, INTEGER{Normal(0),LeftEye(1),RightEye(2)}, 
	        public static string S_OIDChnSlsmType = S_OIDSrvAudioVideo + "4.1.30.";		//46 Channel type in LSM configuration, INTEGER{Ici(0),Pc(1),Virtual(2),SuperPlayer(3),Player(4)}, 
	        public static string S_OIDChnTwinRecUsage = S_OIDSrvAudioVideo + "4.1.31.";		//47 Twin channel recording usage, INTEGER{None(0),Slave(1),Master(2)}, 

	        //---- Storage Device 
	        //---- File : lsm-xmshd.my <STORAGE ENTERPRISE MIB DEFINITIONS>
	        //---- File : file : lsm-xmshd.mv 
	        //---- Version 12 Sun May 10 17:17:50 2015 Git SHA-1: 164eb286005e50016da31406597e063e2b83718a Built 130 days from previous version
            public static string S_OIDSrvStorage = S_OIDRootElementSrvMib + "4.";
	        /// <summary>
	        /// Storage scalars use subidentifiers 1, 2, 4, 5, 7, 8, 9 and 10; 3 and 6 are not
	        /// defined here.
	        /// </summary>
	        public static string S_OIDStrNominalcap = S_OIDSrvStorage + "1.0";		//48 Storage Nominal Capacity, INTEGER, 
	        public static string S_OIDStrRemaincap = S_OIDSrvStorage + "2.0";		//49 Storage Remaining Capacity, INTEGER, 
	        public static string S_OIDStrCapStatus = S_OIDSrvStorage + "4.0";		//50 Storage Capacity Status, INTEGER{Ok(1),Warning(2),Alarm(3)}, 
	        public static string S_OIDStrType = S_OIDSrvStorage + "5.0";		//51 Storage type, INTEGER{Mariner(0),RedPill(1),CommonStorage(2)}, 
	        public static string S_OIDStrNbEnclosure = S_OIDSrvStorage + "7.0";		//52 Storage number of enclosures, INTEGER, 
	        public static string S_OIDStrNbRaid = S_OIDSrvStorage + "8.0";		//53 Storage number of Raids, INTEGER, 
	        public static string S_OIDStrRaidType = S_OIDSrvStorage + "9.0";		//54 Raid type of stripe, INTEGER{None(0),Raid0(1),Raid1(2),Raid5(3),Raid10(4),Raid50(5),Raid6(6)}, 
	        public static string S_OIDStrNbDisk = S_OIDSrvStorage + "10.0";		//55 Storage number of disks, INTEGER, 
	        /// <summary>
	        /// The enclosure, RAID and disk tables below are nested under storage at 11, 12 and 13,
	        /// and each of their columns expects a row index.
	        /// </summary>
	        public static string S_OIDSrvStorageEncl = S_OIDSrvStorage + "11.";

	        // enclosure 1
	        public static string S_OIDStrEncType = S_OIDSrvStorageEncl + "1.2.";		//56 Enclosure Type, INTEGER{NoEnclosure(0),Internal(1),External(2),SpaceCoast(3),Jbod(4) 52,I30(5),S42(6),E5760(7)}, 
	        /// <summary>
	        /// Enclosure columns jump from 1.2 to 1.5, so 1.3 and 1.4 have no constant.
	        /// </summary>
	        public static string S_OIDStrEncRedundantPsu = S_OIDSrvStorageEncl + "1.5.";		//57 Redundant Power Supplies, INTEGER{Absent(0),Failed(1),Operational(2)}, 
	        public static string S_OIDStrEncFans = S_OIDSrvStorageEncl + "1.6.";		//58 Cooling Fans, INTEGER{Absent(0),Failed(1),Operational(2)}, 
	        public static string S_OIDStrEncThermal = S_OIDSrvStorageEncl + "1.7.";		//59 Thermal condition status, INTEGER{Absent(0),Failed(1),Operational(2)}, 

	        public static string S_OIDSrvStorageRaid = S_OIDSrvStorage + "12.";

	        // Raid 1.0
	        public static string S_OIDStrRaidIndex = S_OIDSrvStorageRaid + "1.1.";		//61 Raid index, INTEGER, 
	        /// <summary>
	        /// RAID rows are numbered by the index column, and the disk table refers to that number
	        /// through the disk RAID index column.
	        /// </summary>
	        public static string S_OIDStrRaidStatus = S_OIDSrvStorageRaid + "1.2.";		//62 Raid state, INTEGER{Available(1),RebuildInProgress(2),Failed(3)}, 
	        public static string S_OIDStrRaidRebuildProgress = S_OIDSrvStorageRaid + "1.3.";		//63 Rebuild progress % , INTEGER, 
	        public static string S_OIDStrRaidReadRetry = S_OIDSrvStorageRaid + "1.4.";		//64 Read retry counter, INTEGER, 
	        public static string S_OIDStrRaidReadFailed = S_OIDSrvStorageRaid + "1.5.";		//65 Read failed counter, INTEGER, 
	        public static string S_OIDStrRaidWriteRetry = S_OIDSrvStorageRaid + "1.6.";		//66 Write retry counter, INTEGER, 
	        public static string S_OIDStrRaidWriteFailed = S_OIDSrvStorageRaid + "1.7.";		//67 Write failed counter, INTEGER, 

	        public static string S_OIDSrvStorageDisk = S_OIDSrvStorage + "13.";


	        // disk
	        public static string S_OIDStrDskEnclIndex = S_OIDSrvStorageDisk + "1.2.";		//69 Disk Enclosure Index, INTEGER, 
	        /// <summary>
	        /// The disk columns use entry 1 of table 13 and start at column 2, so a disk row n has
	        /// its state at ...4.13.1.10.n.
	        /// </summary>
	        public static string S_OIDStrDskEnclLabel = S_OIDSrvStorageDisk + "1.3.";		//70 Disk Enclosure Label, OCTET STRING, 
	        public static string S_OIDStrDskRaidIndex = S_OIDSrvStorageDisk + "1.4.";		//71 Disk Raid Index, INTEGER, 
	        public static string S_OIDStrDskModel = S_OIDSrvStorageDisk + "1.5.";		//72 Disk Model, (string), 
	        public static string S_OIDStrDskSN = S_OIDSrvStorageDisk + "1.6.";		//73 Disk Serial Number, OCTET STRING, 
	        public static string S_OIDStrDskRevLevel = S_OIDSrvStorageDisk + "1.7.";		//74 Disk Revision Level, OCTET STRING, 
	        public static string S_OIDStrDskCapacity = S_OIDSrvStorageDisk + "1.8.";		//75 Disk Nominal Capacity, INTEGER, 
	        public static string S_OIDStrDskTemperature = S_OIDSrvStorageDisk + "1.9.";		//76 Disk Temperature, INTEGER, 
	        public static string S_OIDStrDskState = S_OIDSrvStorageDisk + "1.10.";		//77 Disk State, INTEGER{OK(1),Error(2),Complete(3),Missing(4),Smart-Failure-Predicted(5)}, 
	        public static string S_OIDStrDskSectorSize = S_OIDSrvStorageDisk + "1.11.";		//78 Disk Sector Size, INTEGER, 

	        /// <summary>
	        /// Storage scalars resume after the tables, at 14 through 17 directly under storage,
	        /// and they need no row index.
	        /// </summary>
	        public static string S_OIDStrLoopRec = S_OIDSrvStorage + "14.0";		//79 Storage Loop Recording state, INTEGER{Disabled(1),Enabled(2)}, 
	        public static string S_OIDStrRecMode = S_OIDSrvStorage + "15.0";		//80 Storage Recording State, INTEGER{Stopped(1),Recording(2)}, 
	        public static string S_OIDStrFieldCounter = S_OIDSrvStorage + "16.0";		//81 Storage Field Counter (f.e. HH:MM:SS:FF), OCTET STRING, 
	        public static string S_OIDStrFieldCounterStatus = S_OIDSrvStorage + "17.0";		//82 Storage Field Counter Progress (f.e. Recording, Stopped), OCTET STRING, 

	        // ---- Specific for the S2800 MSM678 Review U-Standalone
	        public static string S_OIDSrvSystem = S_OIDRootElementSrvMib + "5.";
	        /// <summary>
	        /// The system group has no column 1 or 3 here, so free space is at 2.0 and the capacity
	        /// status at 4.0.
	        /// </summary>
	        public static string S_OIDOsRemaincap = S_OIDSrvSystem + "2.0";		//83 Free space of XsrvDir on the Operating System (OS) System Disk, INTEGER, 
	        public static string S_OIDOsCapStatus = S_OIDSrvSystem + "4.0";		//84 OS System Disk Capacity Status, INTEGER{Ok(1),Warning(2),Alarm(3)}, 
	        public static string S_OIDOsRamCap = S_OIDSrvSystem + "5.0";		//85 Free RAM memory, INTEGER, 



            //---- Root element 
            public static string S_OIDRootElementXsrvMib = "1.3.6.1.4.1.5353.3.2.2.";

            //---- File : xsrv.my <XSERVER ENTERPRISE MIB DEFINITIONS>
	        //---- Version : 7, 23Apr2015
            //---- Object definitions ----

            //---- Auxiliary state 
            public static string S_OIDXSrvAuxState = S_OIDRootElementXsrvMib + "1.";
	        /// <summary>
	        /// The second root is a separate subtree from the server root, and this one is
	        /// 1.3.6.1.4.1.5353.3.2.2.1.4.0.
	        /// </summary>
	        public static string S_OIDXSrvAsFacilityName = S_OIDXSrvAuxState + "4.0";		//86 Facility Name, OCTET STRING, 

	        //---- XServer Configuration 
            public static string S_OIDXSrvCfg = S_OIDRootElementXsrvMib + "2.";
	        /// <summary>
	        /// This group has no column 4, so clip copy mode is at 5.0.
	        /// </summary>
	        public static string S_OIDCfgMode = S_OIDXSrvCfg + "1.0";		//87 Testmode Mode, INTEGER{MasterMode(1),LsmMode(2),SlaveMode(3),TestMode(4)}, 
	        public static string S_OIDCfgTimeSyncCfg = S_OIDXSrvCfg + "2.0";		//88 Timing Master or Slave, INTEGER{Slave(1),Master(2)}, 
	        public static string S_OIDCfgTimeSyncPeriod = S_OIDXSrvCfg + "3.0";		//89 System time synchronization period, INTEGER, 
	        public static string S_OIDCfgClipDefCopyMode = S_OIDXSrvCfg + "5.0";		//90 Default clip copy mode, INTEGER{ClipCopyNone(1),ClipCopyAuto(2),ClipCopyManual(3),ClipCopyClipName(4)}, 
	        public static string S_OIDCfgDualLsmMode = S_OIDXSrvCfg + "6.0";		//91 Dual LSM Mode, INTEGER{No-Dual-X2(1),Dual-Server-X2(2),Dual-MOSIP-X2(3)Reserved(4)}, 

	        //---- Network and Systems 
            public static string S_OIDXSrvXNet = S_OIDRootElementXsrvMib + "3.";
	        public static string S_OIDXNeNumber = S_OIDXSrvXNet + "1.0";		//92 Xmedia Number, INTEGER, 
	        /// <summary>
	        /// This matches the "Net name" default query, 1.3.6.1.4.1.5353.3.2.2.3.2.0.
	        /// </summary>
	        public static string S_OIDXNetName = S_OIDXSrvXNet + "2.0";		//93 Net Name, OCTET STRING, 
	        public static string S_OIDXNetSpeed = S_OIDXSrvXNet + "3.0";		//94 Net Speed, INTEGER{Local(0),Lan(1),I_Lan(2),Gb_Lan(3),I_Gb_Lan(4)}, 
	        public static string S_OIDXNetTypeCfg = S_OIDXSrvXNet + "4.0";		//95 Net type configured, INTEGER{Ftpn(0),Aption(1)}, 
	        public static string S_OIDXNetTypeOp = S_OIDXSrvXNet + "5.0";		//96 Net type authorized, INTEGER{None(0),Ftpn(1),Aption(2),Both(3)}, 
	        public static string S_OIDXNetClipEdit = S_OIDXSrvXNet + "6.0";		//97 Edit local and net clips ?, INTEGER{Yes(1),No(2)}, 
	        public static string S_OIDXNetNbLocalClip = S_OIDXSrvXNet + "7.0";		//98 Net Number Local Clips, INTEGER, 
	        /// <summary>
	        /// This group has no 8.0, so the local clip state is 9.0 and the net clip count follows
	        /// at 10.0.
	        /// </summary>
	        public static string S_OIDXNetNbLocalClipState = S_OIDXSrvXNet + "9.0";		//99 Net Number Local Clip State, INTEGER{LocalDbStop(0),LocalDbStart(1)}, 
	        public static string S_OIDXNetNbNetClip = S_OIDXSrvXNet + "10.0";		//100 Net Number Net Clips, INTEGER, 
	        public static string S_OIDXNetDbState = S_OIDXSrvXNet + "11.0";		//101 Net database State, INTEGER{Up(1),Down(2)}, 
	        public static string S_OIDXNetConState = S_OIDXSrvXNet + "12.0";		//102 Net connections State, INTEGER{Up(1),Down(2)}, 
	        public static string S_OIDXNetTrafficState = S_OIDXSrvXNet + "13.0";		//103 Net traffic created (closed connections), INTEGER (0..2147483647), 

	        //---- Network and Systems - Gigabit Ethernet
            public static string S_OIDXSrvGigE = S_OIDRootElementXsrvMib + "4.";
	        public static string S_OIDGigEOpenConn = S_OIDXSrvGigE + "1.0";		//104 Gigabit Ethernet, Number of open connections, INTEGER, 
	        public static string S_OIDGigEMaxConn = S_OIDXSrvGigE + "2.0";		//105 Gigabit Ethernet, Maximum number of open connections since start of XServer, INTEGER, 


	        //---- Version 

            public static string S_OIDRootXServerExprMib = "1.3.6.1.4.1.5353.6.1.";
	        /// <summary>
	        /// This is a third root, outside 5353.3; the marks "R" in these comments follow the
	        /// same prefix as the connection entries.
	        /// </summary>
	        public static string S_OIDExprRemoveVersion = S_OIDRootXServerExprMib + "2.4.0";		//R106 Remove An Installed Version, INTEGER{Abort(0),Start(5)}, 
	        /// <summary>
	        /// This is a column prefix, so the version row index is appended to get
	        /// 1.3.6.1.4.1.5353.6.1.2.5.1.2.n.
	        /// </summary>
	        public static string S_OIDExprVersionName = S_OIDRootXServerExprMib + "2.5.1.2.";		//R107 Version name, OCTET STRING, 


	        //----remote command execute 

            public static string S_OidExprPinguShellCmd_S = S_OIDRootXServerExprMib + "4.1.0";		//R109 pingu shell command writing ex: listCmds, INTEGER, 
	        /// <summary>
	        /// The status is read from the identifier next to the command identifier above, 4.2.0
	        /// beside 4.1.0.
	        /// </summary>
	        public static string S_OidExprPinguShellCmdStatus_S = S_OIDRootXServerExprMib + "4.2.0";		//R110 pingu shell command status reading, INTEGER{SC_RUNNING(0),SC_COMPLETED(1),SC_FAILED(-255)}, 
    }
}
