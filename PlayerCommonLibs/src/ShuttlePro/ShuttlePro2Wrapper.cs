/*
 * Declares the managed side of a native ShuttlePro2 library: event codes for buttons, jog and
 * shuttle positions, status constants, two callback signatures and three cdecl entry points. A
 * caller hands a command callback to ExpInit, or a command callback and a status callback to
 * ExpInitEx, and the library then reports input through those delegates. ExpClose takes no
 * arguments. Nothing in this class turns the two 16-bit callback arguments into the enum codes.
 */
using System;
using System.Runtime.InteropServices;

namespace ShuttlePro
{
  public class ShuttlePro2Wrapper
    {
    /// <summary>
    /// Codes are laid out by range: 1000s plain buttons, 1100s with Ctrl, 1200s with Shift, 2000s
    /// jog, 3000s shuttle forward and 3100s shuttle reverse, with the last digits giving the button
    /// number or shuttle step. For example, EVENT_SHIFT_BUTTON_7 is 1000 + 200 + 7 = 1207, and
    /// EVENT_SHUTTLE_REWARD_5 is 3000 + 100 + 5 = 3105.
    /// </summary>
    public enum ButtonConstants
      {
      EVENT_NONE = 0,

      EVENT_JOG_FORWARD = 2001,
      EVENT_JOG_REWARD = 2002,

      /// <summary>
      /// The centred shuttle is step 0 of the forward range, so forward steps 1 to 7 are 3001 to
      /// 3007.
      /// </summary>
      EVENT_SHUTTLE_CENTERED = 3000,
      EVENT_SHUTTLE_FORWARD_1 = 3001,
      EVENT_SHUTTLE_FORWARD_2 = 3002,
      EVENT_SHUTTLE_FORWARD_3 = 3003,
      EVENT_SHUTTLE_FORWARD_4 = 3004,
      EVENT_SHUTTLE_FORWARD_5 = 3005,
      EVENT_SHUTTLE_FORWARD_6 = 3006,
      EVENT_SHUTTLE_FORWARD_7 = 3007,

      EVENT_SHUTTLE_REWARD_1 = 3101,
      EVENT_SHUTTLE_REWARD_2 = 3102,
      EVENT_SHUTTLE_REWARD_3 = 3103,
      EVENT_SHUTTLE_REWARD_4 = 3104,
      EVENT_SHUTTLE_REWARD_5 = 3105,
      EVENT_SHUTTLE_REWARD_6 = 3106,
      EVENT_SHUTTLE_REWARD_7 = 3107,

      EVENT_BUTTON_1 = 1001,
      EVENT_BUTTON_2 = 1002,
      EVENT_BUTTON_3 = 1003,
      EVENT_BUTTON_4 = 1004,
      EVENT_BUTTON_5 = 1005,
      EVENT_BUTTON_6 = 1006,
      EVENT_BUTTON_7 = 1007,
      EVENT_BUTTON_8 = 1008,
      EVENT_BUTTON_9 = 1009,
      EVENT_BUTTON_10 = 1010,
      EVENT_BUTTON_11 = 1011,
      EVENT_BUTTON_12 = 1012,
      EVENT_BUTTON_13 = 1013,
      EVENT_BUTTON_14 = 1014,
      EVENT_BUTTON_15 = 1015,

      EVENT_CTRL_BUTTON_1 = 1101,
      EVENT_CTRL_BUTTON_2 = 1102,
      EVENT_CTRL_BUTTON_3 = 1103,
      EVENT_CTRL_BUTTON_4 = 1104,
      EVENT_CTRL_BUTTON_5 = 1105,
      EVENT_CTRL_BUTTON_6 = 1106,
      EVENT_CTRL_BUTTON_7 = 1107,
      EVENT_CTRL_BUTTON_8 = 1108,
      EVENT_CTRL_BUTTON_9 = 1109,
      EVENT_CTRL_BUTTON_10 = 1110,
      EVENT_CTRL_BUTTON_11 = 1111,
      EVENT_CTRL_BUTTON_12 = 1112,
      EVENT_CTRL_BUTTON_13 = 1113,
      EVENT_CTRL_BUTTON_14 = 1114,
      EVENT_CTRL_BUTTON_15 = 1115,

