/* Stand-in for the one kernel32.dll call the manager makes (Form1.FixComPortNames). Mono loads
 * it for DllImport("kernel32.dll"). Linux has no DOS device names, so every name is answered as
 * Windows answers a name with no DOS device: nothing written, return value 0. */
unsigned int QueryDosDevice(const char *lpDeviceName, char *lpTargetPath, int ucchMax)
{
	(void)lpDeviceName;
	(void)lpTargetPath;
	(void)ucchMax;
	return 0;
}
