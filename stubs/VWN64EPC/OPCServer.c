/*
 * Stand-in for the OPC client calls of VWN64EPC.dll and the OPC server behind them, which can't
 * be had on this machine: channels, groups and items live in memory. Items of one channel with the
 * same item ID share one value; a write stores the value, a read gives the last value written with
 * good quality and its time. After a group's items are added and after each write, the values of the
 * items concerned go to the notification window (VWN64EPC.c) as WM_NEWDATA: WParam the number of
 * records, LParam a block of them that the window releases through FreeNativeArray.
 * Values cross in the native form that OPCClient describes: VARTYPE, an integer, a double, a
 * UTF-16 string, or a block of nCount elements (strings one after another, zero terminated).
 * Strings and blocks handed out are malloc memory (CoTaskMem under Mono), freed by FreeNativeArray.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/time.h>
#include <time.h>

typedef uint16_t WCHAR;

#define VT_BSTR 8
#define VT_ARRAY 0x2000
#define QUALITY_GOOD 0xC0
#define ACCESS_READ_WRITE 3
#define WM_NEWDATA (0x8000 + 1)	/* WM_APP + 1 */

typedef struct
{
	int channel;
	WCHAR *itemID;
	int vt, intVal, count;
	double dblVal, timeStamp;
	WCHAR *strVal;
	void *arrVal;
	size_t arrSize;
} Value;

typedef struct
{
	int channel, group, clientHandle;
	Value *value;
	int vt;
} Item;

/* One new value of a WM_NEWDATA block, laid out as the notification window reads it. */
typedef struct
{
	int clientHandle, vt, intVal, quality;
	double dblVal, timeStamp;
	WCHAR *strVal;
	void *arrVal;
	int count;
} DataChange;

int PostNotification(uint32_t msg, uintptr_t wParam, intptr_t lParam);

static int s_channels[256];
static int s_channelCount;
static int s_groups[1024];	/* the channel of each group */
static int s_groupCount;
static Value **s_values;
static int s_valueCount;
static Item *s_items;
static int s_itemCount;

/* The collection of AddItem calls between StartAddItems and FinishAddItems. */
static int s_addChannel, s_addGroup, s_addCount, s_addNext;
static Item *s_adding;

static size_t WLen(const WCHAR *s)
{
	size_t n = 0;
	while (s && s[n]) n++;
	return n;
}

static WCHAR *WDup(const WCHAR *s, size_t n)
{
	WCHAR *copy = malloc((n + 1) * sizeof(WCHAR));
	if (n) memcpy(copy, s, n * sizeof(WCHAR));
	copy[n] = 0;
	return copy;
}

static int WEq(const WCHAR *a, const WCHAR *b)
{
	size_t n = WLen(a);
	return n == WLen(b) && memcmp(a, b, n * sizeof(WCHAR)) == 0;
}

/* The local time as OLE automation date (days since 1899-12-30). */
static double Now(void)
{
	struct timeval tv;
	struct tm local;
	gettimeofday(&tv, NULL);
	localtime_r(&tv.tv_sec, &local);
	return (tv.tv_sec + local.tm_gmtoff + tv.tv_usec / 1e6) / 86400.0 + 25569.0;
}

/* Size in bytes of one element of a native block; 0 for strings. */
static size_t ElementSize(int vt)
{
	switch (vt & ~VT_ARRAY)
	{
	case 16: case 17: return 1;			/* VT_I1, VT_UI1 */
	case 2: case 18: case 11: return 2;		/* VT_I2, VT_UI2, VT_BOOL */
	case 5: case 7: return 8;			/* VT_R8, VT_DATE */
	case VT_BSTR: return 0;
	default: return 4;
	}
}

/* Size in bytes of a block of count elements, strings counted up to their last zero. */
static size_t BlockSize(int vt, const void *block, int count)
{
	if (block == NULL || count <= 0) return 0;
	if ((vt & ~VT_ARRAY) == VT_BSTR)
	{
		const WCHAR *p = block;
		for (int i = 0; i < count; i++) p += WLen(p) + 1;
		return (size_t)((const char *)p - (const char *)block);
	}
	return ElementSize(vt) * (size_t)count;
}

/* A copy of the stored value in the native form; the string and the block are the caller's. */
static void CopyValue(const Value *value, int *vt, int *intVal, double *dblVal, WCHAR **strVal, void **arrVal, int *count)
{
	*vt = value->vt;
	*intVal = value->intVal;
	*dblVal = value->dblVal;
	*strVal = value->vt == VT_BSTR ? WDup(value->strVal, WLen(value->strVal)) : NULL;
	*arrVal = NULL;
	*count = 0;
	if (value->vt & VT_ARRAY)
	{
		*arrVal = malloc(value->arrSize ? value->arrSize : 1);
		if (value->arrSize) memcpy(*arrVal, value->arrVal, value->arrSize);
		*count = value->count;
	}
}

