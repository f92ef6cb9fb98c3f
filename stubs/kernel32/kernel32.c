/* Stand-in for Windows' kernel32 GlobalMemoryStatus, which Admin/Systems/WebInfo.aspx calls: built into the
   site's bin as libkernel32.so, it fills MEMORY_INFO from sysinfo(2), each size clamped to 32 bits as the
   Windows call does. */
#include <stdint.h>
#include <sys/sysinfo.h>

typedef struct
{
    uint32_t dwLength;
    uint32_t dwMemoryLoad;
    uint32_t dwTotalPhys;
    uint32_t dwAvailPhys;
    uint32_t dwTotalPageFile;
    uint32_t dwAvailPageFile;
    uint32_t dwTotalVirtual;
    uint32_t dwAvailVirtual;
} MEMORY_INFO;

static uint32_t clamp(unsigned long long bytes)
{
    return bytes > UINT32_MAX ? UINT32_MAX : (uint32_t)bytes;
}

void GlobalMemoryStatus(MEMORY_INFO *mi)
{
    struct sysinfo si;
    unsigned long long total, avail;

    mi->dwLength = sizeof(MEMORY_INFO);
    if (sysinfo(&si) != 0)
        return;
    total = (unsigned long long)si.totalram * si.mem_unit;
    avail = ((unsigned long long)si.freeram + si.bufferram) * si.mem_unit;
    mi->dwMemoryLoad = total ? (uint32_t)(100 - avail * 100 / total) : 0;
    mi->dwTotalPhys = clamp(total);
    mi->dwAvailPhys = clamp(avail);
    /* the page file figures are Windows' commit limit: memory plus swap */
    mi->dwTotalPageFile = clamp(total + (unsigned long long)si.totalswap * si.mem_unit);
    mi->dwAvailPageFile = clamp(avail + (unsigned long long)si.freeswap * si.mem_unit);
    /* a 64-bit process's address space is far past 32 bits */
    mi->dwTotalVirtual = UINT32_MAX;
    mi->dwAvailVirtual = UINT32_MAX;
}
