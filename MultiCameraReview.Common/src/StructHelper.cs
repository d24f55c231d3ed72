/*
 * Prepares and converts the interop structures passed to and from native code. The AllocMemory
 * overloads give each byte-array or struct-array field of a structure a fixed length, and the
 * ReSetMemory overloads zero those same buffers so a structure can be reused. The timecode helpers
 * copy LAL_TIMECODE, TimeCode and MCRTimeCode_S field by field. Two of them take the system format
 * from the server-wide standard read through ServerManager. The byte conversions marshal a
 * structure into a temporary unmanaged buffer of its marshalled size and copy the bytes out, or do
 * the reverse.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Lib.Common.Time;

using MultiCameraReview.Core;

using ObroRen;

namespace MultiCameraReview.Common
{
    public static class StructHelper
    {
        #region 设置结构体内存分配
        //设置cameraconfig_S
        public static void AllocMemory(ref CameraConfig_S pLayOutConfig)
        {
            // Creates 42 camera slots, each numbered by its position, so slot 5 gets m_dwIndex 5.
            // Each slot also gets four 32-byte name and ID buffers.
            pLayOutConfig.m_Cameras = new CustomCameraInfo_S[42];
            for (int i = 0; i < 42; i++)
            {
                pLayOutConfig.m_Cameras[i] = new CustomCameraInfo_S();
                pLayOutConfig.m_Cameras[i].stCameraInfo = new CameraInfo_S();
                pLayOutConfig.m_Cameras[i].m_dwIndex = i;
                pLayOutConfig.m_Cameras[i].stCameraInfo.m_szChannelName = new byte[32];
                pLayOutConfig.m_Cameras[i].stCameraInfo.m_szServerIP = new byte[32];
                pLayOutConfig.m_Cameras[i].stCameraInfo.m_szServerName = new byte[32];
                pLayOutConfig.m_Cameras[i].stCameraInfo.m_szTrainID = new byte[32];
            }
        }

        //设置lal
        public static void AllocMemory(ref LAL_SERVERINFO_LIST pServerInfo)
        {
            // Fills 255 server entries in place through the array index, so each element keeps its
            // own three four-byte address buffers and a 32-byte name buffer.
            pServerInfo.serverInfoArray = new LAL_SERVERINFO[255];

            for (int i = 0; i < 255; i++)
            {
                pServerInfo.serverInfoArray[i].pIpAddress_GBE1 = new byte[4];
                pServerInfo.serverInfoArray[i].pIpAddress_GBE2 = new byte[4];
                pServerInfo.serverInfoArray[i].pIpAddress_MTPC = new byte[4];
                pServerInfo.serverInfoArray[i].pName_c = new byte[32];
            }
        }

        public static void AllocMemory(ref LAL_CHANNELINFO pCHInfo)
        {
            // Twelve channel details, each with a 25-byte name buffer and a 12-byte UMID buffer.
            pCHInfo.channelDetail = new LAL_CHANNELDETAIL[12];

            for (int i = 0; i < 12; i++)
            {
                pCHInfo.channelDetail[i].channelName = new byte[25];
                pCHInfo.channelDetail[i].channelUMID = new byte[12];
            }
        }

        public static void AllocMemory(ref LAL_COMMAND_DATABASE pCmd)
        {
            pCmd.sztag = new byte[40];
        }

        public static void AllocMemory(ref LAL_COMMAND_DATABASE_RESYN_SPECIALPLAYLIST pCmd)
        {
            pCmd.sztag = new byte[40];
            pCmd.playlistID = new byte[13];
        }

        /// <summary>
        /// 精准添加,分配内存
        /// </summary>
        /// <param name="stKeyFrame"></param>
        public static void AllocMemory(ref KeyFrameInfo_S stKeyFrame)
        {
            stKeyFrame.m_szChannelName = new byte[32];
            stKeyFrame.m_szServerName = new byte[32];
            // The key frame buffer is 51200 bytes and is newly allocated on every call.
            stKeyFrame.m_szkeyFrame = new byte[51200];
        }

        public static void AllocMemory(ref LAL_COMMAND_MANAGEMENT_CLIP_CREATE pClip)
        {
            pClip.name = new byte[25];
            pClip.sztag = new byte[40];
            pClip.clipSourceID = new byte[8];
        }

        public static void AllocMemory(ref LAL_COMMAND_MANAGEMENT_CLIP_STOPCREATION pClip)
        {
            pClip.sztag = new byte[40];
            pClip.clipID = new byte[8];
        }

        public static void AllocMemory(ref LAL_COMMAND_MANAGEMENT_CLIP_REMOVE pClip)
        {
            pClip.sztag = new byte[40];
            pClip.clipID = new byte[8];
        }

        public static void AllocMemory(ref LAL_COMMAND_MANAGEMENT_CLIP_EDIT pClip)
        {
            pClip.name = new byte[25];
            pClip.sztag = new byte[40];
            pClip.clipID = new byte[8];
            // keywordArray is a nested structure, and each of its five keyword fields gets its own
            // 13-byte buffer.
            pClip.keywordArray.KEYWORD0 = new byte[13];
            pClip.keywordArray.KEYWORD1 = new byte[13];
            pClip.keywordArray.KEYWORD2 = new byte[13];
            pClip.keywordArray.KEYWORD3 = new byte[13];
            pClip.keywordArray.KEYWORD4 = new byte[13];
        }

        /// <summary>
        /// 创建clip分配内存的方法
        /// </summary>
        /// <param name="pCamerasInfo">LSMCreatedClipInfo_S 数组</param>
        public static void AllocMemory(ref LSMCreatedClipInfo_S[] pCamerasInfo)
        {
            // Works on whatever length the caller gave the array. An empty array is left
            // unchanged, and existing buffers are replaced.
            for (int i = 0; i < pCamerasInfo.Length; i++)
            {
                pCamerasInfo[i].m_szServerIP = new byte[32];
                pCamerasInfo[i].m_szTrainID = new byte[32];
            }
        }

        public static void AllocMemory(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_ADDELEMENT pPlayListElement)
        {
            pPlayListElement.sztag = new byte[40];
            pPlayListElement.clipID = new byte[8];
            pPlayListElement.playlistID = new byte[13];
            pPlayListElement.clipLsmID = new byte[13];
        }

        public static void AllocMemory(ref LSMCreatedClipInfo_S pClipInfo)
        {
            pClipInfo.m_szServerIP = new byte[32];
            pClipInfo.m_szTrainID = new byte[32];
        }

        public static void AllocMemory(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_CREATE pPlayList)
        {
            pPlayList.name = new byte[25];
            pPlayList.sztag = new byte[40];
            pPlayList.playlistHeaderID = new byte[13];
        }

        public static void AllocMemory(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_REMOVE stPlayList)
        {
            stPlayList.sztag = new byte[40];
            stPlayList.playlistID = new byte[13];
        }

        public static void AllocMemory(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_EDITELEMENT stPlayListElement)
        {
            stPlayListElement.sztag = new byte[40];
            stPlayListElement.playlistID = new byte[13];
            stPlayListElement.clipID = new byte[8];
            stPlayListElement.clipLsmID = new byte[13];
        }

        public static void AllocMemory(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_EDITHEADER stPlayListHeader)
        {
            stPlayListHeader.sztag = new byte[40];
            stPlayListHeader.playlistID = new byte[13];
            stPlayListHeader.newName = new byte[25];
        }

        public static void AllocMemory(ref LAL_COMMAND_MANAGEMENT_PLAYLIST_REMOVEELEMENT stPlayList)
        {
            stPlayList.sztag = new byte[40];
            stPlayList.playlistID = new byte[13];
        }

        public static void AllocMemory(ref LAL_COMMAND_CONTROL_PRELOAD_CLIP pClip)
        {
            pClip.sztag = new byte[40];
            pClip.clipUMID = new byte[8];
        }

        public static void AllocMemory(ref DT_CHANNELINFO_MESSAGE pChInfo)
        {
            // Forty-two channel entries. The server address buffer sits inside the nested serverIP
            // field of each entry.
            pChInfo.channelInfo = new DT_CHANNEL_INFO[42];
            for (int i = 0; i < 42; i++)
            {
                pChInfo.channelInfo[i].serverIP.pIpAddress = new byte[4];
                pChInfo.channelInfo[i].channelUMID = new byte[9];
                pChInfo.channelInfo[i].channelName = new byte[32];
                pChInfo.channelInfo[i].serverName = new byte[50];
            }
        }
        #endregion

        #region 重置结构体内存分配

        /// <summary>
        /// Expects the buffers from the matching AllocMemory to exist, because reading
        /// m_szServerIP.Length on a null buffer throws. The buffers are cleared in place, not
        /// reallocated.
        /// </summary>
        public static void ReSetMemory(ref LSMCreatedClipInfo_S[] pCamerasInfo)
        {
            int tLenth = pCamerasInfo.Length;
            for (int i = 0; i < tLenth; i++)
            {
                pCamerasInfo[i].m_dwType = 0;
                pCamerasInfo[i].m_dwPageNb = 0;
                pCamerasInfo[i].m_dwIndex = 0;
                pCamerasInfo[i].m_dwFieldID = 0;
                Array.Clear(pCamerasInfo[i].m_szServerIP, 0, pCamerasInfo[i].m_szServerIP.Length);
                Array.Clear(pCamerasInfo[i].m_szTrainID, 0, pCamerasInfo[i].m_szTrainID.Length);
            }
        }

        /// <summary>
        /// 精准添加，重置分配内存
        /// </summary>
        /// <param name="stKeyFrame"></param>
        public static void ReSetMemory(ref KeyFrameInfo_S stKeyFrame)
        {
            // Zeroes the counters and every timecode field, then clears the three buffers,
            // including the 51200-byte key frame, keeping the same arrays.
            stKeyFrame.m_dwPageNb = 0;
            stKeyFrame.m_dwIndex = 0;
            stKeyFrame.m_dwKeyFrameSize = 0;
            stKeyFrame.m_stTimeCode.m_dwParity = 0;
            stKeyFrame.m_stTimeCode.m_dwSystemFormat = 0;
            stKeyFrame.m_stTimeCode.m_dwTCday = 0;
            stKeyFrame.m_stTimeCode.m_dwTCFrame = 0;
            stKeyFrame.m_stTimeCode.m_dwTCHour = 0;
            stKeyFrame.m_stTimeCode.m_dwTCMinute = 0;
            stKeyFrame.m_stTimeCode.m_dwTCMonth = 0;
            stKeyFrame.m_stTimeCode.m_dwTCSecond = 0;
            stKeyFrame.m_stTimeCode.m_dwTCYear = 0;
            Array.Clear(stKeyFrame.m_szServerName, 0, stKeyFrame.m_szServerName.Length);
            Array.Clear(stKeyFrame.m_szChannelName, 0, stKeyFrame.m_szChannelName.Length);
            Array.Clear(stKeyFrame.m_szkeyFrame, 0, stKeyFrame.m_szkeyFrame.Length);
        }
        #endregion

        /// <summary>
        /// 获取MCR时间码
        /// </summary>
        /// <param name="mcrTc"></param>
        /// <param name="lalTc"></param>
        public static void GetMCRTCFromLALTC(ref MCRTimeCode_S mcrTc, LAL_TIMECODE lalTc)
        {
            // Each narrow LAL field is widened to int, and the timecode standard enum is stored as
            // its integer value.
            mcrTc.m_dwSystemFormat = (int)lalTc.TimecodeStandard_E;
            mcrTc.m_dwTCYear = (int)lalTc.Year_U16;
            mcrTc.m_dwTCMonth = (int)lalTc.Month_U8;
            mcrTc.m_dwTCday = (int)lalTc.Day_U8;
            mcrTc.m_dwTCHour = (int)lalTc.Hour_U8;
            mcrTc.m_dwTCMinute = (int)lalTc.Minute_U8;
            mcrTc.m_dwTCSecond = (int)lalTc.Second_U8;
            mcrTc.m_dwTCFrame = (int)lalTc.Frame_U8;
            mcrTc.m_dwParity = (int)lalTc.Parity_U8;
        }

        public static void GetMCRTCFromTLTC(ref MCRTimeCode_S mcrTc, TimeCode tlTc)
        {
            // This frame-rate value does not survive, because the last step of the method replaces
            // m_dwSystemFormat with the server standard.
            mcrTc.m_dwSystemFormat = (int)tlTc.FrameRate;
            mcrTc.m_dwTCYear = tlTc.Year;
            mcrTc.m_dwTCMonth = tlTc.Month;
            mcrTc.m_dwTCday = tlTc.Day;
            mcrTc.m_dwTCHour = tlTc.Hour;
            mcrTc.m_dwTCMinute = tlTc.Minute;
            mcrTc.m_dwTCSecond = tlTc.Second;
            mcrTc.m_dwTCFrame = tlTc.Frame;
            // Parity is stored as 1 for true and 0 for false.
            mcrTc.m_dwParity = tlTc.Parity ? 1 : 0;
            // Queries ServerManager on every call, so the result's system format reflects the
            // server standard at that moment.
            ServerStandardInfo standardInfo =  new ServerStandardInfo();
            ServerManager.GetServerStandardType(ref standardInfo);
            mcrTc.m_dwSystemFormat = (int)standardInfo.TimeCodeStandard_E;

        }

        /// <summary>
        /// Extension method. The standard is mapped through ToFrameRate, and any nonzero Parity_U8
        /// becomes true parity.
        /// </summary>
        public static TimeCode ToTimeCode(this LAL_TIMECODE pTC)
        {
            return new TimeCode(pTC.TimecodeStandard_E.ToFrameRate(), pTC.Year_U16, pTC.Month_U8, pTC.Day_U8, pTC.Hour_U8, pTC.Minute_U8, pTC.Second_U8, pTC.Frame_U8, pTC.Parity_U8 != 0);
        }

        /// <summary>
        /// Only the channel, field and server IDs and the board are set. Any other CameraInfo_S
        /// fields keep their defaults, including unallocated buffers.
        /// </summary>
        public static CameraInfo_S ConvertStruct(PlayerConfigurationCameraInfo stCameraInfo)
        {
            int serverId = stCameraInfo.ServerID;
            // The int ID is cast to uint for the lookup, so a negative ID such as -1 becomes
            // 4294967295.
            var formatInfo = ServerManager.GetServer((uint)serverId);
            var convertedCameraInfo = new CameraInfo_S
            {
                m_dwChannelID = stCameraInfo.ChannelID,
                m_dwFieldID = stCameraInfo.FieldID,
                m_dwServerID = serverId,
            };
            // When no server is found, m_dwBoard keeps its default value.
            if (formatInfo != null)
            {
                convertedCameraInfo.m_dwBoard = formatInfo.Boards;
            }
            return convertedCameraInfo;
        }

        /// <summary>
        /// List转成bytes
        /// </summary>
        /// <param name="s">s</param>
        /// <returns></returns>
        public static byte[] ToComDataType(List<CustomCameraInfo_S> s)
        {
            // A single unmanaged buffer the size of one element is reused for every element.
            // Element i is copied to offset i*size, so with size 100 the third element fills bytes
            // 200 to 299. An empty list gives an empty array.
            var size = Marshal.SizeOf(typeof(CustomCameraInfo_S));
            var number = s.Count;
            var countSize = size * number;
            IntPtr temp = Marshal.AllocHGlobal(size);
            byte[] result;
            try
            {
                result = new byte[countSize];
                for (int i = 0; i < number; i++)
                {
                    Marshal.StructureToPtr(s[i], temp, false);
                    Marshal.Copy(temp, result, i * size, size);
                }
            }
            finally
            {
                // The buffer is released even if marshalling an element throws.
                Marshal.FreeHGlobal(temp);
            }
            return result;
        }

        /// <summary>
        /// 转换创建好的clip
        /// </summary>
        /// <param name="s"></param>
        /// <param name="tSize">取的数组的长度</param>
        /// <returns></returns>
        public static byte[] StructToBytes(LSMCreatedClipInfo_S[] s, int tSize)
        {
            // The result is sized for the whole array, but only the first tSize elements are
            // written. With 4 elements of 64 bytes and tSize 2, the result is 256 bytes and bytes
            // 128 to 255 stay zero. A tSize larger than the array throws on s[i].
            var size = Marshal.SizeOf(typeof(LSMCreatedClipInfo_S));
            var number = s.Length;
            var countSize = size * number;
            IntPtr temp = Marshal.AllocHGlobal(size);
            byte[] result;
            try
            {
                result = new byte[countSize];
                for (int i = 0; i < tSize; i++)
                {
                    Marshal.StructureToPtr(s[i], temp, false);
                    Marshal.Copy(temp, result, i * size, size);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(temp);
            }
            return result;
        }


        #region BytesToStruct && StructToBytes
        /// <summary>
        /// 结构体转byte数组
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static byte[] ToComDataType<T>(this T t) where T : struct
        {
            // The size is taken from the value itself, and the result holds exactly that many
            // bytes.
            var size = Marshal.SizeOf(t);
            IntPtr temp = Marshal.AllocHGlobal(size);
            byte[] result;
            try
            {
                Marshal.StructureToPtr(t, temp, false);
                result = new byte[size];
                Marshal.Copy(temp, result, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(temp);
            }

            return result;
        }

        public static byte[] StructToBytes(MCRTimeCode_S stKeyFrame)
        {
            // Marshals the timecode structure through the generic converter.
            return ToComDataType(stKeyFrame);
        }

        public static byte[] ToComDataType(KeyFrameInfo_S stKeyFrame)
        {
            return ToComDataType<KeyFrameInfo_S>(stKeyFrame);
        }

        public static byte[] ToComDataType(LSMCreatedClipInfo_S stClipInfo)
        {
            return ToComDataType<LSMCreatedClipInfo_S>(stClipInfo);
        }

        /// <summary>
        /// 将创建后的clip所需的东西转换出来
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="iparam">输入的参数</param>
        /// <returns></returns>
        public static LSMCreatedClipInfo_S BytesToStuct(byte[] bytes, int iparam)
        {
            // Reads one LSMCreatedClipInfo_S from the start of the array.
            return BytesToStuct<LSMCreatedClipInfo_S>(bytes);
        }

        public static KeyFrameInfo_S BytesToStuct(byte[] bytes)
        {
            return BytesToStuct<KeyFrameInfo_S>(bytes);
        }

        /// <summary>
        /// bytes转结构体
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        static T BytesToStuct<T>(this byte[] bytes) where T : struct
        {
            // An array shorter than the marshalled size yields default(T) rather than a partial
            // read. A longer array is read only up to size bytes.
            var size = Marshal.SizeOf(typeof(T));
            if (size > bytes.Length)
                return default(T);
            IntPtr temp = Marshal.AllocHGlobal(size);
            Marshal.Copy(bytes, 0, temp, size);
            T t = (T)Marshal.PtrToStructure(temp, typeof(T));
            Marshal.FreeHGlobal(temp);
            return t;
        }

        public static T ConvertBytesToSturct<T>(byte[] datas, int index) where T : struct
        {
            var size = Marshal.SizeOf(typeof(T));
            // Reads the record at position index from an array of back-to-back records, which
            // needs (index + 1) * size bytes. With size 48 and index 2, at least 144 bytes must
            // exist, and bytes 96 to 143 are read. Otherwise it returns default(T).
            if (datas.Length < size * (index + 1))
                return default(T);
            var startIndex = size * index;
            var ptr = Marshal.AllocHGlobal(size);
            Marshal.Copy(datas, startIndex, ptr, size);
            var t = (T)Marshal.PtrToStructure(ptr, typeof(T));
            Marshal.FreeHGlobal(ptr);
            return t;
        }
        #endregion

        #region MCRTimecode转为control

        public static byte[] ToComDataType(this TimeCode stKeyFrame)
        {
            // Extension method: builds an MCRTimeCode_S from the TimeCode and marshals it to
            // bytes.
            return ToComDataType<MCRTimeCode_S>(StructTransfer(stKeyFrame));
        }

        private static MCRTimeCode_S StructTransfer(TimeCode current)
        {
            // The system format comes from the server standard queried here, not from the
            // TimeCode's own frame rate.
            ServerStandardInfo standardInfo = new ServerStandardInfo();
            ServerManager.GetServerStandardType(ref standardInfo);
            return new MCRTimeCode_S
            {
                m_dwTCYear = current.Year,
                m_dwTCMonth = current.Month,
                m_dwTCday = current.Day,
                m_dwTCHour = current.Hour,
                m_dwTCMinute = current.Minute,
                m_dwTCSecond = current.Second,
                m_dwTCFrame = current.Frame,
                m_dwSystemFormat = (int)standardInfo.TimeCodeStandard_E,
                m_dwParity = current.Parity ? 1 : 0,
            };
        }
        #endregion
    }
}