/* Posts the value of each item from index first on that is added and, where value is given, holds
 * that value; a block that can't be posted is freed here. */
static void PostNewData(int first, const Value *value)
{
	int count = 0;
	DataChange *block = malloc((size_t)(s_itemCount - first + 1) * sizeof(DataChange));
	for (int i = first; i < s_itemCount; i++)
	{
		Item *item = &s_items[i];
		if (item->value == NULL || (value != NULL && item->value != value)) continue;
		DataChange *change = &block[count++];
		change->clientHandle = item->clientHandle;
		CopyValue(item->value, &change->vt, &change->intVal, &change->dblVal, &change->strVal, &change->arrVal, &change->count);
		change->quality = QUALITY_GOOD;
		change->timeStamp = item->value->timeStamp;
	}
	if (count > 0 && PostNotification(WM_NEWDATA, (uintptr_t)count, (intptr_t)block)) return;
	for (int i = 0; i < count; i++)
	{
		free(block[i].strVal);
		free(block[i].arrVal);
	}
	free(block);
}

static int ValidChannel(int channel)
{
	return channel >= 0 && channel < s_channelCount && s_channels[channel];
}

static int ValidGroup(int channel, int group)
{
	return group >= 0 && group < s_groupCount && s_groups[group] == channel;
}

static Item *FindItem(int channel, int group, int serverHandle)
{
	if (serverHandle < 1 || serverHandle > s_itemCount) return NULL;
	Item *item = &s_items[serverHandle - 1];
	return item->value != NULL && item->channel == channel && item->group == group ? item : NULL;
}

int CreateChannel(const WCHAR *progID, const WCHAR *computer, int manageConfig, const WCHAR *configXml)
{
	(void)progID; (void)computer; (void)manageConfig; (void)configXml;
	if (s_channelCount == (int)(sizeof(s_channels) / sizeof(s_channels[0]))) return -1;
	s_channels[s_channelCount] = 1;
	return s_channelCount++;
}

/* There is no OPC UA server here: a channel is made with no message security (mode 1). */
int DiscoverUASecurity(const WCHAR *progID, const WCHAR *computer, int securityMode, int encryptionMode,
	int options, const WCHAR *serverCertificate, int *channel)
{
	(void)securityMode; (void)encryptionMode; (void)options; (void)serverCertificate;
	*channel = CreateChannel(progID, computer, 0, NULL);
	return *channel == -1 ? 0 : 1;
}

int ConnectUAChannel(int channel, int flags)
{
	(void)flags;
	return ValidChannel(channel);
}

void SetupClientSecurity(const WCHAR *certificate, const WCHAR *certificateDir, const WCHAR *privateKeyDir)
{
	(void)certificate; (void)certificateDir; (void)privateKeyDir;
}

void SetCertificateInfo(const WCHAR *application, const WCHAR *organization, const WCHAR *organizationUnit,
	const WCHAR *locality, const WCHAR *state, const WCHAR *country, const WCHAR *domain)
{
	(void)application; (void)organization; (void)organizationUnit; (void)locality; (void)state;
	(void)country; (void)domain;
}

int CreateGroup(int channel, const WCHAR *name, int asyncRead, int asyncWrite, double *percentDeadband,
	int timeBias, int updateRate)
{
	(void)name; (void)asyncRead; (void)asyncWrite; (void)percentDeadband; (void)timeBias; (void)updateRate;
	if (!ValidChannel(channel) || s_groupCount == (int)(sizeof(s_groups) / sizeof(s_groups[0]))) return -1;
	s_groups[s_groupCount] = channel;
	return s_groupCount++;
}

int SetGroupActive(int channel, int group, int active)
{
	(void)active;
	return ValidGroup(channel, group);
}

void RemoveGroup(int channel, int group)
{
	for (int i = 0; i < s_itemCount; i++)
		if (s_items[i].channel == channel && s_items[i].group == group) s_items[i].value = NULL;
}

void RemoveChannel(int channel)
{
	if (!ValidChannel(channel)) return;
	for (int i = 0; i < s_itemCount; i++)
		if (s_items[i].channel == channel) s_items[i].value = NULL;
	s_channels[channel] = 0;
}

void StartAddItems(int channel, int group, int count)
{
	free(s_adding);
	s_adding = calloc(count > 0 ? (size_t)count : 1, sizeof(Item));
	s_addChannel = channel;
	s_addGroup = group;
	s_addCount = 0;
	s_addNext = 0;
}

