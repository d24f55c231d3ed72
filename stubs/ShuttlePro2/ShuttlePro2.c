/* Stand-in for the native ShuttlePro2 jog/shuttle driver (a device): PlayerCommonLibs'
 * ShuttlePro2Wrapper imports ExpInit, ExpInitEx and ExpClose. No device is attached here: the
 * callbacks are kept and no command ever comes. */
#include <stdint.h>

typedef void (*ShuttleCommandFct)(uint16_t jogShuttle, uint16_t buttons);
typedef void (*ShuttleStatusFct)(uint32_t status);

static ShuttleCommandFct commandCallback;
static ShuttleStatusFct statusCallback;

int ExpInit(ShuttleCommandFct cmd)
{
    commandCallback = cmd;
    return 0;
}

int ExpInitEx(ShuttleCommandFct cmd, ShuttleStatusFct status)
{
    commandCallback = cmd;
    statusCallback = status;
    return 0;
}

int ExpClose(void)
{
    commandCallback = 0;
    statusCallback = 0;
    return 0;
}
