/* Stand-in for oleaut32.dll's SysFreeString, which frees the BSTRs that libVWN64EPC.so hands out. */
#include <stdint.h>
#include <stdlib.h>

void SysFreeString(uint16_t *bstr)
{
	if (bstr != NULL)
		free((uint32_t *)bstr - 1);
}