/* The collected item keeps its item ID in the value pointer until AddItemsToGroup. */
void AddItem(int clientHandle, const WCHAR *itemID, const WCHAR *path, int vt)
{
	(void)path;
	s_adding = realloc(s_adding, (size_t)(s_addCount + 1) * sizeof(Item));
	Item *item = &s_adding[s_addCount++];
	item->channel = s_addChannel;
	item->group = s_addGroup;
	item->clientHandle = clientHandle;
	item->vt = vt;
	item->value = (Value *)WDup(itemID, WLen(itemID));
}

static Value *GetValue(int channel, WCHAR *itemID, int vt)
{
	for (int i = 0; i < s_valueCount; i++)
		if (s_values[i]->channel == channel && WEq(s_values[i]->itemID, itemID))
		{
			free(itemID);
			return s_values[i];
		}
	Value *value = calloc(1, sizeof(Value));
	value->channel = channel;
	value->itemID = itemID;
	value->vt = vt;
	value->timeStamp = Now();
	s_values = realloc(s_values, (size_t)(s_valueCount + 1) * sizeof(Value *));
	s_values[s_valueCount++] = value;
	return value;
}

/* An item is added when its channel and group exist and it names an item ID. */
int AddItemsToGroup(void)
{
	int added = 0, first = s_itemCount;
	int groupOK = ValidChannel(s_addChannel) && ValidGroup(s_addChannel, s_addGroup);
	for (int i = 0; i < s_addCount; i++)
	{
		WCHAR *itemID = (WCHAR *)s_adding[i].value;
		if (!groupOK || WLen(itemID) == 0)
		{
			free(itemID);
			s_adding[i].value = NULL;
			continue;
		}
		s_adding[i].value = GetValue(s_addChannel, itemID, s_adding[i].vt);
		s_items = realloc(s_items, (size_t)(s_itemCount + 1) * sizeof(Item));
		s_items[s_itemCount] = s_adding[i];
		/* the server handle, for GetAddItemResult: from 1, as the runtime takes 0 for no item */
		s_adding[i].clientHandle = ++s_itemCount;
		added++;
	}
	PostNewData(first, NULL);
	return added;
}

int GetAddItemResult(int *ok, int *serverHandle, int *vt, int *access)
{
	*ok = *serverHandle = *vt = *access = 0;
	if (s_addNext >= s_addCount) return -1;
	Item *item = &s_adding[s_addNext++];
	if (item->value == NULL) return 0;
	*ok = 1;
	*serverHandle = item->clientHandle;
	*vt = item->vt;
	*access = ACCESS_READ_WRITE;
	return 1;
}

void FinishAddItems(void)
{
	free(s_adding);
	s_adding = NULL;
	s_addCount = s_addNext = 0;
}

int ReadItem(int channel, int group, int serverHandle, int fromDevice, int *vt, int *intVal, double *dblVal,
	WCHAR **strVal, int *quality, double *timeStamp, void **arrVal, int *count)
{
	(void)fromDevice;
	*vt = *intVal = *quality = *count = 0;
	*dblVal = *timeStamp = 0;
	*strVal = NULL;
	*arrVal = NULL;
	Item *item = FindItem(channel, group, serverHandle);
	if (item == NULL) return 0;
	CopyValue(item->value, vt, intVal, dblVal, strVal, arrVal, count);
	*quality = QUALITY_GOOD;
	*timeStamp = item->value->timeStamp;
	return 1;
}

int WriteItem(int channel, int group, int serverHandle, int vt, int intVal, double *dblVal, const WCHAR *strVal,
	const void *arrVal, int count)
{
	Item *item = FindItem(channel, group, serverHandle);
	if (item == NULL) return 0;
	Value *value = item->value;
	free(value->strVal);
	free(value->arrVal);
	value->strVal = NULL;
	value->arrVal = NULL;
	value->vt = vt;
	value->intVal = intVal;
	value->dblVal = *dblVal;
	value->count = 0;
	value->arrSize = 0;
	if (vt == VT_BSTR) value->strVal = WDup(strVal, WLen(strVal));
	if (vt & VT_ARRAY)
	{
		value->arrSize = BlockSize(vt, arrVal, count);
		value->arrVal = malloc(value->arrSize ? value->arrSize : 1);
		if (value->arrSize) memcpy(value->arrVal, arrVal, value->arrSize);
		value->count = count;
	}
	value->timeStamp = Now();
	PostNewData(0, value);
	return 1;
}

void FreeNativeArray(void *block)
{
	free(block);
}