      EVENT_SHIFT_BUTTON_1 = 1201,
      EVENT_SHIFT_BUTTON_2 = 1202,
      EVENT_SHIFT_BUTTON_3 = 1203,
      EVENT_SHIFT_BUTTON_4 = 1204,
      EVENT_SHIFT_BUTTON_5 = 1205,
      EVENT_SHIFT_BUTTON_6 = 1206,
      EVENT_SHIFT_BUTTON_7 = 1207,
      EVENT_SHIFT_BUTTON_8 = 1208,
      EVENT_SHIFT_BUTTON_9 = 1209,
      EVENT_SHIFT_BUTTON_10 = 1210,
      EVENT_SHIFT_BUTTON_11 = 1211,
      EVENT_SHIFT_BUTTON_12 = 1212,
      EVENT_SHIFT_BUTTON_13 = 1213,
      EVENT_SHIFT_BUTTON_14 = 1214,
      EVENT_SHIFT_BUTTON_15 = 1215,

      // The names TestPlayerDll uses for the same events.
      BUTTON_F1 = EVENT_BUTTON_1,
      /// <summary>
      /// Each alias has the same value as an EVENT_ member, so ToString or Enum.GetName on such a
      /// value may return either name; compare values, not names.
      /// </summary>
      BUTTON_F2 = EVENT_BUTTON_2,
      BUTTON_F3 = EVENT_BUTTON_3,
      BUTTON_F4 = EVENT_BUTTON_4,
      BUTTON_F5 = EVENT_BUTTON_5,
      BUTTON_F6 = EVENT_BUTTON_6,
      BUTTON_F7 = EVENT_BUTTON_7,
      BUTTON_F8 = EVENT_BUTTON_8,
      BUTTON_F9 = EVENT_BUTTON_9,
      BUTTON_F10 = EVENT_BUTTON_10,
      BUTTON_F11 = EVENT_BUTTON_11,
      BUTTON_F12 = EVENT_BUTTON_12,
      BUTTON_F13 = EVENT_BUTTON_13,
      BUTTON_F14 = EVENT_BUTTON_14,
      BUTTON_F15 = EVENT_BUTTON_15,
      JOG_FOR = EVENT_JOG_FORWARD,
      JOG_REV = EVENT_JOG_REWARD,
      SHUTTLE_PLUS_0 = EVENT_SHUTTLE_CENTERED,
      SHUTTLE_PLUS_1 = EVENT_SHUTTLE_FORWARD_1,
      SHUTTLE_PLUS_2 = EVENT_SHUTTLE_FORWARD_2,
      SHUTTLE_PLUS_3 = EVENT_SHUTTLE_FORWARD_3,
      SHUTTLE_PLUS_4 = EVENT_SHUTTLE_FORWARD_4,
      SHUTTLE_PLUS_5 = EVENT_SHUTTLE_FORWARD_5,
      SHUTTLE_PLUS_6 = EVENT_SHUTTLE_FORWARD_6,
      SHUTTLE_PLUS_7 = EVENT_SHUTTLE_FORWARD_7,
      SHUTTLE_1_1 = EVENT_SHUTTLE_REWARD_1,
      SHUTTLE_1_2 = EVENT_SHUTTLE_REWARD_2,
      SHUTTLE_1_3 = EVENT_SHUTTLE_REWARD_3,
      SHUTTLE_1_4 = EVENT_SHUTTLE_REWARD_4,
      SHUTTLE_1_5 = EVENT_SHUTTLE_REWARD_5,
      SHUTTLE_1_6 = EVENT_SHUTTLE_REWARD_6,
      SHUTTLE_1_7 = EVENT_SHUTTLE_REWARD_7,
      };

    public const int SHUTTLE_PRO_STATUS_OK= 0;
    public const int SHUTTLE_PRO_STATUS_TOO_MANY_ERRORS= 1;



    /// <summary>
    /// The library receives these delegates as native function pointers, so the caller must keep a
    /// reference to each delegate instance for as long as callbacks can arrive; otherwise the
    /// garbage collector may reclaim it and leave the pointer invalid.
    /// </summary>
    public delegate void delegateFctShuttleCommand (UInt16 ui16_JogShuttle, UInt16 ui16_Buttons);
    public delegate void delegateFctShuttleStatus (UInt32 ui32_ShuttleStatus);


    [DllImport ("ShuttlePro2"
                       , CallingConvention = CallingConvention.Cdecl
                       , EntryPoint = "ExpInit"
            )]
    public static extern int ExpInit (
            delegateFctShuttleCommand dlgt
            );


    [DllImport ("ShuttlePro2"
            , CallingConvention = CallingConvention.Cdecl
            , EntryPoint = "ExpClose"
            )]
    public static extern int ExpClose ();


    [DllImport ("ShuttlePro2"
            , CallingConvention = CallingConvention.Cdecl
            , EntryPoint = "ExpInitEx"
            )]
    public static extern int ExpInitEx (
      delegateFctShuttleCommand dlgtsc
        , delegateFctShuttleStatus dlgtss
            );




    }
}
