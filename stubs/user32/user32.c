/* Stand-in for the Windows user32 library, built as libuser32.so beside NfPlayer.exe so that Mono's
   DllImport("user32.dll") finds it. The remote control and the mouse are devices this machine does
   not have: raw input registration answers success and mouse_event does nothing. */
#include <stdint.h>

int RegisterRawInputDevices(const void *devices, uint32_t count, uint32_t size)
{
  return devices != 0 && count > 0 && size > 0;
}

void mouse_event(uint32_t flags, uint32_t dx, uint32_t dy, uint32_t data, int32_t extra)
{
}
