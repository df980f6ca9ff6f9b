/* Stand-in for Windows' powrprof.dll, built into libpowrprof.so for Mono's
   DllImport("powrprof.dll"). It suspends nothing: the checks answer allowed unless
   POWRPROF_REFUSE names them (hibernate, shutdown, suspend; a comma list), and
   SetSuspendState records "hibernate" or "standby" as a line in the file named by
   POWER_LOG (stderr when unset). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static int allowed(const char *check)
{
	const char *refused = getenv("POWRPROF_REFUSE");
	return refused == NULL || strstr(refused, check) == NULL;
}

int IsPwrHibernateAllowed(void) { return allowed("hibernate"); }
int IsPwrShutdownAllowed(void) { return allowed("shutdown"); }
int IsPwrSuspendAllowed(void) { return allowed("suspend"); }

int SetSuspendState(int hibernate, int forceCritical, int disableWakeEvent)
{
	const char *path = getenv("POWER_LOG");
	FILE *log = path ? fopen(path, "a") : stderr;
	if (log == NULL)
		return 0;
	fprintf(log, "%s\n", hibernate ? "hibernate" : "standby");
	if (log != stderr)
		fclose(log);
	return 1;
}
