/* Stand-in for Windows' kernel32 GlobalMemoryStatus, which Admin/Systems/WebInfo.aspx calls: built into the
   site's bin as libkernel32.so, it fills MEMORY_INFO from sysinfo(2); as in Windows' MEMORYSTATUS, each size
   is pointer-sized (SIZE_T). */
#include <stddef.h>
#include <stdint.h>
#include <sys/sysinfo.h>

typedef struct
{
    uint32_t dwLength;
    uint32_t dwMemoryLoad;
    size_t dwTotalPhys;
    size_t dwAvailPhys;
    size_t dwTotalPageFile;
    size_t dwAvailPageFile;
    size_t dwTotalVirtual;
    size_t dwAvailVirtual;
} MEMORY_INFO;

static size_t clamp(unsigned long long bytes)
{
    return bytes > SIZE_MAX ? SIZE_MAX : (size_t)bytes;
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
    /* a 64-bit process's user address space: 128 TiB, as on Windows x64 */
    mi->dwTotalVirtual = clamp(1ULL << 47);
    mi->dwAvailVirtual = clamp(1ULL << 47);
}
