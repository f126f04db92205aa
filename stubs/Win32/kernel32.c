/*
 * Stand-in for the kernel32.dll calls of the runtime (Windows itself can't be had here), built into
 * libkernel32.so: the local time, the memory status and the free disk space come from Linux; the
 * clock is the operating system's and is not set.
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/statvfs.h>
#include <sys/sysinfo.h>
#include <sys/time.h>
#include <time.h>
#include <unistd.h>

typedef struct { uint16_t year, month, dayOfWeek, day, hour, minute, second, milliseconds; } SYSTEMTIME;

/* The layout the runtime declares: a length and seven 32-bit values, in bytes (at most 2 GB). */
typedef struct { uint32_t length; int32_t memoryLoad, totalPhys, availPhys, totalPageFile, availPageFile, totalVirtual, availVirtual; } MEMORYSTATUS;

void GetLocalTime(SYSTEMTIME *st)
{
	struct timeval tv;
	struct tm local;
	gettimeofday(&tv, NULL);
	localtime_r(&tv.tv_sec, &local);
	st->year = (uint16_t)(local.tm_year + 1900);
	st->month = (uint16_t)(local.tm_mon + 1);
	st->dayOfWeek = (uint16_t)local.tm_wday;
	st->day = (uint16_t)local.tm_mday;
	st->hour = (uint16_t)local.tm_hour;
	st->minute = (uint16_t)local.tm_min;
	st->second = (uint16_t)local.tm_sec;
	st->milliseconds = (uint16_t)(tv.tv_usec / 1000);
}

int SetLocalTime(const SYSTEMTIME *st)
{
	(void)st;
	return 0;
}

static int32_t Clamp(uint64_t bytes)
{
	return bytes > INT32_MAX ? INT32_MAX : (int32_t)bytes;
}

void GlobalMemoryStatus(MEMORYSTATUS *ms)
{
	struct sysinfo si;
	long pages = 0, resident = 0;
	FILE *statm = fopen("/proc/self/statm", "r");
	if (statm != NULL)
	{
		if (fscanf(statm, "%ld %ld", &pages, &resident) != 2) resident = 0;
		fclose(statm);
	}
	memset(ms, 0, sizeof(*ms));
	ms->length = sizeof(*ms);
	if (sysinfo(&si) != 0) return;
	uint64_t total = (uint64_t)si.totalram * si.mem_unit, free = (uint64_t)si.freeram * si.mem_unit;
	uint64_t used = (uint64_t)resident * (uint64_t)sysconf(_SC_PAGESIZE);
	ms->memoryLoad = total ? (int32_t)(100 - free * 100 / total) : 0;
	ms->totalPhys = Clamp(total);
	ms->availPhys = Clamp(free);
	ms->totalPageFile = Clamp((uint64_t)si.totalswap * si.mem_unit);
	ms->availPageFile = Clamp((uint64_t)si.freeswap * si.mem_unit);
	ms->totalVirtual = INT32_MAX;
	ms->availVirtual = used < INT32_MAX ? INT32_MAX - (int32_t)used : 0;
}

/* The directory is a UTF-16 path; backslashes stand for slashes. */
int GetDiskFreeSpaceEx(const uint16_t *dir, uint64_t *freeToCaller, uint64_t *total, uint64_t *totalFree)
{
	char path[4096];
	size_t n = 0;
	struct statvfs fs;
	for (; dir != NULL && dir[n] && n < sizeof(path) - 1; n++)
		path[n] = dir[n] == '\\' ? '/' : (char)dir[n];
	path[n] = 0;
	if (statvfs(n ? path : ".", &fs) != 0) return 0;
	*freeToCaller = (uint64_t)fs.f_bavail * fs.f_frsize;
	*total = (uint64_t)fs.f_blocks * fs.f_frsize;
	*totalFree = (uint64_t)fs.f_bfree * fs.f_frsize;
	return 1;
}
