using System;
using System.Runtime.InteropServices;

namespace NfPlayer
{
  /// <summary>
  /// Declarations passed to Win32 raw input and mouse calls; field order, types and values must
  /// match the native definitions.
  /// </summary>
  public class RawDevice
  {
    #region enumeration + structure
    //The following lists the different kind of different devices that can provide raw input.
    public enum RIM_TYPE : uint
    {
      /*Human interface device (HID) is a standard intended for use in computer input devices such as keyboards, mice, joysticks and game pads.*/
      HID = 2,
      /// <summary>
      /// Values are fixed by Windows and compared against data it returns.
      /// </summary>
      KEYBOARD = 1,
      MOUSE = 0
    }

    /// <summary>
    /// Flags are combined with bitwise OR; with ABSOLUTE, coordinates are normalized to 0–65535
    /// across the screen.
    /// </summary>
    public enum MOUSEEVENTF : uint
    {
      LEFTDOWN = 0x0002,
      LEFTUP = 0x0004,
      RIGHTDOWN = 0x0008,
      RIGHTUP = 0x0010,
      ABSOLUTE = 0x8000,
      MOVE = 0x0001
    }

    // This is used to read information about the various raw input devices.
    public enum RIDI : uint
    {
      DEVICEINFO = 0x2000000b,
      DEVICENAME = 0x20000007,
      PREPARSEDDATA = 0x20000005
    }

    // The following contains device type information: mouse, keyboard, or HID.
    [StructLayout( LayoutKind.Sequential )]
    public struct RAWINPUTDEVICELIST
    {
      /// <summary>
      /// IntPtr keeps the struct size in step with the process pointer width.
      /// </summary>
      public IntPtr hDevice;
      public RIM_TYPE Type;
    }

    /// <summary>
    /// Sequential layout and Marshal.SizeOf of this struct give the size RegisterRawInputDevices
    /// expects.
    /// </summary>
    [StructLayout( LayoutKind.Sequential )]
    public struct RAWINPUTDEVICE
    {
      public UInt16 usUsagePage;
      public UInt16 usUsage;
      public UInt32 dwFlags;
      public IntPtr hwndTarget;
    }

    // The following contains information about one device. It is a part of the RID_DEVICE_INFO structure.
    [StructLayout( LayoutKind.Sequential )]
    public struct DeviceInfoMouse
    {
      public UInt32 ID; //mouse device identifier
      public UInt32 NumberOfButtons; //button count
      public UInt32 SampleRate; //hz
    }

    // The following contains information about one device. It is a part of the RID_DEVICE_INFO structure.
    [StructLayout( LayoutKind.Sequential )]
    public struct DeviceInfoKeyboard
    {
      public UInt32 Type; /*type of keyboard*/
      public UInt32 SubType; /*subtype of keyboard*/
      public UInt32 KeyboardMode; /*scan code mode*/
      public UInt32 NumberOfFunctionKeys; /*number of function keys*/
      public UInt32 NumberOfIndicators; /*number of indicator lights*/
      public UInt32 NumberOfKeysTotal; /*number of keys total*/
    }

    // The following contains information about one device. It is a part of the RID_DEVICE_INFO structure.
    [StructLayout( LayoutKind.Sequential )]
    public struct DeviceInfoHID
    {
      public UInt32 VendorID;
      public UInt32 ProductID;
      public UInt32 VersionNumber;
      public UInt16 UsagePage;
      public UInt16 Usage;
    }

    // Used by RAWINPUTDEVICELIST to get device information on the raw input devices present.
    [StructLayout( LayoutKind.Explicit )]
    public struct DeviceInfo
    {
      [FieldOffset( 0 )]
      public UInt32 Size;
      [FieldOffset( 4 )]
      public RIM_TYPE Type;
      /*mouse*/
      [FieldOffset( 8 )]
      public DeviceInfoMouse MouseInfo;
      /*keyboard*/
      [FieldOffset( 8 )]
      public DeviceInfoKeyboard KeyboardInfo;
      /*hiddevice*/
      [FieldOffset( 8 )]
      public DeviceInfoHID HIDInfo;
    }
    #endregion
 }
 }
