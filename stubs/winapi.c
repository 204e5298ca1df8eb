/* Stand-in for the Windows API that the wizard imports from kernel32.dll and user32.dll, for
 * Mono on Linux (mapped in src/App.config). The session id is the process's POSIX session id;
 * mouse_event moves no device. */
#include <stdint.h>
#include <unistd.h>

intptr_t GetCurrentProcess(void)
{
    return -1;
}

uint32_t GetProcessId(intptr_t process)
{
    return (uint32_t)getpid();
}

int32_t ProcessIdToSessionId(uint32_t processId, uint32_t *sessionId)
{
    pid_t session = getsid((pid_t)processId);
    if (session < 0)
        return 0;
    *sessionId = (uint32_t)session;
    return 1;
}

void mouse_event(int32_t flags, int32_t dx, int32_t dy, int32_t data, int32_t extraInfo)
{
}
