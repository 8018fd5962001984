/* Stand-in for the Windows service control manager's SetServiceStatus (advapi32.dll), which these machines lack. */
#include <stdio.h>

int SetServiceStatus(void *handle, int *status)
{
    fprintf(stderr, "service state %d\n", status[1]);
    return 1;
}
